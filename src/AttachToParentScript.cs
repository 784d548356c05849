using UnityEngine;

// Puts an object made at run time under its parent, at the given local position and scale (a zero scale keeps its own).
public class AttachToParentScript : MonoBehaviour
{
	public GameObject m_ParentRef;
	public Vector3 m_OverrideLocalPosition;
	public Vector3 m_overriddenScale;

	void Start()
	{
		if (m_ParentRef != null && m_ParentRef.transform.parent != transform)
		{
			transform.SetParent(m_ParentRef.transform, false);
		}
		transform.localPosition = m_OverrideLocalPosition;
		if (m_overriddenScale != Vector3.zero)
		{
			transform.localScale = m_overriddenScale;
		}
	}
}
