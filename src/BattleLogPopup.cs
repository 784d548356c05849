using UnityEngine;
using UnityEngine.UI;

// The details of one PVP battle of the battle log: the opponent's name and picture, and whether a premium weapon was used.
public class BattleLogPopup : PopUp
{
	public Text m_opponentName;
	public RawImage m_opponentPic;
	public GameObject m_premiumWeaponUsed;

	public void SetInfo(string _opponentName, RawImage _opponentPic, bool _premiumWeaponUsed)
	{
		m_opponentName.text = _opponentName;
		m_opponentPic.texture = _opponentPic.texture;
		m_premiumWeaponUsed.SetActive(_premiumWeaponUsed);
	}

	public void CloseCurrentPopup()
	{
		PopupController.Instance.DeactivatePopup();
	}
}
