/*
 * Fades all objects tagged "Light" between a saved intensity and a dim level; LowerLights and
 * RestoreLights only set fade parameters, and FixedUpdate applies the interpolated value to every
 * collected light.
 */
using UnityEngine;

public class LightManager : Singleton<LightManager> 
{
	Light[] directionalLights;
	
	float savedLightIntensity;
	
	float targetLightIntensity;
	float currentLightIntensity;
	float startLightIntensity;
	float lightIntensityLerpTime;
	float lightIntensityLerpTimeModifier;

	bool fadeLights;
	
	 void Start () 
	{
		GameObject[] lights = GameObject.FindGameObjectsWithTag("Light");
		directionalLights = new Light[lights.Length];
		
		int index = 0;
		foreach(GameObject go in lights)
		{
			directionalLights[index] = go.GetComponent<Light>();
			index++;
		}
		
		// Rebuild the light list each time a new world scene finishes loading.
		GameManager.instance.OnWorldLoaded += UpdateSceneLights;
	}
	
	void UpdateSceneLights()
	{
		GameObject[] lights = GameObject.FindGameObjectsWithTag("Light");
		directionalLights = new Light[lights.Length];
		
		int index = 0;
		foreach(GameObject go in lights)
		{
			directionalLights[index] = go.GetComponent<Light>();
			index++;
		}
	}
	
	 void FixedUpdate()
	{
		if(fadeLights)
		{
			// Lerp clamps its factor, so with modifier 2 the target is reached at 0.5 s of lerp
			// time and held until the flag clears at 1 s; from 1.0, at 0.25 s the intensity is
			// 0.55.
			currentLightIntensity = Mathf.Lerp(startLightIntensity, targetLightIntensity, lightIntensityLerpTime*lightIntensityLerpTimeModifier);
			if(lightIntensityLerpTime >= 1.0f)
			{
				fadeLights = false;
			}
			
			foreach(Light l in directionalLights)
			{
				l.intensity = currentLightIntensity;
			}
		}
		
		lightIntensityLerpTime += Time.deltaTime;
	}
	
	public void LowerLights()
	{
		fadeLights = true;
		
		foreach(Light l in directionalLights)
		{
			// Only the last light's intensity survives this loop, and every light fades from it.
			savedLightIntensity = l.intensity;
		}
		
		startLightIntensity = savedLightIntensity;
		targetLightIntensity = 0.1f;
		lightIntensityLerpTime = 0.0f;
		lightIntensityLerpTimeModifier = 2; //this is the new speed of the lerp
	}
	
	public void RestoreLights()
	{
		if(currentLightIntensity != savedLightIntensity)
		{
			lightIntensityLerpTimeModifier = 4; //this is the new speed of the lerp
			fadeLights = true;
			
			targetLightIntensity = savedLightIntensity;
			lightIntensityLerpTime = 0.0f;
			// Starting from the current value lets a restore interrupt a lowering fade without a
			// jump.
			startLightIntensity = currentLightIntensity;
		}
	}
}
