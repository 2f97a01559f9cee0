/*
 * On click, destroys the game object of the assigned window.
 */
using UnityEngine;

public class GUIButtonCloseSubWindow : MonoBehaviour
{

    public GUIWindow windowToClose;
    

    void OnClick()
    {
        Destroy(windowToClose.gameObject);
    }
}
