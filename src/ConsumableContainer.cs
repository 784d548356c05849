using UnityEngine;
using UnityEngine.UI;

// A bottom bar button for a consumable type: its picture, name, how many the player has, its colours and whether it
// is for high or low altitude.
public class ConsumableContainer : ItemContainer
{
	public Image m_mainImage;
	public Image m_bgImage;
	public Image m_ring;
	public Image m_haImage;
	public Image m_laImage;
	public Text m_headingText;
	public Text m_consumableCount;
	public Text m_halaText;
	public bool m_isUnloadRequired;

	void OnDestroy()
	{
		if (m_isUnloadRequired)
		{
			Resources.UnloadAsset(m_mainImage.sprite);
		}
	}
}
