using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

/**
 * This script will serves as a stats manager. The main purpose is to store some key stuff to display in the defeat and victory GUI
 */
public class StatsManager : Singleton<StatsManager> {

    /// <summary>
    /// Suffixes: CL is the current level, CP the current world, AT all time. CP values are built
    /// only in OnEndWorld from the CL values; the event methods below never touch them.
    /// </summary>
    [HideInInspector]
    public int propsDestroyedCL;
    [HideInInspector]
    public int propsDestroyedCP;
    [HideInInspector]
    public int propsDestroyedAT;
    [HideInInspector]
    public int buildingsDestroyedCL;
    [HideInInspector]
    public int buildingsDestroyedCP;
    [HideInInspector]
    public int buildingsDestroyedAT;
    [HideInInspector]
    public int enemiesDefeatedCL;
    [HideInInspector]
    public int enemiesDefeatedCP;
    [HideInInspector]
    public int enemiesDefeatedAT;
    [HideInInspector]
    public int mobsterAddedCL;
    [HideInInspector]
    public int mobsterAddedCP;
    [HideInInspector]
    public int mobsterAddedAT;
    [HideInInspector]
    public int mobsterDeadCL;
    [HideInInspector]
    public int mobsterDeadCP;
    [HideInInspector]
    public int mobsterDeadAT;
    [HideInInspector]
    public int leaderDeadCL;
    [HideInInspector]
    public int leaderDeadCP;
    [HideInInspector]
    public int leaderDeadAT;
    [HideInInspector]
    public float maxDamageCL;
    [HideInInspector]
    public float maxDamageCP;
    [HideInInspector]
    public float maxDamageAT;
    [HideInInspector]
    public float totalDamageCL;
    [HideInInspector]
    public float totalDamageCP;
    [HideInInspector]
    public float totalDamageAT;
    [HideInInspector]
    public int criticalScoredCL;
    [HideInInspector]
    public int criticalScoredCP;
    [HideInInspector]
    public int criticalScoredAT;
    [HideInInspector]
    public int retrysCL;
    [HideInInspector]
    public int retrysCP;
    [HideInInspector]
    public int retrysAT;
    [HideInInspector]
    public int bombUseCL;
    [HideInInspector]
    public int bombUseCP;
    [HideInInspector]
    public int bombUseAT;
    [HideInInspector]
    public int healingUseCL;
    [HideInInspector]
    public int healingUseCP;
    [HideInInspector]
    public int healingUseAT;
    [HideInInspector]
    public int shieldUseCL;
    [HideInInspector]
    public int shieldUseCP;
    [HideInInspector]
    public int shieldUseAT;
    [HideInInspector]
    public int phantomMobUseCL;
    [HideInInspector]
    public int phantomMobUseCP;
    [HideInInspector]
    public int phantomMobUseAT;
    [HideInInspector]
    public int unitsSoldCL;
    [HideInInspector]
    public int unitsSoldCP;
    [HideInInspector]
    public int unitSoldAT;
    [HideInInspector]
    public int heroesBoughtCL;
    [HideInInspector]
    public int heroesBoughtCP;
    [HideInInspector]
    public int heroesBoughtAT;
    [HideInInspector]
    public int heroesAddedToMobCL;
    [HideInInspector]
    public int heroesAddedToMobCP;
    [HideInInspector]
    public int heroesAddedToMobAT;
    [HideInInspector]
    public float maxHeroNumCL;
    [HideInInspector]
    public float maxHeroNumCP;
    [HideInInspector]
    public float maxHeroNumAT;
    [HideInInspector]
    public float elapsedTimeCL;
    [HideInInspector]
    public float elapsedTimeCP;
    [HideInInspector]
    public float elapsedTimeAT;
    [HideInInspector]
    public float maxMobAttackCL;
    [HideInInspector]
    public float maxMobAttackCP;
    [HideInInspector]
    public float maxMobAttackAT;
    [HideInInspector]
    public float maxMobDefenseCL;
    [HideInInspector]
    public float maxMobDefenseCP;
    [HideInInspector]
    public float maxMobDefenseAT;
    [HideInInspector]
    public float maxMobSizeCL;
    [HideInInspector]
    public float maxMobSizeCP;
    [HideInInspector]
    public float maxMobSizeAT;

    /// <summary>
    /// Cached results of the getters below; a getter leaves them unchanged when every count is
    /// zero.
    /// </summary>
    [HideInInspector]
    UnitTypes favoredEnemyCL; // UnitType of the type of enemy killed most during a level
    [HideInInspector]
    UnitTypes favoredEnemyAT; // UnitType of the type of enemy killed most of all time
    /// <summary>
    /// From Start on, each dictionary holds every UnitTypes value, so the += in FavoredEnemy and
    /// KilledBy never meets a missing key.
    /// </summary>
    Dictionary<UnitTypes, int> killsPerUnitTypeCL; // Amount of kills per current level
    Dictionary<UnitTypes, int> killsPerUnitTypeCP; // Amount of kills per current world
    Dictionary<UnitTypes, int> killsPerUnitTypeAT; // Amount of all time kills

    [HideInInspector]
    UnitTypes killedByCL; // UnitType of the type of enemy which killed the player's mobs most time during a level
    [HideInInspector]
    UnitTypes killedByAT; // UnitType of the type of enemy which killed the player's mobs most time of all time
    Dictionary<UnitTypes, int> killedByPerUnitTypeCL; // Who killed the player the most on current level
    Dictionary<UnitTypes, int> killedByPerUnitTypeCP; // Who killed the player the most on current world
    Dictionary<UnitTypes, int> killedByPerUnitTypeAT; // Who killed the player the most all time

    /// <summary>
    /// Each counter event adds to the level and all-time values; the world value catches up in
    /// OnEndWorld.
    /// </summary>
    public void PropDestroyed() {
        propsDestroyedCL += 1;
        propsDestroyedAT += 1;
    }

    public void BuildingDestroyed() {
        buildingsDestroyedCL += 1;
        buildingsDestroyedAT += 1;
    }

    public void EnemyDefeated() {
        enemiesDefeatedCL += 1;
        enemiesDefeatedAT += 1;
    }

    public void MobsterAdded() {
        mobsterAddedCL += 1;
        mobsterAddedAT += 1;
    }

    public void MobsterDead() {
        mobsterDeadCL += 1;
        mobsterDeadAT += 1;
    }

    public void LeaderDead() {
        leaderDeadCL += 1;
        leaderDeadAT += 1;
    }

    /// <summary>
    /// Keeps the running maximum. The fields start at 0, so zero or negative damage is never
    /// recorded. Example: hits of 12, 30 and 8 leave maxDamageCL at 30.
    /// </summary>
    public void MaxDamage(float damage) {
        if (damage > maxDamageCL) {
            maxDamageCL = damage;
        }
        if (damage > maxDamageAT) {
            maxDamageAT = damage;
        }
    }

    /// <summary>
    /// Example: hits of 12 and 30 add 42 to both totals.
    /// </summary>
    public void TotalDamage(float damage) {
        totalDamageCL += damage;
        totalDamageAT += damage;
    }

    public void CriticalScored() {
        criticalScoredCL += 1;
        criticalScoredAT += 1;
    }

    public void Retry() {
        retrysCL += 1;
        retrysAT += 1;
    }

    public void BombUse() {
        bombUseCL += 1;
        bombUseAT += 1;
    }

    public void HealingUse() {
        healingUseCL += 1;
        healingUseAT += 1;
    }

    public void ShieldUse() {
        shieldUseCL += 1;
        shieldUseAT += 1;
    }

    public void PhantomMobUse() {
        phantomMobUseCL += 1;
        phantomMobUseAT += 1;
    }

    /// <summary>
    /// Adds the whole amount at once; a negative amount lowers both counts.
    /// </summary>
    public void UnitsSold(int amount) {
        unitsSoldCL += amount;
        unitSoldAT += amount;
    }

    public void HeroesBought() {
        heroesBoughtCL += 1;
        heroesBoughtAT += 1;
    }

    public void HeroesAddedToMob() {
        heroesAddedToMobCL += 1;
        heroesAddedToMobAT += 1;
    }

    /// <summary>
    /// Same running-maximum rule as MaxDamage, applied to the number of heroes.
    /// </summary>
    public void MaxHeroNum(float newMax) {
        if (newMax > maxHeroNumCL) {
            maxHeroNumCL = newMax;
        }
        if (newMax > maxHeroNumAT) {
            maxHeroNumAT = newMax;
        }
    }

    /// <summary>
    /// Only the level time grows here. OnEndWorld adds it to the world and all-time totals, so the
    /// all-time time only changes when a level ends.
    /// </summary>
    public void ElapsedTime(float time) {
        elapsedTimeCL += time;
    }

    public void MaxMobAttack(float newMax) {
        if (newMax > maxMobAttackCL) {
            maxMobAttackCL = newMax;
        }
        if (newMax > maxMobAttackAT) {
            maxMobAttackAT = newMax;
        }
    }

    public void MaxMobDefense(float newMax) {
        if (newMax > maxMobDefenseCL) {
            maxMobDefenseCL = newMax;
        }
        if (newMax > maxMobDefenseAT) {
            maxMobDefenseAT = newMax;
        }
    }

    public void MaxMobSize(float newMax) {
        if (newMax > maxMobSizeCL) {
            maxMobSizeCL = newMax;
        }
        if (newMax > maxMobSizeAT) {
            maxMobSizeAT = newMax;
        }
    }

    /// <summary>
    /// count may be above 1 to record several kills at once. Calling this before Start fails,
    /// because the dictionaries are created there.
    /// </summary>
    public void FavoredEnemy(UnitTypes enemy, int count) {
        // Increase the count for this enemy type
        killsPerUnitTypeCL[enemy] += count;
        killsPerUnitTypeAT[enemy] += count;
    }

    /// <summary>
    /// Sorting by count in ascending order puts the most-killed type last. Example: {A: 3, B: 7, C:
    /// 0} returns B. Among types tied for the top count, which one ends up last is not fixed,
    /// because List.Sort is not stable.
    /// </summary>
    public UnitTypes GetFavoredEnemyCL() {
        // Make a list of all the keyPairs
        var list = killsPerUnitTypeCL.ToList();

        // Arrange them based on their value
        list.Sort(
            delegate(KeyValuePair<UnitTypes, int> firstPair,
                KeyValuePair<UnitTypes, int> nextPair) {
                    return firstPair.Value.CompareTo(nextPair.Value);
                });

        // If there is no kill, return a NoType
        if (list.Last().Value == 0) {
            return UnitTypes.NoType;
        }

        // Set the favored enemy at the end (this will be the one with the most entries)
        favoredEnemyCL = list.Last().Key;

        return favoredEnemyCL;
    }

    /// <summary>
    /// Same selection as GetFavoredEnemyCL, over the all-time counts.
    /// </summary>
    public UnitTypes GetFavoredEnemyAT() {
        // Make a list of all the keyPairs
        var list = killsPerUnitTypeAT.ToList();

        // Arrange them based on their value
        list.Sort(
            delegate(KeyValuePair<UnitTypes, int> firstPair,
                KeyValuePair<UnitTypes, int> nextPair) {
                    return firstPair.Value.CompareTo(nextPair.Value);
                });

        // If there is no kill, return a NoType
        if (list.Last().Value == 0) {
            return UnitTypes.NoType;
        }

        // Set the favored enemy at the end (this will be the one with the most entries)
        favoredEnemyAT = list.Last().Key;

        return favoredEnemyAT;
    }

    /// <summary>
    /// Same counting rule as FavoredEnemy, for enemy types that killed the player's mobs.
    /// </summary>
    public void KilledBy(UnitTypes enemy, int count) {
        // Increase the count for this enemy type
        killedByPerUnitTypeCL[enemy] += count;
        killedByPerUnitTypeAT[enemy] += count;

    }

    /// <summary>
    /// Same selection as GetFavoredEnemyCL, over killedByPerUnitTypeCL.
    /// </summary>
    public UnitTypes GetKilledByEnemyCL() {
        // Make a list of all the keyPairs
        var list = killedByPerUnitTypeCL.ToList();

        // Arrange them based on their value
        list.Sort(
            delegate(KeyValuePair<UnitTypes, int> firstPair,
                KeyValuePair<UnitTypes, int> nextPair) {
                    return firstPair.Value.CompareTo(nextPair.Value);
                });

        // If there is no kill, return a NoType
        if (list.Last().Value == 0) {
            return UnitTypes.NoType;
        }

        // Set the unit who killed our most at the end (this will be the one with the most entries)
        killedByCL = list.Last().Key;

        return killedByCL;

    }

    public UnitTypes GetKilledByEnemyAT() {
        // Make a list of all the keyPairs
        var list = killedByPerUnitTypeAT.ToList();

        // Arrange them based on their value
        list.Sort(
            delegate(KeyValuePair<UnitTypes, int> firstPair,
                KeyValuePair<UnitTypes, int> nextPair) {
                    return firstPair.Value.CompareTo(nextPair.Value);
                });

        // If there is no kill, return a NoType
        if (list.Last().Value == 0) {
            return UnitTypes.NoType;
        }

        // Set the unit who killed our most at the end (this will be the one with the most entries)
        killedByAT = list.Last().Key;

        return killedByAT;

    }

    // Use this for initialization
    void Start() {
        // Create and initialize dictionaries of number of kills per unit type previously chosen
        killsPerUnitTypeCL = new Dictionary<UnitTypes, int>();
        killsPerUnitTypeCP = new Dictionary<UnitTypes, int>();
        killsPerUnitTypeAT = new Dictionary<UnitTypes, int>();
        // Every enum value, NoType included, starts at 0. Lookups never miss, and the getters'
        // lists are never empty.
        foreach (UnitTypes entry in Enum.GetValues(typeof(UnitTypes))) {
            killsPerUnitTypeCL.Add(entry, 0);
            killsPerUnitTypeCP.Add(entry, 0);
            killsPerUnitTypeAT.Add(entry, 0);
        }

        // Create and initialize dictionaries of number of kills of your mobs per enemy unit type
        killedByPerUnitTypeCL = new Dictionary<UnitTypes, int>();
        killedByPerUnitTypeCP = new Dictionary<UnitTypes, int>();
        killedByPerUnitTypeAT = new Dictionary<UnitTypes, int>();
        foreach (UnitTypes entry in Enum.GetValues(typeof(UnitTypes))) {
            killedByPerUnitTypeCL.Add(entry, 0);
            killedByPerUnitTypeCP.Add(entry, 0);
            killedByPerUnitTypeAT.Add(entry, 0);
        }

    }

    /// <summary>
    /// Resets level and world values only. Every AT field and AT dictionary is left as it is, so
    /// all-time totals carry across new games.
    /// </summary>
    public void OnNewGame() {
        // Create all DATA items and set it to be 0

        propsDestroyedCL = 0;
        propsDestroyedCP = 0;

        buildingsDestroyedCL = 0;
        buildingsDestroyedCP = 0;

        enemiesDefeatedCL = 0;
        enemiesDefeatedCP = 0;

        mobsterAddedCL = 0;
        mobsterAddedCP = 0;

        mobsterDeadCL = 0;
        mobsterDeadCP = 0;

        maxDamageCL = 0f;
        maxDamageCP = 0f;

        maxMobAttackCL = 0f;
        maxMobAttackCP = 0f;

        maxMobDefenseCL = 0f;
        maxMobDefenseCP = 0f;

        maxMobSizeCL = 0f;
        maxMobSizeCP = 0f;

        maxHeroNumCL = 0f;
        maxHeroNumCP = 0f;

        totalDamageCL = 0f;
        totalDamageCP = 0f;

        retrysCL = 0;
        retrysCP = 0;

        bombUseCL = 0;
        bombUseCP = 0;

        healingUseCL = 0;
        healingUseCP = 0;

        shieldUseCL = 0;
        shieldUseCP = 0;

        phantomMobUseCL = 0;
        phantomMobUseCP = 0;

        unitsSoldCL = 0;
        unitsSoldCP = 0;

        heroesBoughtCL = 0;
        heroesBoughtCP = 0;

        heroesAddedToMobCL = 0;
        heroesAddedToMobCP = 0;

        leaderDeadCL = 0;
        leaderDeadCP = 0;

        criticalScoredCL = 0;
        criticalScoredCP = 0;

        elapsedTimeCL = 0f;
        elapsedTimeCP = 0f;

        favoredEnemyCL = UnitTypes.NoType;
        // The keys are copied to a list first, because writing through the indexer while
        // enumerating the live Keys collection can invalidate the enumerator.
        foreach (var key in new List<UnitTypes>(killsPerUnitTypeCL.Keys)) {
            killsPerUnitTypeCL[key] = 0;
        }
        foreach (var key in new List<UnitTypes>(killsPerUnitTypeCP.Keys)) {
            killsPerUnitTypeCP[key] = 0;
        }

        killedByCL = UnitTypes.NoType;
        foreach (var key in new List<UnitTypes>(killedByPerUnitTypeCL.Keys)) {
            killedByPerUnitTypeCL[key] = 0;
        }
        foreach (var key in new List<UnitTypes>(killedByPerUnitTypeCP.Keys)) {
            killedByPerUnitTypeCP[key] = 0;
        }
    }

    /// <summary>
    /// Folds each level value into the world value, then zeroes the level value. The add must come
    /// first or the level's count is lost. Example: enemiesDefeatedCP 5 and enemiesDefeatedCL 3
    /// give CP 8 and CL 0.
    /// </summary>
    public void OnEndWorld() {
        // Compute current world-specific data

        propsDestroyedCP += propsDestroyedCL;
        propsDestroyedCL = 0;

        buildingsDestroyedCP += buildingsDestroyedCL;
        buildingsDestroyedCL = 0;

        enemiesDefeatedCP += enemiesDefeatedCL;
        enemiesDefeatedCL = 0;

        mobsterAddedCP += mobsterAddedCL;
        mobsterAddedCL = 0;

        mobsterDeadCP += mobsterDeadCL;
        mobsterDeadCL = 0;

        // Maxima merge by keeping the larger value, not by adding.
        if (maxDamageCL > maxDamageCP) { maxDamageCP = maxDamageCL; }
        maxDamageCL = 0f;

        if (maxMobAttackCL > maxMobAttackCP) { maxMobAttackCP = maxMobAttackCL; }
        maxMobAttackCL = 0f;

        if (maxMobDefenseCL > maxMobDefenseCP) { maxMobDefenseCP = maxMobDefenseCL; }
        maxMobDefenseCL = 0f;

        if (maxMobSizeCL > maxMobSizeCP) { maxMobSizeCP = maxMobSizeCL; }
        maxMobSizeCL = 0f;

        if (maxHeroNumCL > maxHeroNumCP) { maxHeroNumCP = maxHeroNumCL; }
        maxHeroNumCL = 0f;

        totalDamageCP += totalDamageCL;
        totalDamageCL = 0f;

        retrysCP += retrysCL;
        retrysCL = 0;

        bombUseCP += bombUseCL;
        bombUseCL = 0;

        healingUseCP += healingUseCL;
        healingUseCL = 0;

        shieldUseCP += shieldUseCL;
        shieldUseCL = 0;

        phantomMobUseCP += phantomMobUseCL;
        phantomMobUseCL = 0;

        unitsSoldCP += unitsSoldCL;
        unitsSoldCL = 0;

        heroesBoughtCP += heroesBoughtCL;
        heroesBoughtCL = 0;

        heroesAddedToMobCP += heroesAddedToMobCL;
        heroesAddedToMobCL = 0;

        leaderDeadCP += leaderDeadCL;
        leaderDeadCL = 0;

        criticalScoredCP += criticalScoredCL;
        criticalScoredCL = 0;

        // Level time also reaches the all-time total here; this is the only place elapsedTimeAT
        // grows.
        elapsedTimeCP += elapsedTimeCL;
        elapsedTimeAT += elapsedTimeCL;
        elapsedTimeCL = 0f;

        var list = killsPerUnitTypeCP.ToList();
        list.Sort(
            delegate(KeyValuePair<UnitTypes, int> firstPair,
                KeyValuePair<UnitTypes, int> nextPair) {
                    return firstPair.Value.CompareTo(nextPair.Value);
                });
        // Only the level dictionaries are cleared; the world and all-time counts stay.
        foreach (var key in new List<UnitTypes>(killsPerUnitTypeCL.Keys)) {
            killsPerUnitTypeCL[key] = 0;
        }
        favoredEnemyCL = UnitTypes.NoType;

        var list2 = killedByPerUnitTypeCP.ToList();
        list2.Sort(
            delegate(KeyValuePair<UnitTypes, int> firstPair,
                KeyValuePair<UnitTypes, int> nextPair) {
                    return firstPair.Value.CompareTo(nextPair.Value);
                });
        foreach (var key in new List<UnitTypes>(killedByPerUnitTypeCL.Keys)) {
            killedByPerUnitTypeCL[key] = 0;
        }
        killedByCL = UnitTypes.NoType;

    }

    public void OnLoadWorld() {
    }

}
