using UnityEngine;

/// <summary>
/// The labels of the minimap panel (GUIManager.minimapPanelPrefab): world and level name, and the
/// current quest's progress.
/// </summary>
public class GUIMinimap : MonoBehaviour
{
	public UILabel worldNameText;
	public UILabel enemyCountText;
}
