// Stand-in for the Unity engine: what a saved scene and the serializer give (placeholder wiring, Instantiate's deep copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object s_Keep = new object();

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		public static T Place<T>(GameObject go) where T : Component { return (T)Place(go, typeof(T)); }
		public static Component Place(GameObject go, Type type) { return Place(go, type, 2); }

		// Place with the scene's own references set first: only what setup leaves null gets a placeholder.
		public static T Place<T>(GameObject go, Action<T> setup) where T : Component { return (T)Place(go, typeof(T), 2, c => setup((T)c)); }

		// AddComponent with Awake held back until the serialized fields are wired.
		static Component Place(GameObject go, Type type, int depth, Action<Component> setup = null)
		{
			Component c = go.AddComponentDeferred(type);
			if (!(c is Transform))
			{
				if (setup != null)
				{
					setup(c);
				}
				WireFields(c, depth, go, new List<Type>());
				Wake(c);
			}
			return c;
		}

		public static void Wire(object target, int depth = 2) { WireFields(target, depth, (target as Component)?.gameObject, new List<Type>()); }

		// Every serialized reference field still null gets the blank a saved scene would hold.
		static void WireFields(object target, int depth, GameObject owner, List<Type> open)
		{
			if (depth <= 0)
			{
				return;
			}
			for (Type t = target.GetType(); !IsEngineBase(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					// A hidden field is still serialized: it gets its data (lists, [Serializable] classes), not placeholder objects.
					if (IsSerialized(f) && f.GetValue(target) == null && (!f.IsDefined(typeof(HideInInspector), true) || !typeof(Object).IsAssignableFrom(f.FieldType)))
					{
						// A button's target graphic is the Image on its own object, as Unity sets it when the button is added.
						object blank = target is UI.Selectable && f.FieldType == typeof(UI.Graphic) && owner != null && owner.GetComponent<UI.Graphic>() != null
							? owner.GetComponent<UI.Graphic>() : Blank(f.FieldType, f.Name, depth, owner, open);
						if (blank != null)
						{
							f.SetValue(target, blank);
						}
					}
				}
			}
		}

		static object Blank(Type t, string name, int depth, GameObject owner, List<Type> open)
		{
			if (t == typeof(GameObject))
			{
				return Child(name, owner);
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (t == typeof(UI.Graphic))
				{
					t = typeof(UI.Image);
				}
				if (t.IsAbstract)
				{
					return null;
				}
				if (typeof(Component).IsAssignableFrom(t))
				{
					// A saved scene's button or toggle carries the Image that is its target graphic.
					GameObject child = Child(name, owner);
					if (typeof(UI.Selectable).IsAssignableFrom(t))
					{
						Place(child, typeof(UI.Image), depth - 1);
					}
					return Place(child, t, depth - 1);
				}
				Object asset = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
				asset.name = name;
				return asset;
			}
			if (t.IsArray)
			{
				return Array.CreateInstance(t.GetElementType(), 0);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(t);
			}
			if (IsPlainSerializable(t) && !t.IsAbstract && !open.Contains(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(t);
				open.Add(t);
				WireFields(o, depth, owner, open);
				open.Remove(t);
				return o;
			}
			return null;
		}

		static bool IsEngineBase(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		static GameObject Child(string name, GameObject owner)
		{
			GameObject go = new GameObject(name);
			if (owner != null)
			{
				go.transform.SetParent(owner.transform, false);
			}
			return go;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = asset;
				CopyFields(original, asset, map);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
			{
				if (p.Key is Component c && !(c is Transform))
				{
					CopyFields(c, p.Value, map);
					if (c is Behaviour b)
					{
						((Behaviour)p.Value).m_Enabled = b.m_Enabled;
					}
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			if (worldSpace)
			{
				copy.transform.position = position ?? source.transform.position;
				copy.transform.rotation = rotation ?? source.transform.rotation;
			}
			foreach (object o in map.Values)
			{
				if (o is Component c)
				{
					c.m_Deferred = false;
				}
			}
			Activate(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = go;
			Transform from = source.transform, to = go.transform;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			if (from is RectTransform rf && to is RectTransform rt)
			{
				rt.sizeDelta = rf.sizeDelta;
				rt.pivot = rf.pivot;
				rt.anchorMin = rf.anchorMin;
				rt.anchorMax = rf.anchorMax;
			}
			foreach (Component c in source.m_Components)
			{
				if (!(c is Transform))
				{
					map[c] = go.AddComponentDeferred(c.GetType());
				}
			}
			foreach (Transform child in from.m_Children)
			{
				CopyTree(child.gameObject, map).transform.SetParent(to, false);
			}
			return go;
		}

		// Field by field, as the serializer copies: the serialized fields of the game's classes, the whole state of the
		// engine's own components; references inside the copied hierarchy point at the copies, lists, arrays and
		// [Serializable] classes are copied, delegates and other objects are left as constructed.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); !IsEngineBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (engine ? !f.IsStatic && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) : IsSerialized(f))
					{
						object v = CopyValue(f.GetValue(from), map);
						if (v != s_Keep)
						{
							f.SetValue(to, v);
						}
					}
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType)
			{
				return v;
			}
			if (map.TryGetValue(v, out object done))
			{
				return done;
			}
			if (v is Object)
			{
				return v;
			}
			Type t = v.GetType();
			if (v is Array a)
			{
				Array c = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = c;
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map);
					c.SetValue(e == s_Keep ? null : e, i);
				}
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList c = (IList)Activator.CreateInstance(t);
				map[v] = c;
				foreach (object item in (IList)v)
				{
					object e = CopyValue(item, map);
					if (e != s_Keep)
					{
						c.Add(e);
					}
				}
				return c;
			}
			if (IsPlainSerializable(t))
			{
				object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				map[v] = c;
				CopyFields(v, c, map);
				return c;
			}
			return s_Keep;
		}
	}
}
