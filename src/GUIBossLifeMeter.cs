using UnityEngine;

/// <summary>
/// The boss health bar in the HUD (PlayerGUI.bossLifeMeter). Boss sets lifeBar's width as a share
/// of MAX_SCALE_X; GUIManager shows the meter again after a fade only once it has been displayed.
/// </summary>
public class GUIBossLifeMeter : MonoBehaviour
{
	public UISprite lifeBar;
	public int MAX_SCALE_X = 200;
	[HideInInspector] public bool hasBeenDisplayed;

	void OnEnable()
	{
		hasBeenDisplayed = true;
	}
}
