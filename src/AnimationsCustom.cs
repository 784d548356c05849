using UnityEngine;

// Runs a screen's list of animations (AnimationsCore's Anim items); its objects may be hidden until their animation starts.
public class AnimationsCustom : MonoBehaviour
{
	public bool m_disableGOBeforeLaunch;

	public bool IsDisableGOBeforeLaunch
	{
		get { return m_disableGOBeforeLaunch; }
	}
}
