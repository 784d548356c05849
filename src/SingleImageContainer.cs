using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// A bottom bar button with a picture and a title (store sections, weapon classes, packs, gacha crates).
public class SingleImageContainer : ItemContainer
{
	public Image m_mainImage;
	public Text m_headingText;
	public Text m_btnText;
	public bool m_isUnloadRequired;

	void OnDestroy()
	{
		if (m_isUnloadRequired)
		{
			Resources.UnloadAsset(m_mainImage.sprite);
		}
	}

	public void SetToComingSoon()
	{
		m_mainImage.gameObject.SetActive(false);
		m_headingText.text = ScriptLocalization.Get("key_comingsoon");
		m_btnText.text = string.Empty;
		m_isdummyButton = true;
	}
}
