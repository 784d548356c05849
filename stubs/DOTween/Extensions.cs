// Stand-in for DOTween (Demigiant): the shortcuts (Transform, RectTransform, CanvasGroup, Graphic) and the settings and controls chained on tweens.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float f)
		{
			return a + (b - a) * f;
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return Tweener.Make(() => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Make(() => target.position.x, x => target.position = new Vector3(snapping ? (float)Math.Round(x) : x, target.position.y, target.position.z), endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Tweener.Make(() => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Tweener.Make(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		// Shakes the scale by punch, fading out over the duration, and ends where it started.
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Tweener.Make(() => target.localScale, v => target.localScale = v, target.localScale, duration, (a, b, f) => a + punch * ((float)Math.Sin(f * Math.PI * Math.Max(1, vibrato)) * (1f - f)));
		}

		// Moves along the waypoints at an even speed, from where the transform is.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
		{
			Vector3[] points = null;
			return Tweener.Make(() => 0f, f =>
			{
				if (points == null)
				{
					points = new Vector3[path.Length + 1];
					points[0] = target.position;
					path.CopyTo(points, 1);
				}
				float total = 0f;
				for (int i = 1; i < points.Length; i++)
				{
					total += Vector3.Distance(points[i - 1], points[i]);
				}
				float left = f * total;
				for (int i = 1; i < points.Length; i++)
				{
					float len = Vector3.Distance(points[i - 1], points[i]);
					if (left <= len || i == points.Length - 1)
					{
						target.position = len > 0f ? Lerp(points[i - 1], points[i], Math.Min(1f, left / len)) : points[i];
						return;
					}
					left -= len;
				}
			}, 1f, duration, (a, b, f) => a + (b - a) * f);
		}
	}

	public static class DOTweenModuleUI
	{
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return Tweener.Make(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Tweener.Make(() => target.alpha, a => target.alpha = a, endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return Tweener.Make(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, (a, b, f) => a + (b - a) * f);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.m_Loops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnComplete = action;
			return t;
		}

		public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnRewind = action;
			return t;
		}

		// Swaps the ends: the target jumps to the given value now and tweens back to where it was.
		public static T From<T>(this T t) where T : Tweener
		{
			t.Begin(true);
			t.Goto(0f);
			return t;
		}
	}

	public static class TweenExtensions
	{
		public static float Duration(this Tween t, bool includeLoops = true)
		{
			return includeLoops ? t.FullDuration : t.m_Duration;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (!t.m_Killed && !t.m_Complete)
			{
				t.m_Playing = true;
			}
			return t;
		}

		public static bool IsPlaying(this Tween t)
		{
			return t.m_Playing && !t.m_Killed;
		}
	}
}
