/*
 * Drops an arrow above where the chased target is predicted to be whenever the rhythm manager
 * reports a Do note. A coroutine samples the target's position every waitTime seconds into a
 * two-slot history, and the note handler extrapolates linearly from those two samples.
 */
using UnityEngine;
using System.Collections;

public class ApolloArrowShooter : MonoBehaviour {
    public GameObject arrowPrefab;
    private const float arrowAltitude = 4f;
    private float waitTime = 0.75f;
    /// <summary>
    /// Slot 0 holds the previous sample and slot 1 the latest; both stay at the origin until
    /// samples arrive.
    /// </summary>
    private Vector3[] trackedPositions = new Vector3[2];
	void Start () {
        Singleton<RhythmManager>.Instance.OnNoteStruck += NoteStruck;
        StartCoroutine(TrackMobPosition());
	}

    void OnDestroy() {
        if (Singleton<RhythmManager>.Instance != null)
        {
            Singleton<RhythmManager>.Instance.OnNoteStruck -= NoteStruck;
        }
    }
	
    IEnumerator TrackMobPosition() {
        while (true)
        {
            if ((Singleton<GameManager>.Instance != null) && (Singleton<GameManager>.Instance.GetMob() != null))
            {
                trackedPositions[0] = trackedPositions[1];
                trackedPositions[1] = Singleton<GameManager>.Instance.GetMob().GetChaseePos();
            }
            yield return new WaitForSeconds(waitTime);
        }
    }
    void NoteStruck(Notes note)
    {
        if (gameObject.active && note == Notes.Do)
        {
            GameObject arrowInstance = (GameObject)Instantiate(arrowPrefab);
            // Projects one sample step past the latest: samples at x = 0 and x = 1 predict x = 2.
            Vector3 predictedLocationVector = trackedPositions[0] + 2f*(trackedPositions[1] - trackedPositions[0]);
            arrowInstance.transform.position = predictedLocationVector + new Vector3(0f, arrowAltitude, 0f);
        }
    }
}
