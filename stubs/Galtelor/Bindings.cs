// Stand-in for the Galtelor Unity3d Bindings library: a Bindable holds the data item that its view shows; a binding writes a member path of it into a component's member, a list binding lays a list member out as rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Galtelor.Unity3d.Bindings
{
	public class Bindable : MonoBehaviour
	{
		public object DataContext { get; set; }

		public void Dispose()
		{
			DataContext = null;
		}

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// The value at a member path (names joined by '.', public or not) of the nearest data item at or above a view; each
		// leading '^' goes one data item further out; a path that starts with a component's type name starts at that component.
		public static object Read(Component view, string path)
		{
			string[] names = path.TrimStart('^').Split('.');
			int up = path.Length - path.TrimStart('^').Length, first = 0;
			object value = null;
			for (Transform t = view.transform; t != null && value == null; t = t.parent)
			{
				Component named = Named(t, names[0]);
				Bindable bindable = t.GetComponent<Bindable>();
				value = named != null ? named : bindable != null && up-- == 0 ? bindable.DataContext : null;
				first = named != null ? 1 : 0;
			}
			for (int i = first; i < names.Length && value != null; i++)
			{
				MemberInfo member = Member(value, names[i]);
				value = member is FieldInfo field ? field.GetValue(value) : member is PropertyInfo property ? property.GetValue(value) : null;
			}
			return value;
		}

		// Sets a member ("Type.member") of a component on a view's object.
		public static void Write(Component view, string target, object value)
		{
			string[] names = target.Split('.');
			Component component = Named(view, names[0]);
			MemberInfo member = Member(component, names[1]);
			FieldInfo field = member as FieldInfo;
			Type type = field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
			value = type == typeof(string) ? (value != null ? value.ToString() : string.Empty) : value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
			if (field != null)
			{
				field.SetValue(component, value);
			}
			else
			{
				((PropertyInfo)member).SetValue(component, value);
			}
		}

		// The component of a type name on a view's object; a member (a field, else a property, public or not) of an object.
		static Component Named(Component view, string type)
		{
			return Array.Find(view.GetComponents<Component>(), c => c.GetType().Name == type);
		}

		static MemberInfo Member(object target, string name)
		{
			return (MemberInfo)target.GetType().GetField(name, All) ?? target.GetType().GetProperty(name, All);
		}
	}

	public class Bindable<T> : Bindable
	{
	}

	// Writes the bound value into its target each frame: a member of a component on its object, by default the Text's text.
	public class Binding : MonoBehaviour
	{
		public string path;
		public string target = "Text.text";

		void Update()
		{
			Bindable.Write(this, target, Bindable.Read(this, path));
		}
	}

	// Lays the bound list out as rows: a copy of its first child (the template, inactive) per item, holding the item.
	public class ListBinding : MonoBehaviour
	{
		public string path;
		object m_shown;
		int m_count = -1;

		void Update()
		{
			List<object> items = new List<object>();
			IEnumerable list = Bindable.Read(this, path) as IEnumerable;
			if (list != null)
			{
				foreach (object item in list)
				{
					items.Add(item);
				}
			}
			if (ReferenceEquals(list, m_shown) && items.Count == m_count)
			{
				return;
			}
			m_shown = list;
			m_count = items.Count;
			Transform template = transform.GetChild(0);
			for (int i = transform.childCount - 1; i > 0; i--)
			{
				DestroyImmediate(transform.GetChild(i).gameObject);
			}
			foreach (object item in items)
			{
				GameObject row = Instantiate(template.gameObject, transform);
				row.GetComponent<Bindable>().DataContext = item;
				row.SetActive(true);
			}
		}
	}
}
