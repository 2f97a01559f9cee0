/*
 * Runs a screen distortion on the main camera while a Mobster or Leader stays in the trigger. A
 * twirl effect and an additive green overlay are fetched from the camera or added to it, ramped up
 * over 1 second, held for 2 seconds and ramped down over 0.5 seconds. The coroutine, the stay
 * callback and OnDestroy share the current state and elapsedTime. Staying in the trigger during
 * the hold or the ramp-down resets the timer. Destroying the terrain mid-effect hands the rest of
 * the ramp-down to a separate helper object, because the coroutine stops with this component.
 */
using UnityEngine;
using System.Collections;

public class HallucinatoryTerrain : MonoBehaviour
{
    private const float HALLUCINATION_TIME = 2.0f;
    private const float HALLUCINATION_INTRO_LAPSE = 1.0f;
    private const float HALLUCINATION_OUTRO_LAPSE = 0.5f;

    private const float MOVEMENT_SPEED = 1.0f;

    private const float TWIRL_CENTER_X = 0.38f;
    private const float TWIRL_CENTER_X_DISPLACEMENT = 0.1f;
    private const float TWIRL_MAX_ANGLE = 32.0f;
    private const float OVERLAY_MAX_INTENSITY = 0.4f;

    public Texture2D greenTexture;

    private TwirlEffect twirlEffect;
    private ScreenOverlay screenOverlayEffect;

    /// <summary>
    /// Time into the current phase. It is reset to 0 at the start of each phase and by
    /// OnTriggerStay.
    /// </summary>
    private float elapsedTime = 0.0f;

    private HallucionationState currentState = HallucionationState.none;

    /// <summary>
    /// Set only in OnDestroy. Once true, it blocks new hallucinations and timer resets.
    /// </summary>
    private bool setToDestroy = false;

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Mobster" || other.gameObject.tag == "Leader")
        {
            if(currentState == HallucionationState.none && !setToDestroy)
            {
                StartCoroutine(Hallucinate());
            }
            else if(currentState == HallucionationState.effect || currentState == HallucionationState.outro)
            {
                if(!setToDestroy)
                {
                    // During the hold this restarts the 2 second timer. During the ramp-down it
                    // restarts the ramp-down from full strength, since angle and intensity lerp
                    // down from their maxima starting at elapsedTime 0. The ramp-up is never
                    // reset.
                    elapsedTime = 0.0f;
                }
            }
        }
    }

    void OnDestroy()
    {
        setToDestroy = true;

        // With no effect running, the components can be removed at once; otherwise a new object
        // carries on the fade from the current state and time.
        if(currentState == HallucionationState.none)
        {
            if(Camera.main != null)
            {
                twirlEffect = Camera.main.GetComponent<TwirlEffect>();

                if (twirlEffect != null)
                {
                    Destroy( twirlEffect );
                }

                screenOverlayEffect = Camera.main.GetComponent<ScreenOverlay>();

                if (screenOverlayEffect != null) 
                {
                    Destroy (screenOverlayEffect);
                }
            }
        }
        else
        {
            GameObject tG = new GameObject();
            tG.AddComponent<HallucinatoryTerrainHelper>().Initialize(currentState, elapsedTime);
        }
	}

    IEnumerator Hallucinate()
    {
        // Components already on the camera, possibly left there by another terrain, are reused
        // rather than added twice.
        twirlEffect = Camera.main.GetComponent<TwirlEffect> ();
        
        if (twirlEffect == null) 
        {
            twirlEffect = Camera.main.gameObject.AddComponent<TwirlEffect>();
            twirlEffect.shader = Shader.Find("Hidden/Twirt Effect Shader");
        }

        twirlEffect.enabled = true;

        screenOverlayEffect = Camera.main.GetComponent<ScreenOverlay>();

        if(screenOverlayEffect == null)
        {
            screenOverlayEffect = Camera.main.gameObject.AddComponent<ScreenOverlay>();
            screenOverlayEffect.overlayShader = Shader.Find("Hidden/BlendModesOverlay");
        }
                  
        twirlEffect.radius = new Vector2(1.0f, 0.5f);
        twirlEffect.angle = 0.0f;
        twirlEffect.center = new Vector2(TWIRL_CENTER_X, 0.34f);

        screenOverlayEffect.texture = greenTexture;
        screenOverlayEffect.intensity = 0.0f;
        screenOverlayEffect.blendMode = ScreenOverlay.OverlayBlendMode.Additive;

        currentState = HallucionationState.intro;
        elapsedTime = 0.0f;
        do
        {
            // Another terrain may have removed the shared components.
            if (twirlEffect == null || screenOverlayEffect == null) { currentState = HallucionationState.none; yield break; }
            // PingPong sweeps t from 0 to 1 and back, so the twirl center x moves between 0.28 and
            // 0.48. At Time.time 1.3, t is 0.7 and x is 0.42.
            float t = Mathf.PingPong(Time.time * MOVEMENT_SPEED, 1.0f);

            twirlEffect.center = new Vector2(Mathf.Lerp(0.28f, 0.48f, t), twirlEffect.center.y);
            // Halfway through the 1 second ramp-up, the angle is 16 degrees and the overlay
            // intensity is 0.2.
            twirlEffect.angle = Mathf.Lerp(0, TWIRL_MAX_ANGLE, (elapsedTime / HALLUCINATION_INTRO_LAPSE));
            screenOverlayEffect.intensity = Mathf.Lerp(0, OVERLAY_MAX_INTENSITY, (elapsedTime / HALLUCINATION_INTRO_LAPSE));

            elapsedTime += Time.deltaTime;

            yield return null;
        }
        while (elapsedTime < HALLUCINATION_INTRO_LAPSE);

        if(!setToDestroy)
        {
            currentState = HallucionationState.effect;
            elapsedTime = 0.0f;
            do
            {
                if (twirlEffect == null || screenOverlayEffect == null) { currentState = HallucionationState.none; yield break; }
                float t = Mathf.PingPong(Time.time * MOVEMENT_SPEED, 1.0f);

                twirlEffect.center = new Vector2(Mathf.Lerp(0.28f, 0.48f, t), twirlEffect.center.y);

                elapsedTime += Time.deltaTime;

                yield return null;
            }
            while (elapsedTime < HALLUCINATION_TIME);
        }

        currentState = HallucionationState.outro;
        elapsedTime = 0.0f;
        do
        {
            if (twirlEffect == null || screenOverlayEffect == null) { currentState = HallucionationState.none; yield break; }
            float t = Mathf.PingPong(Time.time * MOVEMENT_SPEED, 1.0f);

            twirlEffect.center = new Vector2(Mathf.Lerp(0.28f, 0.48f, t), twirlEffect.center.y);
            twirlEffect.angle = Mathf.Lerp(TWIRL_MAX_ANGLE, 0, (elapsedTime / HALLUCINATION_OUTRO_LAPSE));
            screenOverlayEffect.intensity = Mathf.Lerp(OVERLAY_MAX_INTENSITY, 0, (elapsedTime / HALLUCINATION_OUTRO_LAPSE));

            elapsedTime += Time.deltaTime;

            yield return null;
        }
        while (elapsedTime < HALLUCINATION_OUTRO_LAPSE);
        
        Destroy( twirlEffect );
        Destroy(screenOverlayEffect);
        currentState = HallucionationState.none;
    }
}
