// Stand-in for the Galtelor Unity3d Bindings library: a Bindable holds the data item that its view shows; a text binding shows a member path of it, a list binding lays a list member out as rows.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Galtelor.Unity3d.Bindings
{
	public class Bindable : MonoBehaviour
	{
		public object DataContext { get; set; }

		public void Dispose()
		{
			DataContext = null;
		}

		// The value at a member path (names joined by '.', public or not) of the nearest data item at or above a view.
		public static object Read(Component view, string path)
		{
			Bindable bindable = view.GetComponentInParent<Bindable>();
			object value = bindable != null ? bindable.DataContext : null;
			foreach (string name in path.Split('.'))
			{
				if (value == null)
				{
					return null;
				}
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo field = value.GetType().GetField(name, all);
				PropertyInfo property = field == null ? value.GetType().GetProperty(name, all) : null;
				value = field != null ? field.GetValue(value) : property != null ? property.GetValue(value) : null;
			}
			return value;
		}
	}

	public class Bindable<T> : Bindable
	{
	}

	// Writes the bound member into the Text on its object each frame.
	public class TextBinding : MonoBehaviour
	{
		public string path;

		void Update()
		{
			object value = Bindable.Read(this, path);
			GetComponent<Text>().text = value != null ? value.ToString() : string.Empty;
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
