/*
 * Finishes a hallucination ramp-down after the terrain that started it is destroyed. It maps the
 * terrain's state and elapsed time to a starting point in the 0.5 second ramp-down, fades the
 * twirl angle and overlay intensity from that point to zero, then removes both components from the
 * main camera.
 */
using UnityEngine;
using System.Collections;

public class HallucinatoryTerrainHelper : MonoBehaviour
{
    private const float HALLUCINATION_TIME = 2.0f;
    private const float HALLUCINATION_INTRO_LAPSE = 1.0f;
    private const float HALLUCINATION_OUTRO_LAPSE = 0.5f;
    
    private const float MOVEMENT_SPEED = 1.0f;
    
    private const float TWIRL_CENTER_X = 0.38f;
    private const float TWIRL_CENTER_X_DISPLACEMENT = 0.1f;
    private const float TWIRL_MAX_ANGLE = 32.0f;
    private const float OVERLAY_MAX_INTENSITY = 0.4f;

    public void Initialize(HallucionationState currentState, float elapsedTime)
    {
        StartCoroutine(OutroAndDestroy(currentState, elapsedTime));
    }
    
    IEnumerator OutroAndDestroy(HallucionationState currentState, float elapsedTime)
    {
        TwirlEffect twirlEffect = Camera.main.GetComponent<TwirlEffect>();        
        ScreenOverlay screenOverlayEffect = Camera.main.GetComponent<ScreenOverlay>();

        if (currentState == HallucionationState.intro)
        {
            // Mirrors the ramp-up progress. An intro at 0.2 seconds starts the ramp-down at 0.3,
            // giving an angle of Lerp(32, 0, 0.6) = 12.8. An intro past 0.5 gives a negative
            // start, which Lerp clamps to full strength and which makes the loop run longer.
            elapsedTime = HALLUCINATION_OUTRO_LAPSE - elapsedTime;
        } 
        else if(currentState == HallucionationState.effect)
        {
            // From the hold, the full ramp-down runs. An outro keeps its elapsed time and simply
            // continues.
            elapsedTime = 0;
        }

        do
        {
            float t = Mathf.PingPong(Time.time * MOVEMENT_SPEED, 1.0f);
            
            // Each component is checked every frame because it may be removed by other code during
            // the fade.
            if (twirlEffect != null)
            {
                twirlEffect.center = new Vector2(Mathf.Lerp(0.28f, 0.48f, t), twirlEffect.center.y);
                twirlEffect.angle = Mathf.Lerp(TWIRL_MAX_ANGLE, 0, (elapsedTime / HALLUCINATION_OUTRO_LAPSE));
            }
            
            if (screenOverlayEffect != null)
            {
                screenOverlayEffect.intensity = Mathf.Lerp(OVERLAY_MAX_INTENSITY, 0, (elapsedTime / HALLUCINATION_OUTRO_LAPSE));
            }
            
            elapsedTime += Time.deltaTime;
            
            yield return null;
        }
        while (elapsedTime < HALLUCINATION_OUTRO_LAPSE);
        
        if (Camera.main != null) 
        {         
            twirlEffect = Camera.main.GetComponent<TwirlEffect>();
            
            if (twirlEffect != null) 
            {
                Destroy(twirlEffect);
            }
            
            screenOverlayEffect = Camera.main.GetComponent<ScreenOverlay>();
            
            if (screenOverlayEffect != null) 
            {
                Destroy(screenOverlayEffect);
            }
        }
    }
}
