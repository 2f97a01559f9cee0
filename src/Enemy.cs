using UnityEngine;

/// <summary>
/// Enemy-side unit: its own tk2d health bar, a colour flash on hit, direct stat setters and the
/// death hook TodayIDied. Enemies announce themselves to the EnemyManager when they wake.
/// </summary>
public class Enemy : Unit
{
	/// <summary>
	/// Set on enemies spawned by another unit; they do not count for enemy quests.
	/// </summary>
	public bool summoned;
	[SerializeField]
	protected tk2dSprite healthBar;
	/// <summary>
	/// Health bar x scale at full health.
	/// </summary>
	protected int MAX_HEALTH_SCALE = 28;

	protected override void Awake()
	{
		base.Awake();
		// Bosses shrug off stuns and paralysis.
		if (this is Boss)
		{
			isStunneable = false;
		}
		SetHealthBarActive(false);
		OnDeath += TodayIDied;
	}

	/// <summary>
	/// Announced on each waking, so enemies of a level switched on later are watched by the mob too.
	/// </summary>
	void OnEnable()
	{
		if (Singleton<EnemyManager>.Instance != null)
		{
			Singleton<EnemyManager>.Instance.RegisterAwokenEnemy(this);
		}
	}

	/// <summary>
	/// Hands control to the enemy's AIBehaviour.
	/// </summary>
	public override void Activate(bool playEffect)
	{
		base.Activate(playEffect);
		AIBehaviour ai = myActor != null && myActor.aiBehaviour != null ? myActor.aiBehaviour : GetComponent<AIBehaviour>();
		if (ai != null)
		{
			ai.Activate();
		}
	}

	protected virtual void TodayIDied(Actor actorToDie)
	{
		SetHealthBarActive(false);
		PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.enemigoMuere, gameObject);
	}

	/// <summary>
	/// A hit clears blindness and flashes the sprite red; enemies keep their current state.
	/// </summary>
	protected override void TakeDamageState()
	{
		isBlinded = false;
		if (!isPlayingColorAnim)
		{
			StartCoroutine(PlayColorAnim(Color.red));
		}
	}

	/// <summary>
	/// The bar shows once the enemy is hurt and scales with its health ratio.
	/// </summary>
	protected override void UpdateHealthBar()
	{
		if (healthBar != null)
		{
			SetHealthBarActive(!isDestroyed());
			Vector3 scale = healthBar.scale;
			scale.x = GetCurrentHealthRatio() * MAX_HEALTH_SCALE;
			healthBar.scale = scale;
		}
	}

	protected void SetHealthBarActive(bool active)
	{
		if (healthBar != null)
		{
			healthBar.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Sets the current attack (GetAttack returns it afterwards), keeping the local modifier.
	/// </summary>
	protected void SetAttack(float attack)
	{
		this.attack = attack / Mathf.Max(1f + attackLocalModifier, 0.01f);
	}

	protected void SetDefense(float defense)
	{
		this.defense = defense / Mathf.Max(1f + defenseLocalModifier, 0.01f);
	}
}
