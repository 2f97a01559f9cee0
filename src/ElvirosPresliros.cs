/*
 * Configures a HeroMusician with a 1.5 song area and 0.2 attack, defense and morale bonuses,
 * assigning these fields before base.Start runs.
 */
using UnityEngine;

public class ElvirosPresliros : HeroMusician {
    public override void Start () {
        SetBasicStats(UnitTypes.HeroElvirosPresliros);
        SONG_AREA_OF_EFFECT = 1.5F;
        ATTACK_BONUS = 0.2F;
        DEFENSE_BONUS = 0.2F;
        MORALE_BONUS = 0.2F;
        auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraHabilidadEspecial);
        
        base.Start ();
    }

}
