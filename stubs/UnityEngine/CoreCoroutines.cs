// Stand-in for the Unity engine (coroutines: YieldInstruction, WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation), written from this game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;

		public bool isDone => m_Done;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal bool m_Done;
		// What it waits for: 0 next frame, 1 scaled time, 2 end of frame, 3 another coroutine, 4 an AsyncOperation.
		internal int m_Kind, m_Frame;
		internal double m_Until;
		internal Coroutine m_Child, m_Waiter;
		internal AsyncOperation m_Op;
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
			{
				return null;
			}
			if (owner.m_GameObject is not null && (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
			(owner.m_Coroutines ??= new List<Coroutine>()).Add(c);
			s_Running.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.m_Done)
			{
				return;
			}
			if (!more)
			{
				c.m_Done = true;
				c.m_Owner.m_Coroutines?.Remove(c);
				Coroutine w = c.m_Waiter;
				if (w != null && !w.m_Done && w.m_Child == c)
				{
					Step(w);
				}
				return;
			}
			object y = c.m_Routine.Current;
			c.m_Frame = Time.frameCount;
			c.m_Kind = 0;
			switch (y)
			{
				case WaitForSeconds w:
					c.m_Kind = 1;
					c.m_Until = Time.s_Time + w.m_Seconds - 1e-6;
					break;
				case WaitForEndOfFrame _:
					c.m_Kind = 2;
					break;
				case Coroutine child:
					Wait(c, child);
					break;
				case IEnumerator e:
					Coroutine nested = Start(c.m_Owner, e, null);
					if (nested != null)
					{
						Wait(c, nested);
					}
					break;
				case AsyncOperation op:
					c.m_Kind = 4;
					c.m_Op = op;
					break;
			}
		}

		static void Wait(Coroutine c, Coroutine child)
		{
			c.m_Kind = 3;
			c.m_Child = child;
			child.m_Waiter = c;
		}

		// Resumes the coroutines whose wait is over; endOfFrame selects the WaitForEndOfFrame ones.
		internal static void Resume(bool endOfFrame)
		{
			int n = s_Running.Count, frame = Time.frameCount;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = s_Running[i];
				if (c.m_Done || (c.m_Kind == 2) != endOfFrame)
				{
					continue;
				}
				bool ready = c.m_Kind switch
				{
					0 => frame > c.m_Frame,
					1 => frame > c.m_Frame && Time.s_Time >= c.m_Until,
					3 => c.m_Child.m_Done,
					4 => frame > c.m_Frame && c.m_Op.isDone,
					_ => true
				};
				if (ready)
				{
					Step(c);
				}
			}
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			if (owner.m_Coroutines == null)
			{
				return;
			}
			foreach (Coroutine c in owner.m_Coroutines.ToArray())
			{
				if (match == null || match(c))
				{
					c.m_Done = true;
					owner.m_Coroutines.Remove(c);
				}
			}
		}

		internal static void Compact() => s_Running.RemoveAll(c => c.m_Done);
	}
}
