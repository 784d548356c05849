/*
 * Builds the HUD buttons for the equipped consumables and keeps them in step with gameplay events.
 * Each consumable goes to a low- or high-altitude set, and within that set to an active or passive
 * grid. Awake subscribes to the static message events, builds the buttons from the global equipped
 * list, then shows the grids for the last used vehicle. Clicking an active button fires a special
 * weapon, spends one unit and starts a reload display. The reloaded event restores the button, and
 * a passive weapon selection pulses the matching passive button once a second. Containers are
 * always found again by their object name, which is set to the consumable's enum string.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class HUDConsumableManager : MonoBehaviour
{
	#region Class Variables

	public
	Transform 		m_LaGrid;
	public
	Transform 		m_HaGrid;
	public
	Transform       m_PassiveLaGrid;
	public
	Transform 		m_PassiveHaGrid;
	public
	GameObject		m_GenericConsumable;
	public
	Image	 		m_GenericConsumableIconImage;
	public
	Text 			m_PerkText;

	/// <summary>
	/// Prefabs cloned once per shown consumable: the passive one goes to a passive grid, the active
	/// one to an active grid.
	/// </summary>
	public HUDConsumableContainer m_Passiveconsumable,m_Activeconsumable;

	//---Private Variables

	List<HUDConsumableContainer>	 Ha_lstConsmableCont = new List<HUDConsumableContainer>();
	/// <summary>
	/// One list per altitude holding both active and passive containers; SetHudConsumables caps
	/// each list at three entries, and every lookup scans it by name.
	/// </summary>
	List<HUDConsumableContainer>	 La_lstConsmableCont = new List<HUDConsumableContainer>();

	/// <summary>
	/// Reload durations per consumable, filled by SpecialWeaponReloadingTimers; a type needs an
	/// entry before its button is clicked, because UpdateDataWhenclicked reads it with the indexer.
	/// </summary>
	Dictionary<TypeInfoScript.ConsumableType,float> SpeciaWeaponTimers = new Dictionary<TypeInfoScript.ConsumableType,float>();

	/// <summary>
	/// Passive consumable whose button PlayPassiveConsumableAnim pulses; NONE means nothing
	/// repeats.
	/// </summary>
	TypeInfoScript.ConsumableType m_passiveCon = TypeInfoScript.ConsumableType.NONE;

	/// <summary>
	/// Shows the grids of the given altitude and hides the other pair; the perk label appears only
	/// if that altitude's passive grid has children. Other enum values leave the grids as they are
	/// but still reach SetGenricConsumable.
	/// </summary>
	public void ActivateHudConsumable(eVehicleType vt)
	{
		switch(vt)
		{
		case eVehicleType.LOWALITITUDE:
			m_LaGrid.gameObject.SetActive (true);
			m_PassiveLaGrid.gameObject.SetActive (true);
			m_HaGrid.gameObject.SetActive (false);
			m_PassiveHaGrid.gameObject.SetActive (false);

			if (m_PassiveLaGrid.childCount > 0)
				m_PerkText.gameObject.SetActive (true);
			else
				m_PerkText.gameObject.SetActive (false);
			break;
		case eVehicleType.HIGHALTITUDE:
			m_LaGrid.gameObject.SetActive (false);
			m_PassiveLaGrid.gameObject.SetActive (false);
			m_HaGrid.gameObject.SetActive (true);
			m_PassiveHaGrid.gameObject.SetActive (true);

			if (m_PassiveHaGrid.childCount > 0)
				m_PerkText.gameObject.SetActive (true);
			else
				m_PerkText.gameObject.SetActive (false);
			break;

		}

		SetGenricConsumable (vt);
	}
		
	/// <summary>
	/// Clicks made through this instance; it only matters for the try-before-buy count in
	/// GetConsumableCount.
	/// </summary>
	private int m_ConsumableUsed = 0;

	#endregion

	#region Unity Methods

	/// <summary>
	/// SetHudConsumables must run before ActivateHudConsumable, which reads the grids' child counts
	/// to choose the perk label and the generic consumable.
	/// </summary>
	void Awake()
	{
		MessageManagerScript.PassiveConsumableWeaponSelectionEventList += WeaponSelected;
		MessageManagerScript.PVPVehicleAlterdEventList += ActivateHudConsumable;
		MessageManagerScript.ReloadedSpecialWeaponEventList += ReloadedSpecailWeapon;
		MessageManagerScript.SpecialWeaponReloadTimerEventList += SpecialWeaponReloadingTimers;

		SetHudConsumables();
		ActivateHudConsumable(SingletonManager<GlobalManager>.Get.GetLastUsedVehicleType());
	}

	void Start ()
	{
		
	}

	/// <summary>
	/// Removes all four handlers so the static events no longer call this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		MessageManagerScript.PVPVehicleAlterdEventList -= ActivateHudConsumable;
		MessageManagerScript.ReloadedSpecialWeaponEventList -= ReloadedSpecailWeapon;
		MessageManagerScript.SpecialWeaponReloadTimerEventList -= SpecialWeaponReloadingTimers;
		MessageManagerScript.PassiveConsumableWeaponSelectionEventList -=  WeaponSelected;


	}

	#endregion

	/// <summary>
	/// Walks the equipped list in order, so only the first three consumables that pass per altitude
	/// get a button; later ones are skipped.
	/// </summary>
	void SetHudConsumables()
	{
		m_ConsumableUsed = 0;
		for (int i = 0; i < SingletonManager<GlobalManager>.Get.m_equippedConsumables.Count; i++) 
		{
			Transform tmpGrid = null;

			Transform tmpcuravalidgrid = null;
			List<HUDConsumableContainer> tmplstConsmableCont = null;

			TypeInfoScript.ConsumableType tmpConsum = SingletonManager<GlobalManager>.Get.m_equippedConsumables [i];
			if (GetVehicleType (tmpConsum) == eVehicleType.LOWALITITUDE) {
				tmpGrid = m_LaGrid;
				tmplstConsmableCont = La_lstConsmableCont;
				tmpcuravalidgrid = m_PassiveLaGrid;
			} else {
				tmpGrid = m_HaGrid;
				tmplstConsmableCont = Ha_lstConsmableCont;
				tmpcuravalidgrid = m_PassiveHaGrid;
			}

			if (tmplstConsmableCont.Count < 3) {
				int count=0;
				// Active consumables need a count above 0 to be shown, passive ones above -1. For
				// example, a passive type with 0 owned still appears, dimmed, while an active type
				// with 0 does not.
				if (!SingletonManager<GlobalManager>.Get.IsActiveConsumable (tmpConsum))
				{
					count = -1;
				}

				if (GetConsumableCount(tmpConsum) > count)
				{
					GameObject go = null;
					if (SingletonManager<GlobalManager>.Get.IsActiveConsumable (tmpConsum)) {
						go = Instantiate (m_Activeconsumable.gameObject) ;

						foreach (DOTweenAnimation t in go.GetComponents<DOTweenAnimation>()) {
							
							if (t.id == "Intro") {
								// Staggers the intro: with 2 buttons already in the grid and a 0.2
								// s duration, this one starts after 0.4 s.
								t.delay = tmpGrid.childCount * t.duration ;
								break;
							}
						}


						go.transform.SetParent (tmpGrid, false);
					} 
					else {
						go = Instantiate (m_Passiveconsumable.gameObject) ;
						go.transform.SetParent (tmpcuravalidgrid.transform, false);
					}

					go.SetActive (true);

					HUDConsumableContainer tmpHUDConsumableContainer = go.GetComponent<HUDConsumableContainer> ();
					// This name is the key that UpdateDataWhenclicked, ReloadedSpecailWeapon and
					// PlayPassiveConsumableAnim compare against.
					tmpHUDConsumableContainer.name = tmpConsum.ToString ();

					tmpHUDConsumableContainer.m_ConsumableIcon.sprite = Utils.UtilityClass.Load<Sprite>("UIIcons/ConsumableIcon/" + tmpConsum.ToString().ToLower().Trim());
					tmplstConsmableCont.Add (tmpHUDConsumableContainer);

					if (SingletonManager<GlobalManager>.Get.IsActiveConsumable (tmpConsum)) 
					{
						tmpHUDConsumableContainer.m_bgcircle.color = ColorManager.GetColorForActiveConusmableType (tmpConsum);
						tmpHUDConsumableContainer.m_ActiveCont.SetActive (true);
						tmpHUDConsumableContainer.m_CountValue.text = "" + GetConsumableCount(tmpConsum);
						// tmpConsum is declared inside the loop body, so each lambda captures its
						// own consumable rather than the last one.
						tmpHUDConsumableContainer.m_ActiveSelBtn.onClick.AddListener (() => {ClickedConsumable(tmpConsum);});

					} 
					else
					{
						tmpHUDConsumableContainer.m_bgcircle.color = ColorManager.GetColorForActiveConusmableType (tmpConsum);
						tmpHUDConsumableContainer.m_ActiveCont.gameObject.SetActive (false);
						// Passive entries show no count or button and keep a half-transparent
						// icon.
						tmpHUDConsumableContainer.m_ConsumableIcon.color = SetAlphaColor(tmpHUDConsumableContainer.m_ConsumableIcon.color,0.5f);
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Color is a struct, so this changes a copy and returns it; callers must assign the result.
	/// </summary>
	Color SetAlphaColor(Color tmpcol,float alphatoset )
	{
		tmpcol.a = alphatoset;
		return tmpcol;
	}

	/// <summary>
	/// Sends tutorial analytics for the missile strike, fires the weapon, and spends one unit.
	/// Spending and the m_ConsumableUsed increment come before UpdateDataWhenclicked, so the count
	/// it shows already reflects this click.
	/// </summary>
	void ClickedConsumable(TypeInfoScript.ConsumableType tmp)
	{
		Debug.LogError("airs "+ tmp);
		if (SingletonManager<TutorialManager>.Get != null && tmp == TypeInfoScript.ConsumableType.LA_MISSILESTRIKE) {
			if (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.S4_GO_TO_MISSION) {
				SingletonManager<TutorialManager>.Get.SendRGA ("FTUE_4", "Click_Airstrike");
				SingletonManager<TutorialManager>.Get.ClearCTAs ();			
			}

			if (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.S5_GO_TO_MISSION) {
				SingletonManager<TutorialManager>.Get.SendRGA ("FTUE_5", "Click_Airstrike");			
			}
		}

		MessageManagerScript.PlayerFireSpecialWeaponEvent (SingletonManager<GlobalManager>.Get.GetDrones1Name(tmp));
		SingletonManager<GlobalManager> .Get.m_playerProfile.UseConsumable (tmp,1);
		m_ConsumableUsed ++;
		UpdateDataWhenclicked (tmp);

	}

	/// <summary>
	/// Updates the first container named after the consumable: it shows the new count, dims it,
	/// disables the button and starts the circular progress from zero with the stored reload time.
	/// </summary>
	void UpdateDataWhenclicked(TypeInfoScript.ConsumableType tmpConsum)
	{
		List<HUDConsumableContainer> tmplstConsmableCont = null;

		if (GetVehicleType (tmpConsum) == eVehicleType.LOWALITITUDE) {
			tmplstConsmableCont = La_lstConsmableCont;
		} else {
			tmplstConsmableCont = Ha_lstConsmableCont;
		}
		for (int i = 0; i < tmplstConsmableCont.Count; i++) {

			if (tmpConsum.ToString () == tmplstConsmableCont [i].name){
				tmplstConsmableCont [i].m_CountValue.text = "" + GetConsumableCount(tmpConsum);
				tmplstConsmableCont [i].m_ConsumableIcon.color = SetAlphaColor(tmplstConsmableCont[i].m_ConsumableIcon.color,0.5f);
				tmplstConsmableCont [i].m_bgcircle.color = SetAlphaColor(tmplstConsmableCont[i].m_bgcircle.color,0.5f);
				tmplstConsmableCont [i].m_ActiveSelBtn.interactable = false;
				tmplstConsmableCont [i].m_CirularProgressCont.SetActive (true);
				tmplstConsmableCont [i].m_CirProgressbar.fillAmount = 0;
				tmplstConsmableCont [i].m_ReloadingTime = SpeciaWeaponTimers [tmpConsum];
				tmplstConsmableCont [i].m_showReloading = true;
				tmplstConsmableCont [i].m_startTime = 0;
				break;
			}
		}
	}

	/// <summary>
	/// Relies on enum order: every value below HA_AIRSTRIKE counts as low altitude, all others as
	/// high.
	/// </summary>
	eVehicleType GetVehicleType(TypeInfoScript.ConsumableType tmpConsum)
	{
		if (tmpConsum < TypeInfoScript.ConsumableType.HA_AIRSTRIKE) {
			return eVehicleType.LOWALITITUDE;
		} else {
			return eVehicleType.HIGHALTITUDE;
		}
	}

	/// <summary>
	/// Shows the generic consumable only when the current altitude's active grid is empty. Its icon
	/// is the missile strike for low altitude and the airstrike for high.
	/// </summary>
	void SetGenricConsumable(eVehicleType vt)
	{
		int gridcount = 0;

		string consumName = string.Empty;
		switch (vt) {
		case eVehicleType.LOWALITITUDE:
			gridcount = m_LaGrid.childCount;
			consumName = TypeInfoScript.ConsumableType.LA_MISSILESTRIKE.ToString ();
			break;
		case eVehicleType.HIGHALTITUDE:
			gridcount = m_HaGrid.childCount;
			consumName = TypeInfoScript.ConsumableType.HA_AIRSTRIKE.ToString ();
			break;
		}

		// A missing tutorial manager skips both tutorial checks; otherwise the generic slot stays
		// hidden in the listed tutorial states.
		if ((SingletonManager<TutorialManager>.Get != null) && SingletonManager<TutorialManager>.Get.CurrentState () < TutorialManager.TutorialState.S8_MENU_SUCCESS) {
			m_GenericConsumable.SetActive (false);
			return;
		} 

		if ((SingletonManager<TutorialManager>.Get != null) && SingletonManager<TutorialManager>.Get.CurrentState () >= TutorialManager.TutorialState.S6_GO_HANGER &&
			SingletonManager<TutorialManager>.Get.CurrentState () < TutorialManager.TutorialState.S7_START_PVP_MISSION) {
			m_GenericConsumable.SetActive (false);
			return;
		} 
			

		if (gridcount == 0) {
			m_GenericConsumableIconImage.sprite = Utils.UtilityClass.Load<Sprite>("UIIcons/ConsumableIcon/" + consumName.ToLower());
			m_GenericConsumable.SetActive (true);
		} else {
			m_GenericConsumable.SetActive (false);
		}
	}

	/// <summary>
	/// Restores a container after reload. Its button is re-enabled only when units remain, and its
	/// child tweens are rewound before ScaleUp plays.
	/// </summary>
	void ReloadedSpecailWeapon(TypeInfoScript.ConsumableType ConsumableType)
	{
		List<HUDConsumableContainer> tmplstConsmableCont = null;

		if (GetVehicleType (ConsumableType) == eVehicleType.LOWALITITUDE) {
			tmplstConsmableCont = La_lstConsmableCont;
		} else {
			tmplstConsmableCont = Ha_lstConsmableCont;
		}

		for (int i = 0; i < tmplstConsmableCont.Count; i++) {
			
			if (ConsumableType.ToString () == tmplstConsmableCont [i].name) {
			
				int tmpCnt = GetConsumableCount(ConsumableType);
				if (tmpCnt >= 0)
				{
					tmplstConsmableCont [i].m_CountValue.text = "" + tmpCnt;
					tmplstConsmableCont [i].m_ConsumableIcon.color = SetAlphaColor(tmplstConsmableCont[i].m_ConsumableIcon.color,1);
					if (tmpCnt == 0)
					{
						tmplstConsmableCont [i].m_ActiveSelBtn.interactable = false;
						tmplstConsmableCont [i].m_bgcircle.color = SetAlphaColor(tmplstConsmableCont[i].m_bgcircle.color,0.5f);
					}
					else
					{
						tmplstConsmableCont [i].m_ActiveSelBtn.interactable = true;
						tmplstConsmableCont [i].m_bgcircle.color = SetAlphaColor(tmplstConsmableCont[i].m_bgcircle.color,1);
					}

					tmplstConsmableCont [i].m_CirularProgressCont.SetActive(false);
					tmplstConsmableCont [i].m_showReloading = false;

					foreach (DOTweenAnimation t in tmplstConsmableCont[i].GetComponentsInChildren<DOTweenAnimation>()) {
						t.DORewind ();				
					}

					tmplstConsmableCont [i].GetComponent<DOTweenAnimation>().DOPlayById("ScaleUp");
				}
				else
				{
					// A negative count can happen in try-before-buy: an allowance of 2 with 3 uses
					// gives -1, and the button is hidden.
					tmplstConsmableCont [i].gameObject.SetActive (false);
				}

				break;
			}
		}
	}

	void SpecialWeaponReloadingTimers(TypeInfoScript.ConsumableType ConsumableType, float val)
	{
		// Add allows each type to be reported only once per instance; a repeated key throws.
		SpeciaWeaponTimers.Add (ConsumableType,val);

	}

	/// <summary>
	/// Plays the tween with id "2" on the first DOTweenAnimation of the given object.
	/// </summary>
	public void RewindScaleAnimation(GameObject go)
	{
		go.GetComponent<DOTweenAnimation>().DOPlayById("2");
	}

	void WeaponSelected(string m_wepontype)
	{
		// Enum.Parse throws if the string is not a WeaponGroup name.
		TypeInfoScript.WeaponGroup tmpWepGroup = (TypeInfoScript.WeaponGroup)Enum.Parse (typeof(TypeInfoScript.WeaponGroup),m_wepontype);
		switch (tmpWepGroup) {
		case TypeInfoScript.WeaponGroup.Machinegun:
			m_passiveCon = TypeInfoScript.ConsumableType.LA_MGDAMAGE;
			break;
		case TypeInfoScript.WeaponGroup.Missile:
			m_passiveCon = TypeInfoScript.ConsumableType.HA_MISSILEDAMAGE;
			break;

		case TypeInfoScript.WeaponGroup.Rocket:
			m_passiveCon = TypeInfoScript.ConsumableType.LA_ROCKETDAMAGE;
			break;
		case TypeInfoScript.WeaponGroup.Cannon:
			m_passiveCon = TypeInfoScript.ConsumableType.HA_RAPIDCANNON;
			break;
		default:
			m_passiveCon = TypeInfoScript.ConsumableType.NONE;
			break;
		}

		// Cancelling first stops an earlier selection from pulsing as well; a non-NONE choice then
		// pulses at once and every second after.
		CancelInvoke ("PlayPassiveConsumableAnim");
		if (m_passiveCon != TypeInfoScript.ConsumableType.NONE) {
			InvokeRepeating ("PlayPassiveConsumableAnim", 0, 1);		
		}
	}

	/// <summary>
	/// Unlike the reload handler, this does not stop at the first match, so every container with
	/// that name pulses.
	/// </summary>
	void PlayPassiveConsumableAnim()
	{
		TypeInfoScript.ConsumableType ConsumableType = m_passiveCon;
		List<HUDConsumableContainer> tmplstConsmableCont = null;

		if (GetVehicleType (ConsumableType) == eVehicleType.LOWALITITUDE) {
			tmplstConsmableCont = La_lstConsmableCont;
		} else {
			tmplstConsmableCont = Ha_lstConsmableCont;
		}

		for (int i = 0; i < tmplstConsmableCont.Count; i++) {
			if (ConsumableType.ToString () == tmplstConsmableCont [i].name) {
				foreach (DOTweenAnimation t in tmplstConsmableCont[i].GetComponentsInChildren<DOTweenAnimation>()) {
					t.DORewind ();				
				}

				tmplstConsmableCont [i].GetComponent<DOTweenAnimation>().DOPlayById("ScaleUp");
			}
		}
	}

	/// <summary>
	/// In a try-before-buy mission with a consumable to try, every type shares one allowance minus
	/// the clicks here, e.g. 3 allowed and 2 clicks gives 1; otherwise the profile's count is used.
	/// </summary>
	int GetConsumableCount(TypeInfoScript.ConsumableType ConsumableType)
	{
		if ((SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Try_Before_Buy) &&
			(SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.ConsumableToTry)
		   ) {
			return 	SingletonManager<GlobalManager>.Get.TBBActiveConsumableCount - m_ConsumableUsed;	
		}
		else
			return SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount (ConsumableType);
	}
}
