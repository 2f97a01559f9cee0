/*
 * Hero whose attack, defense and speed shrink as the mob grows: while the ability is active, each
 * mob-count change recomputes them by interpolating between the paired minimum and maximum
 * constants.
 */
using UnityEngine;

public class Bellerophon : Hero
{

	private const int ATAQUE_MAXIMO = 150;
	private const int ATAQUE_MINIMO = 30;	
	private const int DEFENSA_MAXIMA = 75;
	private const int DEFENSA_MINIMA = 15;		
	private const int VELOCIDAD_MAXIMA = 20;
	private const int VELOCIDAD_MINIMA = 10;	
	private const int RANGO_DE_VARIACION = 200;
	private const int TURBA_MAXIMA = 205;
	private const int TURBA_MINIMA = 5;
	
	void Start ()
	{
		SetBasicStats(UnitTypes.HeroBellerophon, false);
		auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
	}
	
	
	protected override void ActivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnMobCountChanged += UpdateStatsOnMobCount;
		// Called once directly so the stats match the current count without waiting for a change.
		UpdateStatsOnMobCount(Singleton<GameManager>.Instance.GetMob().GetMobCount());
	}
	
	
	protected override void DeactivateAbility()
	{
		Singleton<GameManager>.Instance.GetMob().OnMobCountChanged -= UpdateStatsOnMobCount;
	}
	
	private void UpdateStatsOnMobCount(int mobCount)
	{
		// The factor falls from 1 at 5 or fewer units to 0 at 205 or more; with 105 units it is
		// 0.5, giving attack 90, defense 45 and speed 15.
		float totalFactor = 1 - Mathf.Clamp(((float)(mobCount-5)/(float)RANGO_DE_VARIACION), 0f, 1f);				
		
		attack = ATAQUE_MINIMO + totalFactor * (ATAQUE_MAXIMO - ATAQUE_MINIMO);
		defense = DEFENSA_MINIMA + totalFactor * (DEFENSA_MAXIMA - DEFENSA_MINIMA);
		speed = VELOCIDAD_MINIMA + totalFactor * (VELOCIDAD_MAXIMA - VELOCIDAD_MINIMA);
	}
}
