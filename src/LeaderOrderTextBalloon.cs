using UnityEngine;

/// <summary>
/// The balloon over the leader (prefabs.leaderOrderText) naming the current order. Each order has
/// its own child object, switched on and off by TargetController.
/// </summary>
public class LeaderOrderTextBalloon : MonoBehaviour
{
	public GameObject attackText;
	public GameObject defenseText;
	public GameObject spreadText;

	public void ShowAttack()
	{
		NGUITools.SetActive(attackText, true);
	}

	public void HideAttack()
	{
		NGUITools.SetActive(attackText, false);
	}

	public void ShowDefense()
	{
		NGUITools.SetActive(defenseText, true);
	}

	public void HideDefense()
	{
		NGUITools.SetActive(defenseText, false);
	}

	public void ShowSpread()
	{
		NGUITools.SetActive(spreadText, true);
	}

	public void HideSpread()
	{
		NGUITools.SetActive(spreadText, false);
	}

	public void HideAll()
	{
		HideAttack();
		HideDefense();
		HideSpread();
	}
}
