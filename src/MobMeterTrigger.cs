/*
 * Pauses the GUI mob meter while the leader is inside this trigger volume, and sets it back to
 * Normal when the leader leaves.
 */
using UnityEngine;

public class MobMeterTrigger : MonoBehaviour {

    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "Leader") {
            Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager().SetCurrentMobMeterState(MobMeterState.Paused);
        }
    }

    private void OnTriggerExit(Collider other) {
        if(other.gameObject.tag == "Leader") {
            Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager().SetCurrentMobMeterState(MobMeterState.Normal);
        }
    }
}
