using UnityEngine;

// Turns the object about its up axis, m_fSpeed degrees a second.
public class rotate : MonoBehaviour
{
	public float m_fSpeed;

	void Update()
	{
		transform.Rotate(new Vector3(0f, m_fSpeed * Time.deltaTime, 0f));
	}
}
