/*
 * Quest that completes when the active mob contains enough units of one type. Any unit being set
 * or dying triggers a fresh count of that type from the mob, so the count can also drop, and the
 * quest completes and unsubscribes once the target is reached.
 */
using UnityEngine;

public class ReachUnitTypeCount : Quest
{
    protected int currentUnitTypeCount, targetUnitTypeCount;
    protected UnitTypes targetUnitType;

    /// <summary>
    /// Sesuaikan teks progres sesuai jumlah target, ex:
    /// singular: Reach 1 level
    /// plural: Reach 5 levels
    /// </summary>
    string descriptionSingular = "Get {0} {1} in your mob";
    string descriptionPlural = "Get {0} {1} in your mob";

    Mob myActiveMob;

    public ReachUnitTypeCount(int targetUnitTypeCount, UnitTypes targetUnitType)
    {
        this.targetUnitTypeCount = targetUnitTypeCount;
        this.targetUnitType = targetUnitType;
    }

    public override void Activate()
    {
        myActiveMob = GameManager.Instance.GetMob();
        myActiveMob.OnNewUnitSet += UpdateProgress;
        myActiveMob.OnUnitDied += UpdateProgress;
        // Seeded from the mob; a target already met here is only reported on the next unit event.
        currentUnitTypeCount = myActiveMob.GetUnitTypeCount(targetUnitType);
    }

    public override void Deactivate()
    {
        myActiveMob.OnNewUnitSet -= UpdateProgress;
        myActiveMob.OnUnitDied -= UpdateProgress;
    }

    public void UpdateProgress(Unit unit)
    {
        // The passed unit isn't checked; every event recounts, so unrelated units still send an
        // update.
        currentUnitTypeCount = myActiveMob.GetUnitTypeCount(targetUnitType);
        if (currentUnitTypeCount >= targetUnitTypeCount)
        {
            MyQuestCompleted(this);
            Deactivate();
        }
        else
        {
            MyQuestUpdated(this);
        }
    }

    public override string GetDescription()
    {
        if (targetUnitTypeCount > 1)
        {
            // Both templates match; the plural only appends s to the unit name.
            return string.Format(descriptionPlural, targetUnitTypeCount, UnitStatsManager.GetUnitStats(targetUnitType).name + "s");
        }
        else
        {
            return string.Format(descriptionSingular, targetUnitTypeCount, UnitStatsManager.GetUnitStats(targetUnitType).name);
        }
    }

    // Progress quest diubah ke float, biar bisa dipake di
    // UIProgressBar.value.
    // 0: quest baru dimulai
    // 1: quest selesai
    public override float GetProgress()
    {
        // Example: 1 of 4 gives 0.25.
        return (float)currentUnitTypeCount / (float)targetUnitTypeCount;
    }
}
