/*
 * When the leader enters, applies every listed action in a fixed order: deactivate objects,
 * activate objects, instantiate copies, destroy objects, play and stop animations, then play and
 * stop camera animations. With triggerOnce set this happens only on the first leader entry.
 */
using UnityEngine;

public class TriggerStuffArea : MonoBehaviour {
    public GameObject[] thingsToDeactivate;
    public GameObject[] thingsToActivate;
    public GameObject[] thingsToCreate;
    public GameObject[] thingsToDestroy;
    public Animation[] animsToPlay;
    public Animation[] animsToStop;
    public CameraAnims[] cameraAnimsToPlay;
    public CameraAnims[] cameraAnimsToStop;

    private bool hasBeenTriggered;

    public bool triggerOnce = true;

    private void OnTriggerEnter(Collider other) {
        if(triggerOnce && hasBeenTriggered){
            return;
        }

        if(other.gameObject.tag == "Leader") {

            // Activation runs after deactivation, so an object listed in both ends active.
            // Likewise, a camera animation listed in both camera lists is played and then stopped.
            foreach (GameObject go in thingsToDeactivate) {
                go.SetActive(false);
            }
            foreach (GameObject go in thingsToActivate) {
                go.SetActive(true);
            }
            foreach (GameObject go in thingsToCreate) {
                // Copies use the source object's position and rotation and are not stored or
                // parented here.
                Instantiate(go);
            }
            foreach (GameObject go in thingsToDestroy) {
                Destroy(go);
            }
            foreach (Animation anim in animsToPlay) {
                anim.Play();
            }
            foreach (Animation anim in animsToStop) {
                anim.Stop();
            }
            foreach (CameraAnims anim in cameraAnimsToPlay) {
                Singleton<GameManager>.Instance.GetCameraController().PlayAnim(anim);
            }
            foreach (CameraAnims anim in cameraAnimsToStop) {
                Singleton<GameManager>.Instance.GetCameraController().StopAnim(anim);
            }

            hasBeenTriggered = true;
        }
    }
}
