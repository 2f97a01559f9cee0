/*
 * Forwards a click to the subscribers of OnGUIButtonClicked; with no subscriber, nothing happens.
 */
using UnityEngine;


public class GUIButton : MonoBehaviour {

    public VoidEventHandler OnGUIButtonClicked;

    void OnClick()
    {
        if (OnGUIButtonClicked != null)
        {
            OnGUIButtonClicked();
        }
    }

}
