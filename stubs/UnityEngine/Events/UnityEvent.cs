// Stand-in for the Unity engine: UnityEvent and UnityAction (UnityEngine.Events); listeners are called in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		// Runtime listeners are not serialized: a copy made by Instantiate starts without them, as in Unity.
		[NonSerialized] List<Delegate> m_Calls;

		protected void Add(Delegate call) { (m_Calls ??= new List<Delegate>()).Add(call); }
		protected void Remove(Delegate call) { m_Calls?.Remove(call); }
		protected Delegate[] Calls() { return m_Calls == null ? new Delegate[0] : m_Calls.ToArray(); }
		public void RemoveAllListeners() { m_Calls?.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }

		public void Invoke()
		{
			foreach (Delegate call in Calls())
			{
				((UnityAction)call)();
			}
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Calls())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}
