using System.Collections;
using UnityEngine;

// The player's drone in a mission (its flying and guns are not in this code base). Its special weapons are the active
// consumables picked before the mission: each one fired from the HUD reloads over game time, then tells the HUD.
public class PlayerDroneControllerScript : MonoBehaviour
{
	public float m_specialWeaponReloadTime = 10f;

	void Start()
	{
		foreach (TypeInfoScript.ConsumableType _type in SingletonManager<GlobalManager>.Get.m_equippedConsumables)
		{
			if (SingletonManager<GlobalManager>.Get.IsActiveConsumable(_type))
			{
				MessageManagerScript.SpecialWeaponReloadTimer(_type, m_specialWeaponReloadTime);
			}
		}
		MessageManagerScript.PlayerFireSpecialWeaponEventList += OnFireSpecialWeapon;
	}

	void OnFireSpecialWeapon(string _droneName)
	{
		TypeInfoScript.ConsumableType _type = SingletonManager<GlobalManager>.Get.m_equippedConsumables.Find(t => SingletonManager<GlobalManager>.Get.IsActiveConsumable(t) && SingletonManager<GlobalManager>.Get.GetDrones1Name(t) == _droneName);
		StartCoroutine(Reload(_type));
	}

	IEnumerator Reload(TypeInfoScript.ConsumableType _type)
	{
		yield return new WaitForSeconds(m_specialWeaponReloadTime);
		MessageManagerScript.ReloadedSpecialWeapon(_type);
	}

	void OnDestroy()
	{
		MessageManagerScript.PlayerFireSpecialWeaponEventList -= OnFireSpecialWeapon;
	}
}
