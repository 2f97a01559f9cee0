using UnityEngine;

/// <summary>
/// One row of the key-binding screen (WindowConfig.inputHolderPrefab): the action's name and two
/// rebind buttons, each a UIButtonKeys with a ButtonInput, for the primary and alternate keys.
/// </summary>
public class HolderButtonInput : MonoBehaviour
{
	public UILabel actionLabel;
	public UIButtonKeys buttonKeyInput;
	public UIButtonKeys buttonKeyInputAlt;

	/// <summary>
	/// inputIndex is the cInput action; cInput numbers the primary key 1 and the alternate 2.
	/// </summary>
	public void Initialize(int inputIndex, string actionName, string primaryKey, string secondaryKey)
	{
		if (actionLabel != null)
		{
			actionLabel.text = actionName;
		}
		buttonKeyInput.GetComponent<ButtonInput>().Initialize(inputIndex, 1, primaryKey);
		buttonKeyInputAlt.GetComponent<ButtonInput>().Initialize(inputIndex, 2, secondaryKey);
	}
}
