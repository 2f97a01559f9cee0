using UnityEngine;

/// <summary>
/// The market's panel of mob counts (WindowMarket.mobModifiersMarket): one label per unit type.
/// When a slot is focused, the count of its cost type turns green if affordable, red if not.
/// </summary>
public class GUIMobModifiersMarket : MonoBehaviour
{
	public UnitTypes[] unitTypes = new UnitTypes[0];
	public UILabel[] countLabels = new UILabel[0];
	public Color normalColor = Color.white;
	public Color affordableColor = Color.green;
	public Color lackingColor = Color.red;

	void OnEnable()
	{
		Refresh();
	}

	public void HighLightCount(UnitTypes costType, bool highlight)
	{
		Refresh();
		for (int i = 0; i < unitTypes.Length && i < countLabels.Length; i++)
		{
			if (unitTypes[i] == costType)
			{
				countLabels[i].color = highlight ? affordableColor : lackingColor;
			}
		}
	}

	/// <summary>
	/// Counts change as heroes are bought, so they are read again before each highlight.
	/// </summary>
	void Refresh()
	{
		Mob mob = Singleton<GameManager>.Instance != null ? Singleton<GameManager>.Instance.GetMob() : null;
		for (int i = 0; i < unitTypes.Length && i < countLabels.Length; i++)
		{
			countLabels[i].text = mob != null ? mob.GetUnitTypeCount(unitTypes[i]).ToString() : "0";
			countLabels[i].color = normalColor;
		}
	}
}
