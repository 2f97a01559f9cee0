/*
 * When the leader enters, starts background music chosen by world index: one track for worlds 0
 * and 1, another for every other world. With triggerOnce set, only the first leader entry does
 * this; otherwise each entry calls PlayMusic again.
 */
using UnityEngine;

public class PlayMusicTrigger : MonoBehaviour {

    public string musicName;
    private bool hasBeenTriggered;

    public bool triggerOnce = true;

    private void OnTriggerEnter(Collider other) {
        if(triggerOnce && hasBeenTriggered){
            return;
        }

        if(other.gameObject.tag == "Leader") {

            if(Singleton<GameManager>.Instance.GetCurrentWorldIndex() == 0 || Singleton<GameManager>.Instance.GetCurrentWorldIndex() == 1) {
                Singleton<SoundManager>.Instance.PlayMusic("Music/BGM_Apollo_Gordon01");
            } else if (Singleton<GameManager>.Instance.GetCurrentWorldIndex() == 2) {
                Singleton<SoundManager>.Instance.PlayMusic("Music/BGM_Sparta");
            } else {
                Singleton<SoundManager>.Instance.PlayMusic("Music/BGM_Sparta");
            }

            hasBeenTriggered = true;
        }
    }
}
