/// <summary>
/// Base type for quests. Subclasses supply activation, deactivation, a description and progress,
/// and call the protected helpers to raise the completed and updated events. ForceComplete ends a
/// quest from outside.
/// </summary>
public delegate void QuestEventHandler(Quest q);

public abstract class Quest
{
    protected string description;
    protected float progress;

    public abstract void Activate();
    public abstract void Deactivate();

    public abstract string GetDescription();
    public abstract float GetProgress();

    public event QuestEventHandler OnQuestCompleted;
    public event QuestEventHandler OnQuestUpdated;

    protected virtual void MyQuestCompleted(Quest quest)
    {
        if (OnQuestCompleted != null)
        {
            OnQuestCompleted(quest);
        }
    }

    protected virtual void MyQuestUpdated(Quest quest)
    {
        if (OnQuestUpdated != null)
        {
            OnQuestUpdated(quest);
        }
    }

    public void ForceComplete() {
        // The event is raised directly here, so an override of MyQuestCompleted is skipped.
        if (OnQuestCompleted != null) {
            OnQuestCompleted(this);
        }
        this.Deactivate();
    }

    public virtual void ForceProgress(float forcedProgress)
    {
        progress = forcedProgress;
    }
}
