using UnityEngine;

// The camera's image effects in a mission; they stop while the game is paused.
public class PostProcessingScriptable : MonoBehaviour
{
	public bool m_bIsPaused;
}
