/*
 * Kill-count quest: it listens to the active mob's enemy-defeated event, counts only enemies of
 * the target unit type, and reports progress as kills over target. Activate resets the count and
 * stores the mob that Deactivate later unsubscribes from.
 */
using UnityEngine;

public class DefeatEnemy : Quest
{
    protected int currentEnemyTypeCount, targetEnemyTypeCount;
    protected UnitTypes targetEnemyType;

    Mob myActiveMob;

    string descriptionSingular = "Defeat {0} {1}";
    string descriptionPlural = "Defeat {0} {1}";

    public DefeatEnemy(int targetEnemyTypeCount, UnitTypes targetEnemyType)
    {
        this.targetEnemyTypeCount = targetEnemyTypeCount;
        this.targetEnemyType = targetEnemyType;
    }


    public override void Activate()
    {
        // Listen ke event OnEnemyDefeated
        myActiveMob = GameManager.Instance.GetMob();
        myActiveMob.OnEnemyDefeated += UpdateProgress;
        currentEnemyTypeCount = 0;
    }

    public override void Deactivate() // Stop listening ke event OnEnemyDefeated
    {
        myActiveMob.OnEnemyDefeated -= UpdateProgress;
    }

    public void UpdateProgress(Unit enemy)
    {
        if (enemy.unitClass == targetEnemyType)
        {
            currentEnemyTypeCount++;
            if (currentEnemyTypeCount >= targetEnemyTypeCount)
            {
                // Completion is reported before unsubscribing, and no later kills are counted.
                MyQuestCompleted(this);
                Deactivate();
            }
            else
            {
                MyQuestUpdated(this);
            }
        }
    }

    public override string GetDescription()
    {
        if (targetEnemyTypeCount > 1)
        {
            // Both templates are the same; the plural differs only by the appended s, so a count
            // of 3 and a unit name X give "Defeat 3 Xs".
            return string.Format(descriptionPlural, targetEnemyTypeCount, UnitStatsManager.GetUnitStats(targetEnemyType).name + "s");
        }
        else
        {
            return string.Format(descriptionSingular, targetEnemyTypeCount, UnitStatsManager.GetUnitStats(targetEnemyType).name);
        }
    }

    // Progress quest diubah ke float, biar bisa dipake di
    // UIProgressBar.value.
    // 0: quest baru dimulai
    // 1: quest selesai
    public override float GetProgress()
    {
        // Example: 2 of 5 kills gives 0.4; a target of 0 gives NaN before the first kill.
        return (float)currentEnemyTypeCount / (float)targetEnemyTypeCount;
    }
}
