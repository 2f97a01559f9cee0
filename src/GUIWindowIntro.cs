using UnityEngine;

/// <summary>
/// The world intro (prefabs.windows.windowIntro), opened by the Intro state with time frozen.
/// Closing it pops Intro, which unfreezes the leader, time and the interface.
/// </summary>
public class GUIWindowIntro : GUIWindow
{
	protected override void Init()
	{
		LinkButtons(BindButton("ButtonStart", Resume));
	}
}
