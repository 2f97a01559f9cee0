using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Starts the victory sequence as soon as this component becomes active.
/// </summary>
public class EndLevelEvent : MonoBehaviour {
	// Use this for initialization
	void Start () {
        StartCoroutine(VictoryWalk());
	}

    private IEnumerator VictoryWalk()
    {
        // The 1.5 s pause runs before the interface is hidden, and the autowalk lasts 3 s before
        // the victory scene loads.
        yield return new WaitForSeconds(1.5f);
        Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.HideInterface();
        Singleton<GameManager>.Instance.GetCameraController().StartDeathCamera();
        Singleton<GameManager>.Instance.GetTargetController().StartAutoWalk(Vector3.right);
        yield return new WaitForSeconds(3f);
        Singleton<GameManager>.Instance.LoadVictory();
    }
}
