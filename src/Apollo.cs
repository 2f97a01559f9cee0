using UnityEngine;

/// <summary>
/// The Apollo boss (UnitTypes.Apollo). ApolloBehaviour drives it: the melee attack stomps the area,
/// special attack 0 is the blast that ends the pillar channel and 1 rains arrows on the mob.
/// </summary>
public class Apollo : Boss
{
	private const float BLAST_RADIUS = 4f;
	private const int ARROW_COUNT = 3;
	private const float ARROW_ALTITUDE = 4f;
	private const float ARROW_SPREAD = 1.5f;

	void Start()
	{
		SetBasicStats(UnitTypes.Apollo, false);
		unitStates.specialAttacking = gameObject.AddComponent<SpecialAttacking>();
		unitStates.specialAttacking.Initialize(0);
		unitStates.specialAttackingTwo = gameObject.AddComponent<SpecialAttacking>();
		unitStates.specialAttackingTwo.Initialize(1);
	}

	public override void AttackTarget()
	{
		PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.ApolloPisoton, gameObject);
		DamageArea(GetAttackRadius(), 1f);
	}

	public override void SpecialAttack(int index)
	{
		if (index == 0)
		{
			PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.ApolloAtacaEspecial, gameObject);
			DamageArea(BLAST_RADIUS, 2f);
		}
		else
		{
			ShootArrows();
		}
	}

	private void DamageArea(float range, float factor)
	{
		FindAreaAttackTargets(range);
		foreach (IDestructible target in areaAttackTargets)
		{
			target.TakeDamage(this, CalcDamage() * factor, false);
		}
		if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.GetCameraController() != null)
		{
			Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);
		}
	}

	/// <summary>
	/// Arrows fall from above the chased unit, spread around it.
	/// </summary>
	private void ShootArrows()
	{
		GameManager gameManager = Singleton<GameManager>.Instance;
		if (gameManager == null || gameManager.GetMob() == null || gameManager.prefabs.projectiles.arrowApollo == null)
		{
			return;
		}
		Vector3 center = gameManager.GetMob().GetChaseePos();
		for (int i = 0; i < ARROW_COUNT; i++)
		{
			GameObject arrow = (GameObject)Instantiate(gameManager.prefabs.projectiles.arrowApollo);
			arrow.transform.position = center + new Vector3(Random.Range(-ARROW_SPREAD, ARROW_SPREAD), ARROW_ALTITUDE, Random.Range(-ARROW_SPREAD, ARROW_SPREAD));
		}
	}

	protected override void TakeDamageState()
	{
		// The boss is never interrupted by hits.
	}
}
