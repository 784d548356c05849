// Stand-in for NGUI's EventDelegate: a callback on a behaviour that can be fired later.
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	Callback m_Callback;

	public EventDelegate(Callback call)
	{
		m_Callback = call;
		target = call.Target as MonoBehaviour;
	}

	public void Execute()
	{
		if (m_Callback != null)
		{
			m_Callback();
		}
	}
}
