/*
 * Base class for breakable props. Awake can swap the object for a replacement prefab, and Start
 * applies a solid shader and detaches children tagged Pedestrian. TakeDamage divides damage by a
 * fifth of the defense. The killing hit may drop a forced or randomly rolled item, or spawn an
 * enemy when a living Pandora hero is in the mob. It then shakes the camera, raises
 * OnPropDestroyed and notifies PropManager, and a coroutine removes the object or swaps in its
 * destroyed version.
 */
using UnityEngine;
using System.Collections;


public class Prop : MonoBehaviour, IDestructible
{
    public float defense = 10;
    public float currentHealth = 10f;
    /// <summary>
    /// Set in Awake from the inspector's currentHealth, so it holds the starting health.
    /// </summary>
    protected float maxHealth = 10f;//for the health bar update
    /// <summary>
    /// When false, destruction never drops an item or spawns an enemy.
    /// </summary>
    public bool itemHolder = true;
    /// <summary>
    /// Any value other than Undefined drops that item type instead of rolling for one.
    /// </summary>
    public itemType forceItem = itemType.Undefined;
    public GameObject replaceWithPrefab;
    protected float startingAlpha;
    protected Renderer myRenderer;

    protected float waitTime = .3f;
    protected float elapsedTime;
    protected bool hasRenderer;
    public GameObject destroyed;

    protected bool isIndestructible = false;

    protected Shader shaderSolido;
    protected Shader shaderTransparente;
    public PropEventHandler OnPropDestroyed;

    void Awake()
    {
        // The "(Clone)" check stops the spawned copy from replacing itself again.
        if (replaceWithPrefab != null && !gameObject.name.Contains("(Clone)"))
        {
            GameObject newObj = (GameObject)Instantiate(replaceWithPrefab, transform.position, transform.rotation);
            newObj.transform.parent = transform.parent;
            Destroy(gameObject);
        }
        maxHealth = currentHealth;
    }

    protected virtual void Start()
    {
        shaderSolido = Shader.Find("Bumped Diffuse");
        shaderTransparente = Shader.Find("Transparent/Diffuse with Shadow");

        if (gameObject.renderer != null)
        {
            hasRenderer = true;
            Renderer myRenderer = gameObject.renderer;
            // The starting alpha is saved so that the transparency fade can return to it.
            this.startingAlpha = myRenderer.material.color.a;
            myRenderer.material.shader = shaderSolido;
        }

        //holloween
        Transform[] myChilds = this.GetAllComponentsInChildren<Transform>();

        foreach(Transform child in myChilds)
        {
            // Children tagged Pedestrian are unparented so they are not removed together with the
            // prop.
            if(child.gameObject.tag == "Pedestrian")
            {
                child.parent = null;
            }
        }
    }

	void OnEnable()
	{
		if(destroyed!=null && !isDestroyed())
		{
			destroyed.SetActive(false);
		}
	}
	
    public virtual AttackResult TakeDamage(Unit attacker, float damageDealt, bool pierceDefense = false)
    {
		float damageTaken;
		return TakeDamage(attacker, damageDealt, out damageTaken, pierceDefense);
    }

    public virtual AttackResult TakeDamage(Unit attacker, float damage, out float damageTaken, bool pierceDefense = false)
    {
		damageTaken = 0;
		// Hits on a prop that is already destroyed are misses, so the destruction sequence runs
		// only once.
		if(currentHealth<=0)
		{
			return AttackResult.Miss;
		}
        Singleton<SoundManager>.Instance.PlaySound("props/sfx_prop_wood_receivesdamage", this.gameObject);
        // With the default defense of 10, damage is divided by 2: a 6-damage hit removes 3 health,
        // so a 10-health prop falls on the fourth such hit.
        damageTaken = (damage / (defense * 0.2f));
        currentHealth -= damageTaken;
        if (currentHealth <= 0)
        {
			float destroyedFXTime = 0.5f;
            if(!Singleton<EffectsManager>.Instance.IsEffectPlaying(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido,gameObject))
            {
				// The effect's returned value, scaled by 0.2, becomes the delay before the item,
				// enemy or removal; if that effect is already playing, 0.5 seconds is used.
				destroyedFXTime = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propDestruido,gameObject)*0.2f;
            }
            
            bool wasDroppingItem = false;
            if (itemHolder)
            {
				if(forceItem != itemType.Undefined)
				{
					// Each constructor that matches the forced type starts its own drop coroutine.
					foreach (ItemConstructor constructor in Singleton<WorldGenerator>.Instance.constructors.itemInfo.items)
					{
						if (constructor.itemType == forceItem)
						{
							wasDroppingItem = true;
							StartCoroutine(WaitAndInstantiateItem(constructor, destroyedFXTime));
						}
					}
				}
				else
				{
					float randomNum = Random.Range(0f, 1f);
					float totalChance = Singleton<WorldGenerator>.Instance.constructors.itemInfo.propChance;
					bool isPandora = false;
					
					// A living Pandora hero in the mob doubles the item chance and opens an extra
					// 0.1 band for an enemy spawn.
					Actor[] pandoras = Singleton<GameManager>.Instance.GetMob().GetActorsOfType(UnitTypes.HeroPandora);
					if(pandoras != null && pandoras.Length>0 && !pandoras[0].unit.isDestroyed())
					{
						isPandora = true;
						totalChance *=2;
					}
					if(randomNum<totalChance)
					{
						// Item chances are summed in list order, and the first constructor whose
						// running total exceeds the roll drops. For example, chances of 0.5 and
						// 0.3 with a roll of 0.6 pick the second; a roll at or above the total
						// drops nothing.
						float randomItemNum = Random.Range(0f, 1f);
						float currentChance = 0;
						
						foreach (ItemConstructor constructor in Singleton<WorldGenerator>.Instance.constructors.itemInfo.items)
						{
							currentChance += constructor.chances;
							if (randomItemNum < currentChance)
							{
								wasDroppingItem = true;
								StartCoroutine(WaitAndInstantiateItem(constructor, destroyedFXTime));
								break;
							}
						}
					}
					else if(isPandora && randomNum < totalChance + 0.1f)
					{
						wasDroppingItem=true;
						StartCoroutine(WaitAndInstantiateEnemy(destroyedFXTime));
					}
				}
            }
			Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeWeak);

            if (OnPropDestroyed != null)
            {
                OnPropDestroyed(this);
            }
            Singleton<PropManager>.Instance.NotifyPropDestroyed(this);
            
            // The item and enemy coroutines remove the prop themselves, so the plain destroy
            // coroutine runs only when neither of them started.
            if(!wasDroppingItem)
            {
                StartCoroutine(WaitAndDestroy(destroyedFXTime));
            }
            
            return AttackResult.Kill;
        }
        else
        {
            UpdateHealthBar();
            if (!Singleton<EffectsManager>.Instance.IsEffectPlaying(Singleton<GameManager>.Instance.prefabs.fxs.propRecibeDanio, gameObject))
            {
                Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.propRecibeDanio, gameObject);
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

    public bool IsIndestructible()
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

    public void SetTransparent()
    {
        if (hasRenderer)
        {
            // A destroyed prop is left as it is.
            if (currentHealth > 0)
            {
                // Only the first call switches the shader and starts the restore coroutine. Later
                // calls at 0.25 alpha only reset its idle timer, which keeps the prop transparent.
                if (renderer.material.color.a != 0.25f)
                {
                    renderer.material.shader = shaderTransparente;
                    Color color = renderer.material.color;
                    color.a = 0.25f;
                    renderer.material.color = color;
                    StartCoroutine(WaitAndSetTransparency());
                }
                else
                {
                    elapsedTime = 0;
                }
            }
        }
    }
    protected IEnumerator WaitAndSetTransparency()
    {
        do
        {
            elapsedTime += Time.deltaTime;
            yield return null;
        } while (elapsedTime < waitTime);
        // A prop destroyed during the wait is not restored to solid.
        if (currentHealth > 0)
        {
            renderer.material.shader = shaderSolido;
            Color color = renderer.material.color;
            color.a = startingAlpha;
            renderer.material.color = color;
            elapsedTime = 0;
        }
    }

    protected IEnumerator WaitAndInstantiateItem(ItemConstructor itemConstructor, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The prefab's own position is used as an offset from the prop's position.
        Instantiate(itemConstructor.prefab, gameObject.transform.position + itemConstructor.prefab.transform.position, itemConstructor.prefab.transform.rotation);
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

    protected IEnumerator WaitAndDestroy(float waitTime)
    {
        // For a 0.5-second delay, it waits 0.375 seconds, then swells by 10 percent over 0.125
        // seconds and restores the scale before removal.
        yield return new WaitForSeconds(waitTime * 0.75f);
        var startScale = transform.localScale;
        iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 1.1, "y", transform.localScale.y * 1.1, "z", transform.localScale.z * 1.1, "time", waitTime * 0.25f));
        yield return new WaitForSeconds(waitTime * 0.25f);
        transform.localScale = startScale;
        if (destroyed != null)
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

    //holloween
    protected IEnumerator WaitAndInstantiateEnemy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The enemy prefab is chosen by the current level index. The spawned enemy is tagged
        // Enemy, named from its unit stats, given an enemy minimap marker and counted toward the
        // current quest.
        GameObject enemyToInstantiate = Singleton<WorldGenerator>.Instance.pandorasSpawnedEnemiesPerLevel[Singleton<GameManager>.Instance.GetCurrentLevelIndex()];
        GameObject newEnemy = (GameObject)Instantiate(enemyToInstantiate, gameObject.transform.position, enemyToInstantiate.transform.rotation);

        newEnemy.gameObject.tag = "Enemy";
        newEnemy.name = UnitStatsManager.GetUnitStats(newEnemy.GetComponent<Unit>().unitClass).name;

        GlobalStuff.AddAndAdjustMiniMapMarker(newEnemy.gameObject, Singleton<GameManager>.Instance.prefabs.minimap.enemy);
        Singleton<QuestManager>.Instance.IncreaseCurrentQuestEnemyCount(1);

        if (destroyed != null)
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

    /// <summary>
    /// Empty hook, called after each non-lethal hit, that derived props can override.
    /// </summary>
    protected virtual void UpdateHealthBar() { }
}
