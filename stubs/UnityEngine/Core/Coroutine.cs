// Stand-in for the Unity engine: Coroutine and the yield instructions (waits run on game time).
using System;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal System.Collections.IEnumerator m_Routine;
		internal string m_MethodName;
		internal object m_Wait;
		internal double m_Until;
		internal int m_Frame;
		internal bool m_AtEnd, m_Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	// Nothing waits for the wall clock: real time is game time here.
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly double m_Until;
		public WaitForSecondsRealtime(float time) { m_Until = Time.s_Unscaled + time; }
		public override bool keepWaiting { get { return Time.s_Unscaled < m_Until - 1e-4; } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		internal void SetDone() { isDone = true; }
	}
}
