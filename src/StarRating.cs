using UnityEngine;
using UnityEngine.UI;

// Shows a threat rating beside its star.
public class StarRating : MonoBehaviour
{
	public Text m_ratingText;

	public void SetRating(int _rating)
	{
		m_ratingText.text = _rating.ToString();
	}
}
