/*
 * Quest that tracks one boss type's health through the active mob's enemy events and completes
 * when an enemy of that type is defeated. Activate must run before Deactivate, since Deactivate
 * unsubscribes from the mob that Activate stored.
 */
using UnityEngine;

public class DefeatBoss : Quest
{
    protected UnitTypes targetEnemyType;

    Mob myActiveMob;
    Unit bossUnit;
    float currentBossHealth, maxBossHealth;

    string myDescription = "Defeat {0}";

    public DefeatBoss(UnitTypes targetEnemyType)
    {
        this.targetEnemyType = targetEnemyType;
    }


    public override void Activate()
    {
        myActiveMob = GameManager.Instance.GetMob();
        myActiveMob.OnEnemyHit += BossHit;
        myActiveMob.OnEnemyDefeated += BossDead;
        // Starting at 1 of 1 makes GetProgress return 0 until the first hit and keeps the division
        // from being 0/0.
        currentBossHealth = 1;
        maxBossHealth = 1;
        MyQuestUpdated(this);
    }

    public override void Deactivate()
    {
        myActiveMob.OnEnemyHit -= BossHit;
        myActiveMob.OnEnemyDefeated -= BossDead;
    }

    public void BossHit(Unit enemy)
    {
        if (enemy.unitClass == targetEnemyType)
        {
            currentBossHealth = enemy.currentHealth;
            maxBossHealth = enemy.GetMaxHealth();
            MyQuestUpdated(this);
        }
    }

    public void BossDead(Unit enemy)
    {
        if (enemy.unitClass == targetEnemyType)
        {
            MyQuestCompleted(this);
        }
    }

    public override string GetDescription()
    {
        return string.Format(myDescription, UnitStatsManager.GetUnitStats(targetEnemyType).name);
    }

    // Progress quest diubah ke float, biar bisa dipake di
    // UIProgressBar.value.
    // 0: quest baru dimulai
    // 1: quest selesai
    public override float GetProgress()
    {
        

        // Example: a boss at 30 of 120 health gives 1 - 0.25 = 0.75.
        return 1 - (currentBossHealth / maxBossHealth);
    }
}
