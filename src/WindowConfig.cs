/*
 * Builds a key-binding window with one row per cInput entry and links its rows and its column of
 * main buttons for directional navigation. Each side remembers which button last had focus, so
 * moving left or right returns to it. While open, the window hides any pause or main menu window
 * it finds and shows them again when it is destroyed, which a Pause press triggers.
 */
using UnityEngine;

public class WindowConfig : GUIWindow {
	
	public GameObject		gridContainter;
	public HolderButtonInput	inputHolderPrefab;
	public UILabel		title;
	private GUIWindowPause	pauseWindow;
	private GUIWindowMainMenu	mainMenuWindow;

	public UIButtonKeys[] mainButtons;
	private UIButtonKeys selectedMainButton;
	private UIButtonKeys selectedKeyButton;
	
	void Awake () {
		UIButtonKeys labelButtonOne	= null;
		UIButtonKeys labelButtonTwo	= null;
		UIButtonKeys lastButtonOne	= null;
		UIButtonKeys lastButtonTwo	= null;
		
		// Main buttons
		selectedMainButton = mainButtons[0];
		selectedMainButton.startsSelected = true;
			
		// Each row chains to the previous one through up and down links, and its primary key
		// button links left to the first main button.
		for (int i = 0; i < cInput.length; i++) {
			HolderButtonInput inputHolder = Instantiate(inputHolderPrefab) as HolderButtonInput;
			inputHolder.transform.parent = gridContainter.transform;
			inputHolder.Initialize(i, cInput.GetText(i, 0), cInput.GetText(i, 1), cInput.GetText(i, 2));
            inputHolder.buttonKeyInput.selectOnLeft = selectedMainButton;
            inputHolder.buttonKeyInput.OnFocus += KeyButtonFocus;
			
            if (lastButtonOne == null)	{
                labelButtonOne = inputHolder.buttonKeyInput;
                labelButtonTwo = inputHolder.buttonKeyInputAlt;
            }	else {
                lastButtonOne.selectOnDown		= inputHolder.buttonKeyInput;
                lastButtonTwo.selectOnDown		= inputHolder.buttonKeyInputAlt;
                inputHolder.buttonKeyInput.selectOnUp	= lastButtonOne;
                inputHolder.buttonKeyInputAlt.selectOnUp	= lastButtonTwo;
            }
			
            lastButtonOne	= inputHolder.buttonKeyInput;
            lastButtonTwo	= inputHolder.buttonKeyInputAlt;
		}
		
        // This closes the column into a loop. With 3 rows, down from row 3 goes to row 1 and up
        // from row 1 goes to row 3. It is skipped when cInput has no entries.
        if (labelButtonOne != null) {
            labelButtonOne.selectOnUp		= lastButtonOne;
			labelButtonTwo.selectOnUp		= lastButtonTwo;
            lastButtonOne.selectOnDown	= labelButtonOne;
			lastButtonTwo.selectOnDown	= labelButtonTwo;
			selectedKeyButton = labelButtonOne;
        }
		
		for (int j = 0; j < mainButtons.Length; j++) {
			mainButtons[j].OnFocus += MainButtonFocus;
			// Until a key button gains focus, right goes to the first row's primary button, or to
			// null if there are no rows.
			mainButtons[j].selectOnRight = selectedKeyButton;
		}
		
		pauseWindow = FindObjectOfType(typeof(GUIWindowPause)) as GUIWindowPause;
		if (pauseWindow != null) { pauseWindow.gameObject.SetActive(false); }
		
		mainMenuWindow = FindObjectOfType(typeof(GUIWindowMainMenu)) as GUIWindowMainMenu;
		if (mainMenuWindow != null) { mainMenuWindow.gameObject.SetActive(false); }
	}
	
	void Update () {
		
		// Pause
		if (cInput.GetButtonDown("Pause"))
			Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Restores the windows that Awake hid.
	/// </summary>
	void OnDestroy ()	{
		if (pauseWindow			!= null)	pauseWindow.gameObject.SetActive(true);
		if (mainMenuWindow		!= null)	mainMenuWindow.gameObject.SetActive(true);
	}
	
	private void KeyButtonFocus (UIButtonKeys buttonKey) {
		selectedKeyButton = buttonKey;
		// Left now leads back to the main button that last had focus.
		buttonKey.selectOnLeft = selectedMainButton;
	}
	
	private void MainButtonFocus (UIButtonKeys buttonKey) {
		selectedMainButton = buttonKey;
		buttonKey.selectOnRight = selectedKeyButton;
	}
}
