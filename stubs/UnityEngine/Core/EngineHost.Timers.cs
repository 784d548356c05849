// Stand-in for the Unity engine: coroutine scheduling and Invoke timers of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		sealed class Timer
		{
			public MonoBehaviour m_Owner;
			public string m_Name;
			public Object m_Target;
			public double m_Due;
			public float m_Rate;
			public bool m_Cancelled;
		}

		static readonly List<Timer> s_Timers = new List<Timer>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static bool s_AtEndOfFrame;

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			s_Timers.Add(new Timer { m_Owner = mb, m_Name = name, m_Due = Time.s_Time + time, m_Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (Timer t in s_Timers)
			{
				if (t.m_Owner == (object)mb && (name == null || t.m_Name == name))
				{
					t.m_Cancelled = true;
				}
			}
			s_Timers.RemoveAll(t => t.m_Cancelled);
		}

		static void RunTimers()
		{
			foreach (Timer t in s_Timers.ToArray())
			{
				if (t.m_Cancelled || Time.s_Time < t.m_Due - 1e-4)
				{
					continue;
				}
				if (t.m_Rate < 0f)
				{
					t.m_Cancelled = true;
				}
				else
				{
					t.m_Due += Math.Max(t.m_Rate, FrameTime);
				}
				if (t.m_Target != null)
				{
					QueueDestroy(t.m_Target, 0f);
				}
				else if (t.m_Owner != null)
				{
					Call(t.m_Owner, t.m_Name, null, true);
				}
			}
			s_Timers.RemoveAll(t => t.m_Cancelled || (t.m_Target == null && t.m_Owner == null));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (!mb.gameObject.activeInHierarchy || mb.m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = mb, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Coroutines)
			{
				if (c.m_Owner == (object)mb && which(c))
				{
					c.m_Done = true;
				}
			}
		}

		static void Resume(Coroutine c)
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
			if (!more || c.m_Done)
			{
				Finish(c);
				return;
			}
			object wait = c.m_Routine.Current;
			c.m_Frame = Time.frameCount;
			c.m_AtEnd = s_AtEndOfFrame;
			if (wait is IEnumerator nested && !(wait is CustomYieldInstruction))
			{
				wait = StartCoroutine(c.m_Owner, nested, null);
			}
			else if (wait is WaitForSeconds w)
			{
				c.m_Until = Time.s_Time + w.m_Seconds;
			}
			c.m_Wait = wait;
		}

		// A coroutine that waited for this one goes on at once.
		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			foreach (Coroutine waiting in s_Coroutines.ToArray())
			{
				if (waiting.m_Wait == c && !waiting.m_Done)
				{
					Resume(waiting);
				}
			}
		}

		static bool Ready(Coroutine c)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame)
			{
				return s_AtEndOfFrame && (c.m_Frame < Time.frameCount || !c.m_AtEnd);
			}
			if (s_AtEndOfFrame || c.m_Frame >= Time.frameCount)
			{
				return false;
			}
			switch (w)
			{
				case WaitForSeconds s:
					return Time.s_Time >= c.m_Until - 1e-4;
				case CustomYieldInstruction y:
					try
					{
						return !y.keepWaiting;
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						c.m_Done = true;
						return false;
					}
				case AsyncOperation op:
					return op.isDone;
				case Coroutine k:
					return k.m_Done;
				default:
					return true;
			}
		}

		static void RunCoroutines(bool atEnd)
		{
			s_AtEndOfFrame = atEnd;
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.m_Done && Ready(c))
				{
					Resume(c);
				}
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			s_AtEndOfFrame = false;
		}
	}
}
