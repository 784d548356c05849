using System;

namespace UnityEngine.Extension
{
	/// <summary>
	/// Walks the components of a game object.
	/// </summary>
	public static class gameObjectExtension
	{
		public static void ForEachComponent<T>(this GameObject gameObject, Action<T> callBack)
		{
			foreach (T component in gameObject.GetComponents<T>())
			{
				callBack(component);
			}
		}
	}
}
