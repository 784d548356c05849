using UnityEngine;
using DG.Tweening;

// Plays the DOTweenAnimation on its object once, or over and over while set to loop.
public class TransitionHandler : MonoBehaviour
{
	public void SetToLoop()
	{
		GetComponent<DOTweenAnimation>().tween.SetLoops(-1);
	}

	public void RemoveLoop()
	{
		GetComponent<DOTweenAnimation>().tween.SetLoops(1);
	}

	public void Play()
	{
		GetComponent<DOTweenAnimation>().DORestart();
	}
}
