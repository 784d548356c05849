using UnityEngine;

/// <summary>
/// Base of the game's single-instance components: the instance registers itself in Awake and is reached through Get.
/// </summary>
public class SingletonManager<T> : MonoBehaviour where T : SingletonManager<T>
{
	private static T m_instance;

	public static T Get
	{
		get { return m_instance; }
	}

	protected virtual void Awake()
	{
		m_instance = (T)this;
	}
}
