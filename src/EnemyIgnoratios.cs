/*
 * Hero whose ability blinds enemies: on activation every Enemy-tagged object not yet destroyed is
 * blinded, and until deactivation each stunneable enemy that wakes is blinded too.
 */
using UnityEngine;

public class EnemyIgnoratios : Hero
{

	
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroJason, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}
	
	
	
	protected override void ActivateAbility()
	{
		GameObject[] nativesObjects = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject nativeObject in nativesObjects)
		{
			Enemy nativeScript = nativeObject.GetComponent<Enemy>();
			if (!nativeScript.isDestroyed())
			{
				nativeScript.isBlinded = true;
			}
		}
		Singleton<EnemyManager>.Instance.OnEnemyAwoken += EnemyAwoken;
	}
	
	
	protected override void DeactivateAbility()
	{
		// This only stops further blinding; enemies already blinded keep the flag.
		Singleton<EnemyManager>.Instance.OnEnemyAwoken -= EnemyAwoken;
	} 
	
	
	private void EnemyAwoken(Unit awokenUnit)
	{
		if (awokenUnit.isStunneable)
		{
			awokenUnit.isBlinded = true;
		}
	}
}
