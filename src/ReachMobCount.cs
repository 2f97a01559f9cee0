using UnityEngine;

/// <summary>
/// Completes when the crowd size reaches the target.
/// </summary>
public class ReachMobCount : Quest
{
	protected int currentMobCount, targetMobCount;

    string myDescription = "Get {0} people in your mob";

    Mob myActiveMob;

    public ReachMobCount(int targetMobCount)
    {
        this.targetMobCount = targetMobCount;
    }

    public override void Activate()
    {
        myActiveMob = GameManager.Instance.GetMob();
        myActiveMob.OnMobCountChanged += UpdateProgress;
        // Progress starts from the current crowd size, not 0.
        currentMobCount = myActiveMob.GetMobCount();
    }

    public override void Deactivate()
    {
        myActiveMob.OnMobCountChanged -= UpdateProgress;
    }

    public void UpdateProgress(int newCount)
    {
        // The event carries the new total, which replaces the stored count.
        currentMobCount = newCount;
        if (currentMobCount >= targetMobCount)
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
        return string.Format(myDescription, targetMobCount);
    }

    // Progress quest diubah ke float, biar bisa dipake di
	// UIProgressBar.value.
	// 0: quest baru dimulai
	// 1: quest selesai
	public override float GetProgress()
	{
        // For example, 15 of 20 people gives 0.75.
        return (float)currentMobCount / (float)targetMobCount;
	}
}
