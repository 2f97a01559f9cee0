/*
 * Quest that completes when the active mob's GetHeroCount reaches a target. It recounts whenever a
 * unit is set or dies, so deaths can lower progress, and it completes and unsubscribes once the
 * count reaches the target.
 */
using UnityEngine;

public class ReachHeroCount : Quest
{
    protected int currentHeroCount, targetHeroCount;

    /// <summary>
    /// Sesuaikan teks progres sesuai jumlah target, ex:
    /// singular: Reach 1 level
    /// plural: Reach 5 levels
    /// </summary>
    string descriptionSingular = "Get {0} hero in your mob";
    string descriptionPlural = "Get {0} heroes in your mob";

    Mob myActiveMob;

    public ReachHeroCount(int targetHeroCount)
    {
        this.targetHeroCount = targetHeroCount;
    }

    public override void Activate()
    {
        myActiveMob = GameManager.Instance.GetMob();
        myActiveMob.OnNewUnitSet += UpdateProgress;
        myActiveMob.OnUnitDied += UpdateProgress;
        // Seeded from the mob, but completion is only checked on the next unit event, even if the
        // target is already met here.
        currentHeroCount = myActiveMob.GetHeroCount();
    }

    public override void Deactivate()
    {
        myActiveMob.OnNewUnitSet -= UpdateProgress;
        myActiveMob.OnUnitDied -= UpdateProgress;
    }

    public void UpdateProgress(Unit unit)
    {
        // Only unit classes with an enum value above 9 trigger a recount; other units are ignored
        // and send no update.
        if ((int)unit.unitClass > 9)
        {
            currentHeroCount = myActiveMob.GetHeroCount();
            if (currentHeroCount >= targetHeroCount)
            {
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
        if (targetHeroCount > 1)
        {
            return string.Format(descriptionPlural, targetHeroCount);
        }
        else
        {
            return string.Format(descriptionSingular, targetHeroCount);
        }
    }

    // Progress quest diubah ke float, biar bisa dipake di
    // UIProgressBar.value.
    // 0: quest baru dimulai
    // 1: quest selesai
    public override float GetProgress()
    {
        // Example: 2 of 3 gives about 0.67; this can fall again after a death.
        return (float)currentHeroCount / (float)targetHeroCount;
    }
}
