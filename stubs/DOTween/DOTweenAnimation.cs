// Stand-in for DOTween Pro's DOTweenAnimation component: builds its tween (typing into a Text target, else a timed tween) and plays it when asked.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public string id = "";
		public float duration = 1f;
		public float delay;
		public string endValueString = "";
		public UnityEvent onComplete = new UnityEvent();
		Tween m_Tween;
		Component m_Target;

		// The Text on the same object unless set, as DOTween Pro's editor picks it for a text or fade animation.
		public Component target
		{
			get
			{
				if (m_Target == null)
				{
					m_Target = GetComponent<Text>();
				}
				return m_Target;
			}
			set { m_Target = value; }
		}

		public Tween tween
		{
			get
			{
				if (m_Tween == null)
				{
					CreateTween();
				}
				return m_Tween;
			}
		}

		// A tween made by the component waits to be played and is kept after it completes, so it can be replayed.
		public void CreateTween()
		{
			if (m_Tween != null)
			{
				m_Tween.m_Killed = true;
			}
			Text text = target as Text;
			if (text != null)
			{
				string end = endValueString ?? "";
				m_Tween = Tweener.Make(() => end, s => text.text = s, end, duration, (a, b, f) => b.Substring(0, (int)Math.Round(b.Length * f)));
			}
			else
			{
				m_Tween = Tweener.Make(() => 0f, f => { }, 1f, duration, (a, b, f) => f);
			}
			m_Tween.id = id;
			m_Tween.m_Delay = m_Tween.m_DelayLeft = delay;
			m_Tween.m_Playing = false;
			m_Tween.m_AutoKill = false;
			m_Tween.m_OnComplete = onComplete.Invoke;
		}

		void OnDestroy()
		{
			if (m_Tween != null)
			{
				m_Tween.m_Killed = true;
			}
		}

		public List<Tween> GetTweens()
		{
			List<Tween> list = new List<Tween>();
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>())
			{
				if (!a.tween.m_Killed)
				{
					list.Add(a.tween);
				}
			}
			return list;
		}

		public void DOPlay()
		{
			tween.Play();
		}

		public void DOPlayForward()
		{
			tween.m_Backwards = false;
			tween.Play();
		}

		public void DOPlayBackwards()
		{
			tween.m_Backwards = true;
			tween.m_Complete = false;
			tween.Play();
		}

		public void DOPause()
		{
			tween.m_Playing = false;
		}

		public void DORewind()
		{
			tween.m_Backwards = false;
			tween.Rewind(true);
		}

		public void DORestart(bool fromHere = false)
		{
			tween.m_Backwards = false;
			tween.Rewind(false);
			tween.Play();
		}

		public void DOKill()
		{
			tween.m_Killed = true;
		}

		public void DOPlayById(string id)
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>())
			{
				if (a.id == id)
				{
					a.DOPlay();
				}
			}
		}

		public void DORestartById(string id)
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>())
			{
				if (a.id == id)
				{
					a.DORestart();
				}
			}
		}
	}
}
