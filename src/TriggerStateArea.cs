/*
 * Pushes the market game state when the leader enters, unless market is already current. If the
 * GUI is fading, a coroutine waits frame by frame until the fade ends, then does the same check
 * and push.
 */
using UnityEngine;
using System.Collections;

public class TriggerStateArea : MonoBehaviour {
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "Leader") {

            if(Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager().isFading) {
                StartCoroutine(WaitForFadeOut());
            } else if (Singleton<GameManager>.Instance.stateManager.GetCurrentState() != Singleton<GameManager>.Instance.gameStates.market) {
                Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.market);
            }
        }
    }

    // Waits for all fading to finish, in order to push state to market
    private IEnumerator WaitForFadeOut() {

        do {yield return null;}
        while(Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager().isFading);

        // The check is repeated after the wait because the state may have become market meanwhile.
        // It keeps market from being pushed twice.
        if (Singleton<GameManager>.Instance.stateManager.GetCurrentState() != Singleton<GameManager>.Instance.gameStates.market) {
            Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.market);
        }
    }
}
