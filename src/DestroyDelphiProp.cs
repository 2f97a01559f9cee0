/*
 * Quest counting destroyed props reported by the active mob, where only props whose GameObject has
 * a QuestItem component count; it completes and unsubscribes once the count reaches the target.
 */
using UnityEngine;

public class DestroyDelphiProp : Quest
{
    protected int currentPropCount, targetPropCount;

    Mob myActiveMob;

    string descriptionSingular = "Destroy the oracle's tent";

    public DestroyDelphiProp(int targetPropCount)
    {
        this.targetPropCount = targetPropCount;
    }

    public override void Activate()
    {
        myActiveMob = GameManager.Instance.GetMob();
        myActiveMob.OnPropDestroyed += UpdateProgress;
        currentPropCount = 0;
    }

    public override void Deactivate()
    {
        myActiveMob.OnPropDestroyed -= UpdateProgress;
    }

    public void UpdateProgress(Prop prop)
    {
        // Props without a QuestItem are ignored and send no update.
        if (prop.gameObject.GetComponent<QuestItem>() != null)
        {
            currentPropCount++;
            if (currentPropCount >= targetPropCount)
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
        // The text is fixed and does not show the target count.
        return descriptionSingular;
    }

    // Progress quest diubah ke float, biar bisa dipake di
    // UIProgressBar.value.
    // 0: quest baru dimulai
    // 1: quest selesai
    public override float GetProgress()
    {
        // Example: 1 of 2 quest props gives 0.5.
        return (float)currentPropCount / (float)targetPropCount;
    }
}
