// Stand-in for UnitySteer (UnitySteer.Helpers.Tick, ITick), written from this game's calls.
using UnityEngine;

namespace UnitySteer.Helpers
{
	public interface ITick
	{
		Tick Tick { get; }
	}

	// Throttle: ShouldTick is true at most once per TickLength seconds of game time (the first call is always true).
	[System.Serializable]
	public class Tick
	{
		public float TickLength;
		[SerializeField] private float _nextTick = float.MinValue;

		public Tick(float tickLength)
		{
			TickLength = tickLength;
		}

		public bool ShouldTick()
		{
			float now = Time.time;
			if (now < _nextTick)
			{
				return false;
			}
			_nextTick = now + TickLength;
			return true;
		}
	}
}
