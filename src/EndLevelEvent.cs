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
        // The 1.5 s pause runs before the autowalk, which lasts 3 s before the victory scene loads
        // (its fade-out hides the interface).
        yield return new WaitForSeconds(1.5f);
        Singleton<GameManager>.Instance.GetCameraController().StartDeathCamera();
        Singleton<GameManager>.Instance.GetTargetController().StartAutoWalk(Vector3.right);
        yield return new WaitForSeconds(3f);
        Singleton<GameManager>.Instance.LoadVictory();
    }
}
