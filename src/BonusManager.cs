using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BonusManager : MonoBehaviour 
{
	protected const float MOB_METER_BONUS_ONE = 2.0f;
	protected const float MOB_METER_BONUS_TWO = 3.0f;
	protected const float MOB_METER_BONUS_THREE = 4.0f;

	private Vignetting vignettingEffect;

	private const float TARGET_VIGNETTE_INTENSITY = 5.0f;
	private const float DEATH_MODE_TIME = 20.0f;

	private bool deathmode = false;

	private Mob myMob;

	private MobMeterState currentMobMeterStatus;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(WaitForGameManager());
		currentMobMeterStatus = MobMeterState.Normal;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
		{
			// Death mode needs the Disbanding state and a crowd of at most heroes plus one, e.g. 3
			// heroes and 4 members; it is recomputed every action-phase frame, so regrowth clears
			// it.
			if (currentMobMeterStatus == MobMeterState.Disbanding && myMob != null && myMob.GetMobCount() <= myMob.GetHeroCount() + 1)
			{
				deathmode = true;
			}
			else
			{
				deathmode = false;
			}			
		}
	}

	protected IEnumerator WaitForGameManager()
	{
		// GameManager builds its player manager later, so this polls every 0.05 seconds before
		// subscribing to GUI events.
		while(Singleton<GameManager>.Instance.GetPlayerManager() == null)
		{
			yield return new WaitForSeconds(0.05f);
		}

		// get the player gui manager
		GUIManager myGUImanager = Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager();

		// add event listeners for the mob meter events
		myGUImanager.OnMobMeterNegativeEffectStart += new MobMeterEventHandler(MobMeterNegativeEffectStarted);
		myGUImanager.OnMobMeterNegativeEffectEnd += new MobMeterEventHandler(MobMeterNegativeEffectEnded);

		// add an event listener for world loaded
		Singleton<GameManager>.Instance.OnWorldLoaded += new VoidEventHandler(HandleWorldLoaded);
	}

	void HandleWorldLoaded ()
	{
		myMob = Singleton<GameManager>.Instance.GetMob();
	}

	void OnDestroy()
	{
		if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager() != null)
		{
			GUIManager customGUIManager = Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager();
			
			if (customGUIManager != null)
			{
				customGUIManager.OnMobMeterNegativeEffectStart -= new MobMeterEventHandler(MobMeterNegativeEffectStarted);
				customGUIManager.OnMobMeterNegativeEffectEnd -= new MobMeterEventHandler(MobMeterNegativeEffectEnded);
			}
		}

		// clear the vignetting effect
		if (vignettingEffect != null)
		{
			UnityEngine.Object.Destroy(vignettingEffect);
			// DisbandMobsters loops on its own until the mob is gone, so it is stopped here by
			// name as well.
			StopCoroutine("DisbandMobsters");
		}
	}

	// event callbacks

	void MobMeterNegativeEffectStarted ()
	{
		// add the vignette effect
		vignettingEffect = Camera.main.gameObject.AddComponent<Vignetting>();
		
		// set up the shaders
		vignettingEffect.vignetteShader = Shader.Find("Hidden/VignettingShader");
		vignettingEffect.separableBlurShader = Shader.Find("Hidden/SeparableBlur");
		vignettingEffect.chromAberrationShader = Shader.Find("Hidden/ChromaticAberrationShader");
		
		// start the blend vignette intensity coroutine
		StartCoroutine("BlendVignetteIntensity");

		StartCoroutine("DisbandMobsters");

		// set a new state
		currentMobMeterStatus = MobMeterState.Disbanding;
	}

	void MobMeterNegativeEffectEnded ()
	{
		// clear the vignetting effect
		StartCoroutine(DestroyVignette());
		
		// stop coroutines
		StopCoroutine("BlendVignetteIntensity");
		// Name-based stops only reach coroutines started by name, which is why both were started
		// with strings.
		StopCoroutine("DisbandMobsters");

		// set a new state
		currentMobMeterStatus = MobMeterState.Normal;
	}

	// coroutines

	IEnumerator BlendVignetteIntensity ()
	{
		// fade the vignette in / out
		do
		{
			// only if the game is in the action phase
			if (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
			{
				// we want to blend TOWARDS the target so see which direction we're blending from
				// blending in
				if (vignettingEffect.intensity < TARGET_VIGNETTE_INTENSITY) 
				{
					// Linear fade-in at 2 units per second reaches the target of 5 in about 2.5
					// seconds.
					vignettingEffect.intensity += (2 * Time.deltaTime);   
				}
				else if (vignettingEffect.intensity < 50.0f && deathmode)
				{
					// Above the target, growth is proportional to intensity, so each band is
					// exponential; rates climb from 10% up to 1000% per second as thresholds pass.
					vignettingEffect.intensity += (vignettingEffect.intensity * 0.1f * Time.deltaTime);
				}
				else if (vignettingEffect.intensity < 75.0f && deathmode)
				{
					vignettingEffect.intensity += (vignettingEffect.intensity * 0.25f * Time.deltaTime);
				}
				else if (vignettingEffect.intensity < 100.0f && deathmode)
				{
					vignettingEffect.intensity += (vignettingEffect.intensity * 0.5f * Time.deltaTime);
				}
				else if (vignettingEffect.intensity < 200.0f && deathmode)
				{
					vignettingEffect.intensity += (vignettingEffect.intensity * 1.0f * Time.deltaTime);
				}
				else if (vignettingEffect.intensity < 400.0f && deathmode)
				{
					vignettingEffect.intensity += (vignettingEffect.intensity * 5.0f * Time.deltaTime);
				}
				else if (vignettingEffect.intensity < 800.0f && deathmode)
				{
					vignettingEffect.intensity += (vignettingEffect.intensity * 7.5f * Time.deltaTime);
				}
				else if (vignettingEffect.intensity < 50000.0f && deathmode)
				{
					// At 10 times per second the value grows about e^10-fold each second, so this
					// band from 800 to 50000 is crossed in well under a second.
					vignettingEffect.intensity += (vignettingEffect.intensity * 10.0f * Time.deltaTime);
				}
				else if (deathmode == true)
				{
					// blend to black
					Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.defeat);
					// Leaving Disbanding ends this loop after the defeat push, so defeat is pushed
					// only once.
					currentMobMeterStatus = MobMeterState.Normal;
				}
				else if (!deathmode)
				{
					// Without death mode the vignette eases back down toward 5 but does not go
					// below it.
					if (vignettingEffect.intensity > TARGET_VIGNETTE_INTENSITY)
					{
						vignettingEffect.intensity -= (2 * Time.deltaTime);   
					}
				}
			}
			
			yield return null;
		}
		while (currentMobMeterStatus == MobMeterState.Disbanding);
	}
	
	IEnumerator DisbandMobsters ()
	{
		do
		{
			// get the wait time from the GUI MobMeter
			float waitTime = 0.1f + (Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager().GetMobMeterValue() * 10);

			// wait for the number of seconds
			yield return new WaitForSeconds(waitTime);

			// Morale checks are skipped once the chased actor's unit is destroyed, but the loop
			// keeps running while a mob exists.
			if (Singleton<GameManager>.Instance != null && !Singleton<GameManager>.Instance.GetMob().GetChaseeActor().unit.isDestroyed())
			{
				// get all of the mob members which ARE NOT the chosen one
				Actor[] mobMembers = Singleton<GameManager>.Instance.GetMob().GetAllRegularActors();
				
				// Random.Range with int bounds excludes the upper bound, so the index stays within
				// the array; an empty array skips the check.
				if (mobMembers.Length > 0)
				{
					// grab a random one of the actors
					Actor randomChosenActor = mobMembers[UnityEngine.Random.Range(0, mobMembers.Length)];

					// call morale check on him
					randomChosenActor.unit.CheckMorale();
				}
			}
		}
		while (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.GetMob() != null);
	}
	
	IEnumerator DestroyVignette ()
	{
		// wait one frame to avoid index error
		yield return null;

		UnityEngine.Object.Destroy(vignettingEffect);
	}
}
