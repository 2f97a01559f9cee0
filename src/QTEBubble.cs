/*
 * Shows the button letter for a quick-time key by swapping the tk2d sprite by name; keys other
 * than B, X and Y leave the sprite unchanged.
 */
using UnityEngine;

public class QTEBubble : MonoBehaviour
{
    public tk2dSprite letter;

    public void Initialize(KeyCombo key)
    {
        if (key == KeyCombo.B)
        {
            letter.spriteId = letter.GetSpriteIdByName("botonB");
        }
        else if (key == KeyCombo.X)
        {
            letter.spriteId = letter.GetSpriteIdByName("botonX");
        }
        else if (key == KeyCombo.Y)
        {
            letter.spriteId = letter.GetSpriteIdByName("botonY");
        }
    }
}
