// Stand-in for the UnityEngine.ControlSystem plug-in: a serialized reference to a Unity object.
using System;

namespace UnityEngine.ControlSystem
{
	[Serializable]
	public class ReferenceObject
	{
		public Object UnityObject { get; set; }
		public bool isValid { get { return UnityObject != null; } }
	}
}
