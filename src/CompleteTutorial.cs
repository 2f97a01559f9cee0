using UnityEngine;


/// <summary>
/// Placeholder quest: it subscribes to nothing and changes no progress itself.
/// </summary>
public class CompleteTutorial : Quest
{
    string descriptionSingular = "Complete the tutorial";

    public override void Activate()
    {
    }

    public override void Deactivate()
    {
    }

    public void UpdateProgress()
    {
    }

    public override string GetDescription()
    {
        // The string has no placeholders, so it is returned unchanged.
        return string.Format(descriptionSingular);
    }

    // Progress quest diubah ke float, biar bisa dipake di
    // UIProgressBar.value.
    // 0: quest baru dimulai
    // 1: quest selesai
    public override float GetProgress()
    {
        // Returns the base progress field, which nothing in this class sets.
        return progress;
    }
}
