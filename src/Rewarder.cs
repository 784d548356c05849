using UnityEngine;

/// <summary>
/// The video-reward offer on a screen: the player takes it (watch now) or puts it off; either way it is answered.
/// </summary>
public class Rewarder : MonoBehaviour
{
	private bool m_claimed;

	public void Claim(bool _watch)
	{
		m_claimed = _watch;
		enabled = false;
	}
}
