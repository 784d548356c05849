// Stand-in for the Unity engine: the player loop (object registry, lifecycle messages, frames, timers, scenes); called by the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public const float FrameTime = 0.05f;
		public static bool QuitRequested;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static bool s_InFrame;

		public static List<GameObject> Roots { get { return s_Objects.FindAll(g => g.transform.m_Parent == null); } }

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				s_Behaviours.Add(mb);
			}
		}

		// Components of active objects, in the order their objects were made.
		internal static IEnumerable<Component> LiveComponents(Type type)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.activeInHierarchy)
				{
					foreach (Component c in go.m_Components.ToArray())
					{
						if (type.IsInstanceOfType(c))
						{
							yield return c;
						}
					}
				}
			}
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			if (!s_Methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int n = m.GetParameters().Length;
						if (m.Name == name && !m.IsGenericMethodDefinition && n <= 1 && (found == null || (n == 1) == withArg))
						{
							found = m;
						}
					}
				}
				s_Methods[key] = found;
			}
			return found;
		}

		// Calls a message method (private ones too); an exception is logged, as Unity does, and the frame goes on.
		internal static object Call(MonoBehaviour mb, string name, object arg = null, bool requireReceiver = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg != null);
			if (m == null)
			{
				if (requireReceiver)
				{
					Debug.LogError("Trying to call method " + mb.GetType().Name + "." + name + ": it does not exist.");
				}
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options, int direction)
		{
			List<GameObject> targets = new List<GameObject>();
			if (direction > 0)
			{
				foreach (Transform t in go.GetComponentsInChildren<Transform>())
				{
					targets.Add(t.gameObject);
				}
			}
			else
			{
				for (Transform t = go.transform; t != null; t = direction < 0 ? t.parent : null)
				{
					targets.Add(t.gameObject);
				}
			}
			bool received = false;
			foreach (GameObject target in targets)
			{
				foreach (Component c in target.m_Components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.m_Destroyed && FindMethod(mb.GetType(), name, value != null) != null)
					{
						received = true;
						Call(mb, name, value);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		// ---- lifecycle ----

		// Runs Awake, then OnEnable, for a component just added (or placed), if its object is active.
		internal static void Wake(Component c)
		{
			c.m_Deferred = false;
			if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
			{
				WakeOne(mb);
			}
		}

		static void WakeOne(MonoBehaviour mb)
		{
			if (mb.m_Deferred || mb.m_Destroyed)
			{
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_IsEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_IsEnabled = true;
				if (!mb.m_Started)
				{
					s_StartQueue.Add(mb);
				}
				Call(mb, "OnEnable");
			}
		}

		// The object became active in the hierarchy: Awake/OnEnable on its subtree's active behaviours.
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					WakeOne(mb);
				}
			}
			foreach (Transform t in go.transform.m_Children.ToArray())
			{
				if (t.gameObject.m_ActiveSelf)
				{
					Activate(t.gameObject);
				}
			}
		}

		// The object became inactive: OnDisable on its subtree's enabled behaviours, their coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, k => true);
					if (mb.m_IsEnabled)
					{
						mb.m_IsEnabled = false;
						Call(mb, "OnDisable");
					}
				}
			}
			foreach (Transform t in go.transform.m_Children.ToArray())
			{
				Deactivate(t.gameObject);
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was && !now)
			{
				Deactivate(go);
			}
			else if (now && !was)
			{
				Activate(go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				if (mb.m_Enabled)
				{
					WakeOne(mb);
				}
				else if (mb.m_IsEnabled)
				{
					mb.m_IsEnabled = false;
					Call(mb, "OnDisable");
				}
			}
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj == null)
			{
				return;
			}
			if (t > 0f)
			{
				s_Timers.Add(new Timer { m_Target = obj, m_Due = Time.s_Time + t, m_Rate = -1f });
			}
			else if (!s_DestroyQueue.Contains(obj))
			{
				s_DestroyQueue.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is GameObject go)
			{
				if (go.m_Dying)
				{
					return;
				}
				DestroyTree(go);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				s_Objects.RemoveAll(g => g.m_Destroyed);
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the Transform component of " + obj.name + " is not permitted; destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.m_GameObject.m_Components.Remove(c);
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			go.m_Dying = true;
			foreach (Component c in go.m_Components.ToArray())
			{
				DestroyComponent(c);
			}
			foreach (Transform t in go.transform.m_Children.ToArray())
			{
				DestroyTree(t.gameObject);
			}
			go.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.m_IsEnabled)
				{
					mb.m_IsEnabled = false;
					Call(mb, "OnDisable");
				}
				StopCoroutines(mb, k => true);
				CancelInvoke(mb, null);
				if (mb.m_Awoken)
				{
					Call(mb, "OnDestroy");
				}
			}
			c.m_Destroyed = true;
		}

		// ---- frames ----

		public static void Step()
		{
			s_InFrame = true;
			Time.Advance();
			MonoBehaviour[] starting = s_StartQueue.ToArray();
			s_StartQueue.Clear();
			foreach (MonoBehaviour mb in starting)
			{
				if (mb.m_IsEnabled && !mb.m_Started && !mb.m_Destroyed)
				{
					mb.m_Started = true;
					if (Call(mb, "Start") is IEnumerator routine)
					{
						StartCoroutine(mb, routine, null);
					}
				}
			}
			RunMessage(0);
			RunMessage(1);
			RunTimers();
			RunCoroutines(false);
			RunMessage(2);
			RunCoroutines(true);
			while (s_DestroyQueue.Count > 0)
			{
				Object[] dying = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in dying)
				{
					DestroyNow(o);
				}
			}
			s_InFrame = false;
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				DoLoad(name);
			}
		}

		static readonly string[] s_FrameMessages = { "FixedUpdate", "Update", "LateUpdate" };

		static void RunMessage(int which)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_FrameMethods == null)
				{
					mb.m_FrameMethods = Array.ConvertAll(s_FrameMessages, m => FindMethod(mb.GetType(), m, false));
				}
				if (mb.m_FrameMethods[which] != null && mb.m_IsEnabled && mb.m_Started && !mb.m_Destroyed)
				{
					Call(mb, s_FrameMessages[which]);
				}
			}
		}

		public static void RunFor(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Step();
			}
		}

		// As on a phone: losing focus goes with the pause, getting it back with the resume.
		public static void ApplicationPause(bool paused)
		{
			if (paused)
			{
				Broadcast("OnApplicationFocus", false);
			}
			Broadcast("OnApplicationPause", paused);
			if (!paused)
			{
				Broadcast("OnApplicationFocus", true);
			}
		}
		public static void ApplicationQuit() { Broadcast("OnApplicationQuit", null); }

		static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_IsEnabled && !mb.m_Destroyed)
				{
					Call(mb, name, arg);
				}
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				go.m_Components.ForEach(c => c.m_Destroyed = true);
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_StartQueue.Clear();
			s_DestroyQueue.Clear();
			s_Coroutines.Clear();
			s_Timers.Clear();
			s_Scenes.Clear();
			s_ActiveScene = -1;
			s_PendingScene = null;
			s_InFrame = false;
			QuitRequested = false;
			Time.Reset();
			PlayerPrefs.Reload();
			Resources.Reset();
		}
	}
}
