/*
 * Destructible scenery that fades to transparent on request and is torn down once its health
 * reaches zero. SetTransparent switches the materials to a transparent shader, aims the alpha at a
 * low value and starts a coroutine. Once no new request has arrived for a short window, that
 * coroutine aims the alpha back at full. FixedUpdate lerps every material and child sprite toward
 * the target and restores the saved shaders when full alpha is reached. TakeDamage divides damage
 * by twice the defense; the killing hit runs a swell animation, plays a sound picked by mesh name,
 * refreshes pathfinding and swaps in the destroyed version.
 */
using UnityEngine;
using System.Collections;

public class Building : MonoBehaviour, IDestructible
{

	private float defense = 1f;
    private float currentHealth=100f;
    /// <summary>
    /// Seconds without a fresh SetTransparent call before the building starts fading back to
    /// opaque.
    /// </summary>
    private float WAIT_UNTIL_RESET_TIME=0.3f;
    private float ALPHA_VALUE=0.25f;
	private bool waitingToResetTransparency = false;
	private bool waitingToResetShader = false;
    private float elapsedTime;
	private float alphaTime;
    public BuildingTypes type;
    private Renderer myRenderer;
    private float[] startingAlpha;
    public Shader shaderSolido;
    public Shader shaderTransparente;
	/// <summary>
	/// Each material's shader at Start, index-matched to renderer.materials and put back once the
	/// fade to opaque has finished.
	/// </summary>
	private Shader[] myShaders;
    /// <summary>
    /// FixedUpdate lerps from startAlphaValue to targetAlphaValue by alphaTime, and
    /// currentAlphaValue records the last value reached so that a new fade can start from there.
    /// </summary>
    private float targetAlphaValue = 1f;
    private float currentAlphaValue = 1f;
    private float startAlphaValue = 1f;
    private tk2dSprite[] mySprites;
    private Prop[] myProps;
    public GameObject destroyed;
    public bool isIndestructible;
    
    /// <summary>
    /// Raised on the hit that brings health to zero or below.
    /// </summary>
    public BuildingEventHandler OnBuildingDestroyed;


    public virtual void Start()
    {
        shaderSolido = Shader.Find("Bumped Diffuse");
        shaderTransparente = Shader.Find("Transparent/Diffuse with Shadow");
		myRenderer = gameObject.renderer;
        gameObject.layer = LayerMask.NameToLayer("Obstacles");
        startingAlpha = new float[myRenderer.materials.Length];
		myShaders = new Shader[myRenderer.materials.Length];
        for(int i = 0; i < myRenderer.materials.Length; i++)
        {
			myShaders[i] = myRenderer.materials[i].shader;
            startingAlpha[i] = myRenderer.materials[i].color.a;
        }
        mySprites = GetComponentsInChildren<tk2dSprite>();
        myProps = GetComponentsInChildren<Prop>();

        // The type overrides the default health of 100; a type not listed here keeps 100.
        switch (type)
        {
            case BuildingTypes.superFrail:
                currentHealth= 50;
                break;
            case BuildingTypes.frail:
                currentHealth= 80;
                break;
            case BuildingTypes.normal:
                currentHealth= 100;
                break;
            case BuildingTypes.sturdy:
                currentHealth= 200;
                break;
            case BuildingTypes.superSturdy:
                currentHealth= 500;
                break;
        }
    }
	
	void OnEnable()
	{
		// Keeps the rubble object hidden while the building still stands, so enabling it again
		// does not show both versions.
		if(destroyed!=null && !isDestroyed())
		{
			destroyed.SetActive(false);
		}
	}

	void FixedUpdate()
	{
		// Runs only while a fade is in progress. Lerp clamps its third argument to 0..1, and
		// alphaTime grows in seconds, so a full fade takes one second.
		if(currentAlphaValue != targetAlphaValue)
		{
			alphaTime+=Time.deltaTime;
			for(int i = 0; i < myRenderer.materials.Length; i++)
			{
				Color color = myRenderer.materials[i].color;
				color.a = Mathf.Lerp(startAlphaValue, targetAlphaValue, alphaTime);
				// Storing the result lets the fade stop once it equals the target, which happens
				// when alphaTime reaches 1.
				currentAlphaValue =  color.a;
				myRenderer.materials[i].color = color;
				//fix para la tematica de halloween
				//por si el building tiene sprites desprendidas sin las mesh
				//se busca entre los hijos que sean sprites y se suma un poco de transparencia
				foreach(tk2dSprite sprite in mySprites)
				{
					if(sprite!=null)
					{
						// Sprites on the Minimap layer are skipped so that minimap icons keep
						// their alpha.
						if(sprite.gameObject!=null && sprite.gameObject.layer != LayerMask.NameToLayer("Minimap"))
						{
							Color color2 = sprite.color;
							color2.a = Mathf.Lerp(startAlphaValue, targetAlphaValue, alphaTime);
							sprite.color = color2;
						}
					}
				}
			}
		}
		else if(waitingToResetShader && targetAlphaValue == 1f)
		{
			for(int i = 0; i < myRenderer.materials.Length; i++)
			{
				myRenderer.materials[i].shader = myShaders[i];
			}
			waitingToResetShader = false;
		}
	}

    public void SetTransparent()
    {
        // The fade clock restarts only for a new fade; repeated calls while already fading to
        // transparent keep their progress.
        if (targetAlphaValue != ALPHA_VALUE)
        {
			alphaTime = 0;
        }
        targetAlphaValue = ALPHA_VALUE;
        startAlphaValue = currentAlphaValue;
        // Each call resets the idle timer, so the building stays transparent for as long as calls
        // keep arriving within the wait window.
        elapsedTime = 0f;
        // The coroutine sets this flag itself, so only one reset coroutine runs at a time.
        if (!waitingToResetTransparency)
        {
			for(int i = 0; i < myRenderer.materials.Length; i++)
			{
				myRenderer.materials[i].shader = shaderTransparente;
			}
            StartCoroutine(WaitAndResetTransparency());
        }
		waitingToResetShader = true;
        //para que los props se hagan tambien transparentes
        foreach(Prop prop in myProps)
        {
            if(prop != null && !prop.isDestroyed())
            {
                prop.SetTransparent();
            }
        }
    }

    /// <summary>
    /// Adds frame time until the idle timer reaches the wait window, then targets full alpha,
    /// starting from wherever the fade currently is.
    /// </summary>
    IEnumerator WaitAndResetTransparency()
    {
        waitingToResetTransparency = true;
        do
        {
            elapsedTime += Time.deltaTime;
            yield return null;
        } while (elapsedTime < WAIT_UNTIL_RESET_TIME);
        waitingToResetTransparency = false;
        targetAlphaValue = 1f;
        startAlphaValue = currentAlphaValue;
		alphaTime = 0;
        elapsedTime = 0f;
    }

    public AttackResult TakeDamage(Unit attacker, float damageDealt, bool pierceDefense = false)
    {
		float damageTaken;
		return TakeDamage(attacker, damageDealt, out damageTaken, pierceDefense);
    }

    public AttackResult TakeDamage(Unit attacker, float damage, out float damageTaken, bool pierceDefense = false)
    {
		damageTaken = 0;
		// A building already at zero health ignores further hits, so the destruction sequence and
		// the event happen only once.
		if(currentHealth<=0)
		{
			return AttackResult.Miss;
		}
		
        // With defense 1 and 40 damage, 20 health is removed; a normal building with 100 health
        // then falls on the fifth such hit.
        damageTaken = (damage / (defense*2));
        currentHealth-=damageTaken;
        if(currentHealth<=0f)
        {
            float destroyedFXTime = 0.5f;
            // The building-destroyed effect plays only when no prop-destroyed effect is already
            // playing here. Its returned value, scaled by 0.05, times the swell; otherwise 0.5
            // seconds is used.
            if(!Singleton<EffectsManager>.Instance.IsEffectPlaying(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido,gameObject))
            {
				destroyedFXTime = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.edificioDestruido,gameObject)*0.05f;
            }
            StartCoroutine(WaitAndDestroy(destroyedFXTime));
            if (OnBuildingDestroyed!=null)
            {
                OnBuildingDestroyed(this);
            }
            return AttackResult.Kill;
        }
        else
        {
            if (!Singleton<EffectsManager>.Instance.IsEffectPlaying(Singleton<GameManager>.Instance.prefabs.fxs.edificioRecibeDanio, gameObject))
            {
                Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.edificioRecibeDanio, gameObject);
            }
            return AttackResult.Hit;
        }
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public Vector3 GetPos()
    {
        return GetGameObject().transform.position;
    }

    public bool isDestroyed()
    {
        return currentHealth <= 0;
    }

	public virtual bool IsIndestructible()
	{
		return isIndestructible;
	}

    public void SetStunState(float stunTime, GameObject fx)
    {
        
    }

    public void SetInvulnerableState(float invulnerableTime, GameObject fx)
    {
        
    }

    public void SetParalizedState(float stunTime)
    {
        
    }

	IEnumerator WaitAndDestroy(float animTime)
	{
		yield return new WaitForSeconds(animTime*0);
		var startScale=transform.localScale;
        // Grows the object by 10 percent on each axis over animTime; the original scale is
        // restored before the swap.
        iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 1.1, "y", transform.localScale.y * 1.1, "z", transform.localScale.z * 1.1, "time", animTime*1));
		yield return new WaitForSeconds(animTime*1);
        Singleton<StatsManager>.Instance.BuildingDestroyed();
		// The destruction sound is chosen from the mesh name, case-insensitively.
		if (gameObject.GetComponent<MeshFilter>().mesh.name.ToLower().Contains("fuente"))
		{
			Singleton<SoundManager>.Instance.PlaySound("props/sfx_fountain_destroyed", this.gameObject);
		}
		else if (GetComponent<MeshFilter>().mesh.name.ToLower().Contains("estatua"))
		{
			Singleton<SoundManager>.Instance.PlaySound("props/sfx_statue_destroyed", this.gameObject);
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySound("props/sfx_building_destroyed", this.gameObject);
		}
		// The object leaves the Obstacles layer it was given in Start, and the pathfinding graph
		// is refreshed over its collider bounds.
		GlobalStuff.SetLayerToObjectAndChildren(gameObject, LayerMask.NameToLayer("Default"));
		Singleton<GameManager>.Instance.UpdateAstarPath(collider.bounds);
		transform.localScale=startScale;
        // With a destroyed variant set, the building is hidden and the variant is shown under the
        // same parent; otherwise the object is removed.
        if(destroyed != null)
        {
            gameObject.SetActive(false);
            destroyed.SetActive(true);
			destroyed.transform.parent = gameObject.transform.parent;
        }
        else
        {
            Destroy(gameObject);
        }
	}
}
