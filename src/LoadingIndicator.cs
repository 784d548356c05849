using UnityEngine;

/// <summary>
/// A busy sign shown while the store answers.
/// </summary>
public class LoadingIndicator : MonoBehaviour
{
	public void StartLoading()
	{
		gameObject.SetActive(true);
	}

	public void EndLoading()
	{
		gameObject.SetActive(false);
	}
}
