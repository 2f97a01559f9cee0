using UnityEngine;
using System.Collections;

/// <summary>
/// Marks the mob's chasee with an arrow and slows the game once, on the leader's first entry.
/// </summary>
public class KillMobTrigger : MonoBehaviour {

    private const float arrowAltitude = 4f;
    private const float MAX_TIME = 1; // The maximum duration of the time-slowing effect.

    public GameObject arrowPrefab;

    private bool triggered;
    private float elapsedTime;

    private void OnTriggerEnter(Collider other) {

        // Avoid getting triggered multiple times if there are more than one gangster in the project
        if(triggered) {return;}

        if(other.gameObject.tag == "Leader") {

            // Add an arrow to highlight the Mob's Chasee
            GameObject newGO = (GameObject) Instantiate(arrowPrefab);
            newGO.transform.position = Singleton<GameManager>.Instance.GetMob().GetChaseePos() + new Vector3(0f, arrowAltitude, 0f);

            // Play a slow-down effect for the pace of the game
            StartCoroutine(SlowMotionEffect());

            triggered = true;
        }
    }

    // Plays a slow-down effect for the pace of the game
    private IEnumerator SlowMotionEffect() {
        // elapsedTime adds scaled deltaTime, so at a 0.5 scale MAX_TIME of 1 lasts about 2 real
        // seconds.
        Time.timeScale = 0.5f;
        Singleton<GameManager>.Instance.GetCameraController().ForceCameraZoom(-0.085f);

        bool buttonPressed = false;

        do {
            yield return null;
            // The slow motion ends early as soon as the chasee's unit enters its defending state.
            if(Singleton<GameManager>.Instance.GetMob().GetChaseeActor().unit.GetCurrentState().Equals(Singleton<GameManager>.Instance.GetMob().GetChaseeActor().unit.unitStates.defending)) {
                buttonPressed = true;
            }
            elapsedTime += Time.deltaTime;
        } while(elapsedTime < MAX_TIME && !buttonPressed);

        // Undoes the zoom by the same 0.085 that was applied at the start.
        Time.timeScale = 1f;
        Singleton<GameManager>.Instance.GetCameraController().ForceCameraZoom(0.085f);
    }
}
