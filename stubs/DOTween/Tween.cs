// Stand-in for DOTween (Demigiant): a tween moves a value linearly over the engine's frames, with delay, loops, From, callbacks and kill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum PathType { Linear }

	public enum PathMode { Full3D }

	public abstract class Tween
	{
		public object id;
		internal float m_Duration, m_Delay, m_DelayLeft, m_Position;
		internal int m_Loops = 1;
		internal bool m_Playing = true, m_Backwards, m_Started, m_Complete, m_Killed, m_AutoKill = true;
		internal Action<bool> m_Capture;
		internal Action<float> m_Apply;
		internal TweenCallback m_OnComplete, m_OnRewind;

		internal float FullDuration
		{
			get { return m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops; }
		}

		internal void Begin(bool from)
		{
			m_Started = true;
			if (m_Capture != null)
			{
				m_Capture(from);
			}
		}

		internal void Goto(float position)
		{
			m_Position = Math.Clamp(position, 0f, FullDuration);
			if (m_Apply != null)
			{
				m_Apply(m_Position <= 0f ? 0f : m_Position >= FullDuration ? 1f : (m_Position % m_Duration) / m_Duration);
			}
		}

		internal void Advance(float dt)
		{
			if (m_Killed || !m_Playing)
			{
				return;
			}
			if (!m_Backwards && m_DelayLeft > 0f)
			{
				m_DelayLeft -= dt;
				if (m_DelayLeft > 0f)
				{
					return;
				}
				dt = -m_DelayLeft;
			}
			if (!m_Started)
			{
				Begin(false);
			}
			Goto(m_Position + (m_Backwards ? -dt : dt));
			if (!m_Backwards && m_Position >= FullDuration)
			{
				m_Playing = false;
				m_Complete = true;
				m_Apply?.Invoke(1f);
				if (m_AutoKill)
				{
					m_Killed = true;
				}
				m_OnComplete?.Invoke();
			}
			else if (m_Backwards && m_Position <= 0f)
			{
				m_Playing = false;
				m_OnRewind?.Invoke();
			}
		}

		internal void Rewind(bool callback)
		{
			bool moved = m_Position > 0f;
			m_Playing = false;
			m_Complete = false;
			m_DelayLeft = m_Delay;
			Goto(0f);
			if (callback && moved)
			{
				m_OnRewind?.Invoke();
			}
		}
	}

	public class Tweener : Tween
	{
		internal static Tweener Make<T>(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
		{
			Tweener t = new Tweener();
			t.m_Duration = duration;
			t.m_Capture = from =>
			{
				T a = get(), b = end;
				if (from)
				{
					T s = a;
					a = b;
					b = s;
				}
				t.m_Apply = f => set(lerp(a, b, f));
			};
			DOTweenComponent.Add(t);
			return t;
		}
	}

	// Runs every live tween once a frame, from a hidden object kept across scenes.
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent s_Instance;
		static readonly List<Tween> s_Tweens = new List<Tween>();

		internal static void Add(Tween t)
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<DOTweenComponent>();
				s_Tweens.Clear();
			}
			s_Tweens.Add(t);
		}

		void Update()
		{
			foreach (Tween t in s_Tweens.ToArray())
			{
				t.Advance(Time.deltaTime);
			}
			s_Tweens.RemoveAll(t => t.m_Killed);
		}
	}
}
