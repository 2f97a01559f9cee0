/*
 * Picks one of four mob stats at random and raises it by 0.5 while the ability is active, and can
 * sacrifice half the mob when activated with its effect. The choice is kept on the mob in
 * randomModifiedStat, so it is drawn only while that value is -1 and reused afterwards. Start maps
 * the choice to a stat and its effects, Activate records the effect flag, and both ability methods
 * switch on the stored stat.
 */
using UnityEngine;

public class Medea : Hero {
    private const float RANDOM_STAT_INCREMENT = 0.5F;
    private const float MOB_SACRIFICE_PERCENTAGE = 0.5F;

    /// <summary>
    /// Chosen in Start; both ability methods branch on it, so they apply and remove the same stat.
    /// </summary>
    private MobStats randomStat;
    private bool playEffect;

    void Start() {
        SetBasicStats(UnitTypes.HeroMedea);
        int randomInt = Singleton<GameManager>.Instance.GetMob().randomModifiedStat;
        if ( randomInt == -1 ) {
            // The integer overload excludes the upper bound, so the draw is 0, 1, 2 or 3, one
            // value for each branch below.
            randomInt = Random.Range (0,4);
            Singleton<GameManager>.Instance.GetMob().randomModifiedStat = randomInt;
        }

        if ( randomInt == 0 ) {
            this.randomStat = MobStats.attack;
            auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraAtaqueSube);
            buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffAtaqueSube);
        } else if ( randomInt == 1 ) {
            this.randomStat = MobStats.defense;
            auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraDefensaSube);
            buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffDefensaSube);
        } else if ( randomInt == 2 ) {
            this.randomStat = MobStats.speed;
            auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVelocidadSube);
            buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVelocidadSube);
        } else if ( randomInt == 3 ) {
            this.randomStat = MobStats.maxHitpoins;
            auraList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.auraVelocidadSube);
            buffList.Add(Singleton<GameManager>.Instance.prefabs.fxs.heroFXs.buffVidaSube);
        }
    }

    public override void Activate (bool playEffect)
    {
        // ActivateAbility reads this field to decide on the sacrifice, so it is stored before the
        // base call.
        this.playEffect = playEffect;
        base.Activate (playEffect);
    }
    
    protected override void ActivateAbility() {
        if ( randomStat == MobStats.attack ) {
            Singleton<GameManager>.Instance.GetMob().SetAttackModifier( RANDOM_STAT_INCREMENT );
        } else if ( randomStat == MobStats.defense ) {
            Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( RANDOM_STAT_INCREMENT );
        } else if ( randomStat == MobStats.speed ) {
            Singleton<GameManager>.Instance.GetMob().SetSpeedModifier( RANDOM_STAT_INCREMENT );
        } else if ( randomStat == MobStats.maxHitpoins ) {
            Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( RANDOM_STAT_INCREMENT );
        }

		if (playEffect) {
			// Kills half the current count, rounded with Mathf.RoundToInt, which sends halves to
			// the even integer: 7 mobsters gives 3.5 and kills 4, while 5 gives 2.5 and kills 2.
			// DeactivateAbility does not restore them.
			Singleton<GameManager>.Instance.GetMob().KillSomeMobsters(Mathf.RoundToInt(Singleton<GameManager>.Instance.GetMob().GetMobCount() * MOB_SACRIFICE_PERCENTAGE));			
		}
    }

    protected override void DeactivateAbility() {
        if ( randomStat == MobStats.attack ) {
            Singleton<GameManager>.Instance.GetMob().SetAttackModifier( -RANDOM_STAT_INCREMENT );
        } else if ( randomStat == MobStats.defense ) {
            Singleton<GameManager>.Instance.GetMob().SetDefenseModifier( -RANDOM_STAT_INCREMENT );
        } else if ( randomStat == MobStats.speed ) {
            Singleton<GameManager>.Instance.GetMob().SetSpeedModifier( -RANDOM_STAT_INCREMENT );
        } else if ( randomStat == MobStats.maxHitpoins ) {
            Singleton<GameManager>.Instance.GetMob().SetMaxHealthModifier( -RANDOM_STAT_INCREMENT );
        }
    }
}
