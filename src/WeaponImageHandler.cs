using UnityEngine;
using UnityEngine.UI;

// The side view of a weapon in the mini loadout, with a lock over it while the weapon is not bought.
public class WeaponImageHandler : MonoBehaviour
{
	public Image m_weaponImage;
	public GameObject m_lockIcon;

	public void SetWeapon(string _iconName, bool _isBought)
	{
		m_weaponImage.sprite = Resources.Load<Sprite>("UIIcons/WeaponsIconSideways/" + _iconName);
		m_lockIcon.SetActive(!_isBought);
	}
}
