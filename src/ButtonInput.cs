/*
 * A key-binding button: clicking it starts cInput rebinding for one key and input slot, and Update
 * keeps the label showing the current binding. During rebinding, the UI camera's keyboard and
 * controller navigation are off, so the pressed key is not also taken as UI input. After a key or
 * mouse release, once scanning is over, they come back one frame later.
 */
using UnityEngine;
using System.Collections;

public class ButtonInput : MonoBehaviour 
{
	public UILabel label;
	private int keyIndex;
	private int inputIndex;
	private UICamera uiCamera;
	
	private bool inputBlocked = false;
	
	public void Initialize(int newKeyIndex, int newInputIndex, string newText)
	{
		keyIndex = newKeyIndex;
		inputIndex = newInputIndex;
		label.text = newText;
		
		GameObject mainCameraObj = GameObject.FindGameObjectWithTag("MainGUIRoot");
        uiCamera = mainCameraObj.GetComponentInChildren<UICamera>();
	}
	
    void OnClick()
    {
        if (!cInput.scanning && !inputBlocked)
		{
			uiCamera.useKeyboard = false;
			uiCamera.useController = false;
			inputBlocked = true;   
			cInput.ChangeKey(keyIndex, inputIndex);
		}
    }
	
	void OnGUI()
	{
		if(Event.current != null)
		{
			if (Event.current.type == EventType.KeyUp || Event.current.type == EventType.MouseUp)
			{
				if(inputBlocked && !cInput.scanning)
				{
					StartCoroutine(WaitAndResetControl());	
				}
			}
		}
	}
	
	IEnumerator WaitAndResetControl()
	{
		yield return null;
		uiCamera.useKeyboard = true;
		uiCamera.useController = true;
		inputBlocked = false;
	}
	
	void Update()
	{
		label.text = cInput.GetText(keyIndex, inputIndex);
	}
}
