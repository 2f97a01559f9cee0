using UnityEngine;

/// <summary>
/// The music's beat: every beatInterval of game time it strikes the next note of the pattern
/// (Apollo's arrow shooters fire on Do; squads step on every note).
/// </summary>
public class RhythmManager : Singleton<RhythmManager>
{
	public event RhythmEventHandler OnNoteStruck;

	public float beatInterval = 0.75f;
	public Notes[] pattern = { Notes.Do, Notes.Re };

	private float beatTime;
	private int beat;

	void Update()
	{
		beatTime += Time.deltaTime;
		if (beatTime < beatInterval || pattern.Length == 0)
		{
			return;
		}
		beatTime -= beatInterval;
		Notes note = pattern[beat % pattern.Length];
		beat++;
		if (OnNoteStruck == null)
		{
			return;
		}
		// Listeners destroyed with their scene without unsubscribing are skipped.
		foreach (RhythmEventHandler handler in OnNoteStruck.GetInvocationList())
		{
			if (!Mob.IsDeadTarget(handler))
			{
				handler(note);
			}
		}
	}
}
