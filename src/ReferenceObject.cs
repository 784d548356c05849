using System;

/// <summary>
/// A reference to a scene object kept by a popup template.
/// </summary>
[Serializable]
public class ReferenceObject
{
	public UnityEngine.Object UnityObject;

	public bool isValid
	{
		get { return UnityObject != null; }
	}
}
