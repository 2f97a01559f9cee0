/*
 * Fades a light's color and turns it from its starting Euler angles toward a target over `time`
 * seconds, one step per frame, starting as soon as the component starts.
 */
using UnityEngine;
using System.Collections;

public class InterpolateLight : MonoBehaviour {
	
    public Light lightToInterpolate;
    public Color targetColor;
    public Vector3 targetRotation;
    public float time;
    // Use this for initialization
	void Start () {
        StartCoroutine(InterpolateColorAndRotation());
	}

    private IEnumerator InterpolateColorAndRotation()
    {
        Color startColor = lightToInterpolate.color;
        Vector3 startRotation = lightToInterpolate.transform.rotation.eulerAngles;
        float lerpTime = 0;
        do
        {
            // lerpTime is the fraction of time elapsed. With time 2 at 60 fps, each frame adds
            // about 0.0083, so the loop ends after about 120 frames.
            lerpTime += Time.deltaTime / time;
            lightToInterpolate.transform.eulerAngles = Vector3.Lerp(startRotation, targetRotation, lerpTime);
            lightToInterpolate.color = Color.Lerp(startColor, targetColor, lerpTime);
            yield return null;
        } while (lerpTime < 1f);

    }

}
