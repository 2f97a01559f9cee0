/*
 * On click, spawns a copy of one window and destroys the other window's object.
 */
using UnityEngine;

public class GUIButtonCloseAndInstantiate : MonoBehaviour
{

    public GUIWindow windowToClose;
    public GUIWindow windowToInstantiate;
    

    void OnClick()
    {
        Instantiate(windowToInstantiate);
        Destroy(windowToClose.gameObject);
    }
}
