using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// The map screen: the campaign map with the mission briefing, the mini loadout and the PVP screens as its states.
public class MapScreen : BaseUIController
{
	// The UI of one weapon slot of the vehicle shown in the mission briefing and the PVP screen.
	[Serializable]
	public class VehicleWeaponSlotsUIDetails
	{
		public Button m_WeaponMiniLoadOutButton;
		public Image m_buttonImage;
		public Image m_VehicleWeaponSlot1Image;
		public Image m_ImgAlert;
		public Text m_WeaponSlot1eName;
		public Text m_WeaponSlot1ThreatRating;
		public Text m_lblBuyForWeaponPremium;
		public StarRating m_StarRating;
		public DOTweenAnimation m_buttonCTA;
		public DOTweenAnimation m_premiumButtonCTA;
		public GameObject m_getNewObj;
	}

	// Opens a state over the one shown, which stays shown under it (the map keeps its zoom and mission icons).
	public void GoTo(string _stateName)
	{
		SwitchState(_stateName, true, false, true);
	}
}
