using UnityEngine;

/// <summary>
/// Counts every destroyed prop, of any kind.
/// </summary>
public class DestroyProp : Quest
{
    protected int currentPropCount, targetPropCount;

    /// <summary>
    /// Sesuaikan teks progres sesuai jumlah target, ex:
    /// singular: Reach 1 level
    /// plural: Reach 5 levels
    /// </summary>
    string descriptionSingular = "Destroy {0} prop";
    string descriptionPlural = "Destroy {0} props";

    Mob myActiveMob;

    public DestroyProp(int targetPropCount)
    {
        this.targetPropCount = targetPropCount;
    }

    public override void Activate()
    {
        // Listen ke event OnPropDestroyed
        myActiveMob = GameManager.Instance.GetMob();
        myActiveMob.OnPropDestroyed += UpdateProgress;
        // The count starts at 0 on activation.
        currentPropCount = 0;
    }

    public override void Deactivate() // Stop listening ke event OnPropDestroyed
    {
        myActiveMob.OnPropDestroyed -= UpdateProgress;
    }

    public void UpdateProgress(Prop prop)
    {
        // Every prop event counts, with no filter.
        currentPropCount++;
        if (currentPropCount >= targetPropCount)
        {
            MyQuestCompleted(this);
            // Unsubscribes after completing, so further props no longer update it.
            Deactivate();
        }
        else
        {
            MyQuestUpdated(this);
        }
    }

    public override string GetDescription()
    {
        // The plural text is used only for a target above 1.
        if (targetPropCount > 1)
        {
            return string.Format(descriptionPlural, targetPropCount);
        }
        else
        {
            return string.Format(descriptionSingular, targetPropCount);
        }
    }

    // Progress quest diubah ke float, biar bisa dipake di
    // UIProgressBar.value.
    // 0: quest baru dimulai
    // 1: quest selesai
    public override float GetProgress()
    {
        // For example, 3 of 10 props gives 0.3.
        return (float)currentPropCount / (float)targetPropCount;
    }
}
