// Stand-in for the GameAnalytics Unity SDK (GA.API.Design), written from this game's calls: design events go to the log.
using UnityEngine;

public static class GA
{
	public static readonly GA_API API = new GA_API();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		Debug.Log("[GameAnalytics] design event: " + eventName);
	}
}
