/*
 * Blinks a tk2d sprite by toggling its GameObject forever, staying off for timeOff and on for
 * timeOn seconds.
 */
using UnityEngine;
using System.Collections;

public class TitilatingSprite : MonoBehaviour {

    public tk2dSprite sprite;
    public float timeOn = 0.6f;
    public float timeOff = 0.4f;

    void Start() 
    {
        StartCoroutine(Tititlate());
    }

    IEnumerator Tititlate()
    {
        // A missing sprite is rechecked every frame; the sprite must not sit on this object or a
        // parent, since deactivating those stops the coroutine.
        while (true)
        {
            if (sprite != null)
            {
                if (sprite.gameObject.active) 
                {
                    sprite.gameObject.active = false;
                    yield return new WaitForSeconds(timeOff);
                }

                else
                {
                    sprite.gameObject.active = true;
                    yield return new WaitForSeconds(timeOn);
                }
            }
            else
            {
                yield return null;
            }
        }
    }
}
