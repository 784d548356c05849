/*
 * Builds and keeps current the weapon upgrade store screen. On enable it finds the selected weapon
 * with the player's applied upgrades, spawns a rotating 3D model, fills the information panel and
 * creates one UpgradeStoreContainer per upgradable property under the grid. Each container shows
 * the current and next values, the threat gain, a gated or maxed state, level pips and a countdown
 * for any pending upgrade. A completed upgrade plays a scanline effect and redraws the containers,
 * either directly or through a staggered coroutine. Which path runs depends on whether the
 * weapon's lock level differs from m_WeaponLevelLockOnEnabling. OnDisable destroys the grid
 * contents and unsubscribes from the completion event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Utils;
using System.Collections.Generic;
using Timer;

/// <summary>
/// Uses m_playerProfile, m_modelAnchor and ParentManager, which it does not declare and takes from
/// StoreUIController.
/// </summary>
public class UpgradeScreen : StoreUIController {



	/// <summary>
	/// Parent of the spawned containers; its HorizontalLayoutGroup spacing is set by ReaadjustGrid
	/// and its children are destroyed in OnDisable.
	/// </summary>
	public GameObject m_parentGrid;

	/// <summary>
	/// Template cloned once per upgradable property; each clone is activated after instantiation,
	/// so the template itself may stay inactive.
	/// </summary>
	public GameObject m_upgradeContainer;

	public Text m_weaponName;

	public Text m_threatRating;

	public Text m_maxThreatRating;

	public Image[] m_starSprites;

	/// <summary>
	/// Property chosen last in OnUpgradeSelected; it is reported in the analytics event.
	/// </summary>
	eUprgradableProps m_selectedUpgrade = eUprgradableProps.None;
	public InformationPanel iPanel;
	/// <summary>
	/// Weapon data with the loadout's upgrade keys applied; several methods reload it so it
	/// reflects the latest upgrades, and it is null when setup finds no loadout.
	/// </summary>
	WeaponData m_selectedWeapon;

	/// <summary>
	/// Order matches the grid and GetAllPropertyTypesForWeapon, because AnimateDisableImg and
	/// SetUpgradeContainers address containers by index.
	/// </summary>
	List<UpgradeStoreContainer> m_upgradeContainers = new List<UpgradeStoreContainer>();

	public StarRating m_StarRating;

	/// <summary>
	/// Lock level stored at setup, -1 before that; RefreshUpgradeScreen compares against it to
	/// choose direct redraw or the staggered animation.
	/// </summary>
	int m_WeaponLevelLockOnEnabling = -1;

	/// <summary>
	/// Euler angles in degrees, the same ones SetupUpgrades gives the model; used to reset its
	/// rotation before the scanline plays.
	/// </summary>
	Vector3 ref3DgoIntialPos = new Vector3(288, 177, 84);

	public GameObject m_upgradeVFX;

	 /// <summary>
	 /// Model spawned last; ShowScanLineEffect and AnimateDisableImg expect a WeaponScanline
	 /// component on it.
	 /// </summary>
	 GameObject ref3Dgo;

	public override void OnEnable ()
	{
		base.OnEnable ();
		// Subscribes before building, so completion events raised while the screen is open refresh
		// it.
		MessageManagerScript.WeaponUpgradeCompleteEventList += OnUpgradeComplete;
		SetupUpgrades();
	}

	public override void OnDisable ()
	{
		// Stops by string name, which matches how ShowScanLineEffect starts the coroutine.
		StopCoroutine ("AnimateDisableImg");
		if(m_parentGrid.transform.childCount > 0) 
		{
			// Destroy is deferred to the end of the frame, so childCount stays constant during
			// this loop and every index stays valid.
			for(int i=0; i<m_parentGrid.transform.childCount; i++)
			{
				Destroy(m_parentGrid.transform.GetChild(i).gameObject);
			}
		}
		// Drops references to containers that are about to be destroyed; SetupUpgrades builds a
		// new list on the next enable.
		m_upgradeContainers.Clear();
		MessageManagerScript.WeaponUpgradeCompleteEventList -= OnUpgradeComplete;
		base.OnDisable ();
	}

	

	/// <summary>
	/// Returns early, leaving m_selectedWeapon null, when the loadout or the upgraded weapon data
	/// cannot be found; otherwise builds the model, panel and one container per property.
	/// </summary>
	void SetupUpgrades()
	{
		if(m_playerProfile==null){
		         	// The profile is fetched lazily from the global manager when the base class
		         	// has not set it.
		         	m_playerProfile=SingletonManager<GlobalManager>.Get.m_playerProfile;
		         }
		WeaponLoadout _weaponLoadout = m_playerProfile.GetWeaponLoadoutForKey(ParentManager.m_uiManagerRef.m_selectedKey);
		if(_weaponLoadout == null){
			Debug.Log("can find selected weapon"+ParentManager.m_uiManagerRef.m_selectedKey);
			m_selectedWeapon = null;
			return;
		}
		// The loadout's per-property upgrade keys are passed in so the returned data already
		// includes the applied upgrades.
		m_selectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(ParentManager.m_uiManagerRef.m_selectedKey, _weaponLoadout.WeaponUpgrades.AllUpgrades);
		if(m_selectedWeapon == null){
			return;
		}
		
		// Lock level used below to gate containers whose current upgrade has reached it.
		int _weaponLockOnLevel = ParentManager.m_uiManagerRef.GetWeaponLockedAtLevel(m_selectedWeapon, _weaponLoadout);
		m_StarRating.SetRating(m_selectedWeapon.ThreatRating);
		m_WeaponLevelLockOnEnabling=_weaponLockOnLevel;

		if(m_selectedWeapon != null && _weaponLoadout != null)
		{
			// Only the first child of the anchor is treated as the previous model and removed
			// before the new one is spawned.
			if(m_modelAnchor.transform.childCount>0)
			{
				Destroy(m_modelAnchor.transform.GetChild(0).gameObject);
				Resources.UnloadUnusedAssets();
		    }

			if(m_selectedWeapon.ModelName != null && string.Empty!= m_selectedWeapon.ModelName)
			{
				string _path = "Prefabs/GameObjects/UI/"+m_selectedWeapon.ModelName;
				GameObject _3d = (GameObject)Instantiate(Utils.UtilityClass.Load(_path));
		
				_3d.transform.SetParent(m_modelAnchor.transform);
				_3d.transform.localPosition = Vector3.zero;
				// Same angles as ref3DgoIntialPos; the added rotate component then spins the model
				// at speed 20.
				_3d.transform.rotation = Quaternion.Euler(new Vector3(288,177,84));
				_3d.AddComponent<rotate>();
				_3d.GetComponent<rotate>().m_fSpeed=20f;
				ref3Dgo = _3d;
			
			}

			if(iPanel){
				// The altitude label comes from the selected weapon group held by the UI manager,
				// not from the weapon itself.
				string _minalt = ParentManager.m_uiManagerRef.GetVehicleGroupForWeapon( ParentManager.m_uiManagerRef.m_WeaponGrpSelected) == eVehicleType.HIGHALTITUDE ? "HIGH ALTITUDE" : "LOW ALTITUDE";
				iPanel.SetText("Altitude",_minalt);
				iPanel.SetText("Name", I2.Loc.ScriptLocalization.Get(m_selectedWeapon.Name));
				// Shows the current rating in white against the base weapon's total, e.g. current
				// 12 and total 30 give "POWER 12/30".
				iPanel.SetText("Power",SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color,"POWER "+m_selectedWeapon.ThreatRating) + "/"+SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(m_selectedWeapon.Key).GetTotalThreatRatingForWeapon().ToString());
			}

			List<eUprgradableProps> _types = m_selectedWeapon.GetAllPropertyTypesForWeapon();

			m_upgradeContainers = new List<UpgradeStoreContainer>();

			for(int i=0; i<_types.Count; i++)
			{
				GameObject _upgradeContObj = (GameObject)Instantiate(m_upgradeContainer);
				_upgradeContObj.SetActive(true);
				// Passing false keeps the clone's local layout values so the layout group
				// positions it.
				_upgradeContObj.transform.SetParent(m_parentGrid.transform, false);
				
				UpgradeStoreContainer _upstoreContainer = _upgradeContObj.GetComponent<UpgradeStoreContainer>();
				
				if(null != _upstoreContainer)
				{
					// Init runs first, then every sub-panel is reset to the plain upgrade state
					// before the branches below pick gated or maxed.
					_upstoreContainer.Init(this);

					_upstoreContainer.m_myType = _types[i];

					_upstoreContainer.m_upgradeName.text = I2.Loc.ScriptLocalization.Get("key_"+_types[i].ToString());
					
					_upstoreContainer.m_upgradeCont.gameObject.SetActive(true);
					_upstoreContainer.m_skipTimerCont.gameObject.SetActive(false);
					_upstoreContainer.m_gatedCont.gameObject.SetActive(false);
					_upstoreContainer.m_maxedCont.gameObject.SetActive(false);
					_upstoreContainer.m_DisableImg.SetActive(false);
					_upstoreContainer.m_upgradeChangeContainer.gameObject.SetActive(false);
					_upstoreContainer.m_button.gameObject.name = _types[i].ToString();

					// AllUpgrades is indexed by the property's enum value; an entry holds the key
					// of the applied upgrade, and null or empty means none has been bought.
					string currentUpgradeIndex = _weaponLoadout.WeaponUpgrades.AllUpgrades[(int)_types[i]];

					UpgradeContainer _currUpgrade = null;
					int _upgradeIndex = -1;
					UpgradeContainer _nextUpgrade = null;
                    if (currentUpgradeIndex != string.Empty && currentUpgradeIndex != null)
					{
                        _currUpgrade = m_selectedWeapon.GetUpgrade(_types[i], currentUpgradeIndex);
                        _upgradeIndex = m_selectedWeapon.GetWeaponUpgradeIndex(_types[i], currentUpgradeIndex);
                        // A next upgrade exists only below the last level; with 4 levels, index 2
                        // gives next index 3, while index 3 leaves it null and the container is
                        // shown as maxed.
                        if (_upgradeIndex < m_selectedWeapon.GetWeaponUpgrades(_upstoreContainer.m_myType).m_upgradeData.Count - 1)
						{
                            _nextUpgrade = m_selectedWeapon.GetWeaponUpgrade(_upstoreContainer.m_myType, _upgradeIndex+1);
						}

						if(_nextUpgrade != null)
						{
							_upstoreContainer.m_crUvalue.text = string.Empty+ParentManager.m_uiManagerRef.GetUpgradeUIValues(_currUpgrade.UpgradeValue, _types[i]);

							_upstoreContainer.m_nextUValue.text =" "+ ParentManager.m_uiManagerRef.GetUpgradeUIValues(_nextUpgrade.UpgradeValue, _types[i]);
							
							_upstoreContainer.m_txtUpgrade.color = SingletonManager<ColorManager>.Get.Green_Color;
							
							_upstoreContainer.m_affectValue.color = SingletonManager<ColorManager>.Get.Green_Color;
							
							_upstoreContainer.m_affectValue.text = "+"+_nextUpgrade.ThreatRatingUpgrade;
							
							//check the gated stats
							if(_weaponLockOnLevel <= _currUpgrade.Index)
							{
								_upstoreContainer.m_upgradeCont.gameObject.SetActive(false);
								_upstoreContainer.m_txtGated.color = SingletonManager<ColorManager>.Get.Grey_Color;
								_upstoreContainer.m_gatedCont.gameObject.SetActive(true);
								_upstoreContainer.m_DisableImg.SetActive(true);
							}
						}
						else
						{
							SetUpgradeToMax(_upstoreContainer,_currUpgrade);
						}
					}
					else
					{
						// Nothing bought yet: _upgradeIndex is still -1, so the next upgrade is
						// level 0 and the current value comes from the weapon's base property.
						_nextUpgrade = m_selectedWeapon.GetWeaponUpgrade(_types[i], _upgradeIndex+1);
						_upstoreContainer.m_crUvalue.text = string.Empty+ParentManager.m_uiManagerRef.GetUpgradeUIValues(m_selectedWeapon.GetPropertyEffectedByUpgrade(_types[i]), _types[i]);
						
						_upstoreContainer.m_nextUValue.text =" "+ ParentManager.m_uiManagerRef.GetUpgradeUIValues(_nextUpgrade.UpgradeValue, _types[i]);
						
						_upstoreContainer.m_txtUpgrade.color = SingletonManager<ColorManager>.Get.Green_Color;
						
						_upstoreContainer.m_affectValue.color = SingletonManager<ColorManager>.Get.Green_Color;
						
						_upstoreContainer.m_affectValue.text = "+"+_nextUpgrade.ThreatRatingUpgrade;
					}
					
					
					//setup the upgrade level
					for(int n=0; n<_upstoreContainer.m_upgradeLevelIndication.Length; n++)
					{
						_upstoreContainer.m_upgradeLevelIndication[n].gameObject.SetActive(false);
					}		
					
					int currentLevel = ParentManager.m_uiManagerRef.GetUpgradeLevel(m_selectedWeapon, _weaponLoadout, _types[i]);
					
					for(int n=0; n<m_selectedWeapon.GetWeaponUpgrades(_types[i]).m_upgradeData.Count; n++)
					{
						_upstoreContainer.m_upgradeLevelIndication[n].gameObject.SetActive(true);
						// Pips up to and including the current level are green; with level 1 of 4,
						// pips 0 and 1 are green and 2 and 3 white.
						if(n <= currentLevel)
						{
							_upstoreContainer.m_upgradeLevelIndication[n].color = SingletonManager<ColorManager>.Get.Green_Color;
						}
						else
						{
							_upstoreContainer.m_upgradeLevelIndication[n].color = SingletonManager<ColorManager>.Get.White_Color;
						}
					}
				}
				//check for pending upgrade
				HandlePendingUpgrade(_upstoreContainer);
				m_upgradeContainers.Add(_upstoreContainer);
				ReaadjustGrid();
			}		
		}
	}

	/// <summary>
	/// Spacing depends only on the aspect ratio: 4:3 (1.33) gets 12.5, while 16:9 (1.78) gets 25.
	/// </summary>
	public void ReaadjustGrid(){
		float deviceRatio =  (float)Screen.width/(float)Screen.height;
		if(deviceRatio<1.4f){
			m_parentGrid.GetComponent<HorizontalLayoutGroup>().spacing=12.5f;
		}
		else{
			m_parentGrid.GetComponent<HorizontalLayoutGroup>().spacing=25f;
		}
	}

	/// <summary>
	/// Shows one star per Damage upgrade level and colours those below the weapon's minimum upgrade
	/// level green; e.g. minimum 2 makes stars 0 and 1 green.
	/// </summary>
	void SetupWeaponStars()
	{
		for(int i=0; i<m_starSprites.Length; i++)
		{
			m_starSprites[i].gameObject.SetActive(false);
		}

		int minLevel = ParentManager.m_uiManagerRef.GetMinUpgradeLevelForWeapon(m_selectedWeapon.Key);

		for(int i=0; i<m_selectedWeapon.GetWeaponUpgrades(eUprgradableProps.Damage).m_upgradeData.Count; i++)
		{
			m_starSprites[i].gameObject.SetActive(true);
			if(i < minLevel)
			{
				m_starSprites[i].color = SingletonManager<ColorManager>.Get.Green_Color;
			}
			else
			{
				m_starSprites[i].color = SingletonManager<ColorManager>.Get.White_Color;
			}
		}
	}

	void OnUpgradeComplete(string[] keys = null)
	{
		// keys[0] carries the weapon key; only the weapon on screen is refreshed, and the flag
		// makes the refresh play the scanline effect.
		if(m_selectedWeapon != null && m_selectedWeapon.Key == keys[0])
		{
			ParentManager.m_uiManagerRef.toshowWeaponScanlines=true;
			RefreshUpgradeScreen();
		}
	}

	/// <summary>
	/// Runs only when the flag is set and clears it afterwards, so one completion plays the effect
	/// once.
	/// </summary>
	void ShowScanLineEffect(){
		if(ParentManager.m_uiManagerRef.toshowWeaponScanlines==true){
			WeaponLoadout _weaponLoadout = m_playerProfile.GetWeaponLoadoutForKey(ParentManager.m_uiManagerRef.m_selectedKey);
			m_selectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(ParentManager.m_uiManagerRef.m_selectedKey, _weaponLoadout.WeaponUpgrades.AllUpgrades);
			
			int _weaponLockOnLevel = ParentManager.m_uiManagerRef.GetWeaponLockedAtLevel(m_selectedWeapon, _weaponLoadout);
			// A changed lock level means gating shifted, so containers are redrawn by the
			// staggered coroutine instead of directly.
			if(_weaponLockOnLevel != m_WeaponLevelLockOnEnabling){
				StartCoroutine("AnimateDisableImg");
			}

			if(ref3Dgo != null){
				ref3Dgo.transform.rotation = Quaternion.Euler(ref3DgoIntialPos);
				ref3Dgo.GetComponent<WeaponScanline>().IntiateScanlineEffect();
			}
			ParentManager.m_uiManagerRef.toshowWeaponScanlines=false;

			if(m_upgradeVFX && ref3Dgo != null){
				GameObject _vfx =Instantiate(m_upgradeVFX) as GameObject;
				// Local values are set after parenting so the effect sits at the model's origin,
				// turned 90 degrees on X.
				_vfx.transform.parent = ref3Dgo.transform;
				_vfx.transform.localEulerAngles = new Vector3(90,0,0);
				_vfx.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Covers every container, remembering the last one that was uncovered (0 if none), waits twice
	/// the scanline time, then reveals that one first and the rest 0.2 s apart. E.g. with 3
	/// containers and 1 uncovered, the order is 1, 0, 2. It ends by storing the new lock level so
	/// later refreshes redraw directly.
	/// </summary>
	IEnumerator AnimateDisableImg(){
		WeaponLoadout _weaponLoadout = m_playerProfile.GetWeaponLoadoutForKey(ParentManager.m_uiManagerRef.m_selectedKey);
		m_selectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(ParentManager.m_uiManagerRef.m_selectedKey, _weaponLoadout.WeaponUpgrades.AllUpgrades);
		int indexofcurrent = 0;
		for(int i=0;i<m_upgradeContainers.Count;i++){

			UpgradeStoreContainer _upstoreContainer = m_upgradeContainers[i];
			if(!_upstoreContainer.m_DisableImg.activeSelf){
				indexofcurrent=i;
			}
			_upstoreContainer.m_DisableImg.SetActive(true);
		}
		// Needs ref3Dgo with a WeaponScanline component.
		yield return new WaitForSeconds(ref3Dgo.GetComponent<WeaponScanline>().m_timeinsec*2.0f);
		SetUpgradeContainers(indexofcurrent);
		yield return new WaitForSeconds(0.2f);
		for(int i=0;i<m_upgradeContainers.Count;i++){
			if(i!=indexofcurrent){
				SetUpgradeContainers(i);
				yield return new WaitForSeconds(0.2f);
			}
		}
		m_WeaponLevelLockOnEnabling= ParentManager.m_uiManagerRef.GetWeaponLockedAtLevel(m_selectedWeapon, _weaponLoadout);

	}

	/// <summary>
	/// Used as the popup close callback and after completion events; it updates the panel and then
	/// the containers.
	/// </summary>
	public void RefreshUpgradeScreen(){
		
		ShowScanLineEffect();
		WeaponLoadout _weaponLoadout = m_playerProfile.GetWeaponLoadoutForKey(ParentManager.m_uiManagerRef.m_selectedKey);
		
		int _weaponLockOnLevel = ParentManager.m_uiManagerRef.GetWeaponLockedAtLevel(m_selectedWeapon, _weaponLoadout);
		if(iPanel){
			string _minalt = ParentManager.m_uiManagerRef.GetVehicleGroupForWeapon( ParentManager.m_uiManagerRef.m_WeaponGrpSelected) == eVehicleType.HIGHALTITUDE ? "HIGH ALTITUDE" : "LOW ALTITUDE";
			iPanel.SetText("Altitude",_minalt);
			iPanel.SetText("Name", I2.Loc.ScriptLocalization.Get(m_selectedWeapon.Name));
			iPanel.SetText("Power",SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color,"POWER "+m_selectedWeapon.ThreatRating) + "/"+SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(m_selectedWeapon.Key).GetTotalThreatRatingForWeapon().ToString());
			m_StarRating.SetRating(m_selectedWeapon.ThreatRating);
		}

		for(int i=0;i<m_upgradeContainers.Count;i++){
			// The test does not depend on i: when the lock level changed, every container is left
			// to AnimateDisableImg.
			if(m_WeaponLevelLockOnEnabling==_weaponLockOnLevel){
				SetUpgradeContainers(i);
			}
		}
		
		
	}

	/// <summary>
	/// Redraws one existing container with the same rules as SetupUpgrades, and also refreshes the
	/// stars and the threat rating text.
	/// </summary>
	void SetUpgradeContainers(int index){
		WeaponLoadout _weaponLoadout = m_playerProfile.GetWeaponLoadoutForKey(ParentManager.m_uiManagerRef.m_selectedKey);

		int _weaponLockOnLevel = ParentManager.m_uiManagerRef.GetWeaponLockedAtLevel(m_selectedWeapon, _weaponLoadout);
		
		SetupWeaponStars();
		
		// Reloaded so the values below include any upgrade applied since the last draw.
		m_selectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(ParentManager.m_uiManagerRef.m_selectedKey, _weaponLoadout.WeaponUpgrades.AllUpgrades);
		m_threatRating.text = m_selectedWeapon.ThreatRating.ToString();

		UpgradeStoreContainer _upstoreContainer = m_upgradeContainers[index];
		if(null != _upstoreContainer)
		{
			_upstoreContainer.m_upgradeCont.gameObject.SetActive(true);
			_upstoreContainer.m_skipTimerCont.gameObject.SetActive(false);
			_upstoreContainer.m_gatedCont.gameObject.SetActive(false);
			_upstoreContainer.m_maxedCont.gameObject.SetActive(false);
			_upstoreContainer.m_DisableImg.SetActive(false);
			_upstoreContainer.m_upgradeChangeContainer.gameObject.SetActive(false);
			
			string currentUpgradeIndex = _weaponLoadout.WeaponUpgrades.AllUpgrades[(int)_upstoreContainer.m_myType];
			
			UpgradeContainer _currUpgrade = null;
			int _upgradeIndex = -1;
			UpgradeContainer _nextUpgrade = null;
			if(currentUpgradeIndex != string.Empty && currentUpgradeIndex != null)
			{
				_currUpgrade = m_selectedWeapon.GetUpgrade(_upstoreContainer.m_myType, currentUpgradeIndex);
				_upgradeIndex = m_selectedWeapon.GetWeaponUpgradeIndex(_upstoreContainer.m_myType, currentUpgradeIndex);
				if(_upgradeIndex < m_selectedWeapon.GetWeaponUpgrades(_upstoreContainer.m_myType).m_upgradeData.Count - 1)
				{
					_nextUpgrade = m_selectedWeapon.GetWeaponUpgrade(_upstoreContainer.m_myType, _upgradeIndex+1);
				}
				
				if(_nextUpgrade != null)
				{
					_upstoreContainer.m_crUvalue.text = string.Empty+ParentManager.m_uiManagerRef.GetUpgradeUIValues(_currUpgrade.UpgradeValue, _upstoreContainer.m_myType);
					
					_upstoreContainer.m_nextUValue.text =" "+ ParentManager.m_uiManagerRef.GetUpgradeUIValues(_nextUpgrade.UpgradeValue, _upstoreContainer.m_myType);
					
					_upstoreContainer.m_txtUpgrade.color = SingletonManager<ColorManager>.Get.Green_Color;
					
					_upstoreContainer.m_affectValue.color = SingletonManager<ColorManager>.Get.Green_Color;
					
					_upstoreContainer.m_affectValue.text = "+"+_nextUpgrade.ThreatRatingUpgrade;
					
					//check the gated stats
					if(_weaponLockOnLevel <= _currUpgrade.Index)
					{
						_upstoreContainer.m_upgradeCont.gameObject.SetActive(false);
						_upstoreContainer.m_txtGated.color = SingletonManager<ColorManager>.Get.Grey_Color;
						_upstoreContainer.m_gatedCont.gameObject.SetActive(true);
						_upstoreContainer.m_DisableImg.SetActive(true);
					}
				}
				else
				{
					SetUpgradeToMax(_upstoreContainer,_currUpgrade);
				}
			}
			else
			{
				_nextUpgrade = m_selectedWeapon.GetWeaponUpgrade(_upstoreContainer.m_myType, _upgradeIndex+1);
				_upstoreContainer.m_crUvalue.text = string.Empty+ParentManager.m_uiManagerRef.GetUpgradeUIValues(m_selectedWeapon.GetPropertyEffectedByUpgrade(_upstoreContainer.m_myType), _upstoreContainer.m_myType);
				
				_upstoreContainer.m_nextUValue.text =" "+ ParentManager.m_uiManagerRef.GetUpgradeUIValues(_nextUpgrade.UpgradeValue, _upstoreContainer.m_myType);
				
				_upstoreContainer.m_txtUpgrade.color = SingletonManager<ColorManager>.Get.Green_Color;
				
				_upstoreContainer.m_affectValue.color = SingletonManager<ColorManager>.Get.Green_Color;
				
				_upstoreContainer.m_affectValue.text = "+"+_nextUpgrade.ThreatRatingUpgrade;
			}
			
			
			//setup the upgrade level
			for(int i=0; i<_upstoreContainer.m_upgradeLevelIndication.Length; i++)
			{
				_upstoreContainer.m_upgradeLevelIndication[i].gameObject.SetActive(false);
			}		
			
			int currentLevel = ParentManager.m_uiManagerRef.GetUpgradeLevel(m_selectedWeapon, _weaponLoadout, _upstoreContainer.m_myType);
			
			for(int i=0; i<m_selectedWeapon.GetWeaponUpgrades(_upstoreContainer.m_myType).m_upgradeData.Count; i++)
			{
				_upstoreContainer.m_upgradeLevelIndication[i].gameObject.SetActive(true);
				if(i <= currentLevel)
				{
					_upstoreContainer.m_upgradeLevelIndication[i].color = SingletonManager<ColorManager>.Get.Green_Color;
				}
				else
				{
					_upstoreContainer.m_upgradeLevelIndication[i].color = SingletonManager<ColorManager>.Get.White_Color;
				}
			}
		}
		HandlePendingUpgrade(_upstoreContainer);
	}


	/// <summary>
	/// Records the property, sends the analytics event and opens the upgrade popup from the right
	/// for this weapon and property with "Store" as the source; closing it refreshes the screen.
	/// </summary>
	public void OnUpgradeSelected(eUprgradableProps _prop)
	{
	    WeaponLoadout _weaponLoadout = m_playerProfile.GetWeaponLoadoutForKey(ParentManager.m_uiManagerRef.m_selectedKey);
		int _weaponLockOnLevel = ParentManager.m_uiManagerRef.GetWeaponLockedAtLevel(m_selectedWeapon, _weaponLoadout);

		m_selectedUpgrade = _prop;
	     SendRGAforUpgrade();
		
		WeaponUpgradePopup _weaponUpgrade = (WeaponUpgradePopup)PopupController.Instance.ActivatePopup("WeaponUpgradePopup", null, SlideFrom.RIGHTSIDE);
		_weaponUpgrade.SetPopupInfo(m_selectedWeapon.Key, _prop,"Store");
		_weaponUpgrade.OnClosed = RefreshUpgradeScreen;
	}

	void UpgradeSkipTimerComplete()
	{
		// The running timer's key, without its notification type, splits into weapon key, upgrade
		// key and property name, the order HandlePendingUpgrade builds it in.
		string _strKey = LocalPushNotificationManager.Instance.GetKeyRemovingLPNtype(AsyncController.Instance.m_timeManager.Current.m_key);
		string[] _keyArray = _strKey.Split(',');
		
		// Enum.Parse throws if the third part is not an eUprgradableProps member name.
		eUprgradableProps _prop = (eUprgradableProps)System.Enum.Parse(typeof(eUprgradableProps),_keyArray[2]);
		
		// Moves the upgrade from pending to applied before refreshing, so the redraw reads the new
		// loadout.
		SingletonManager<GlobalManager>.Get.m_playerProfile.RemovePendingUpgradeKeyForWeapon(_keyArray[0],_keyArray[1],_prop);
		SingletonManager<GlobalManager>.Get.m_playerProfile.SetUpgradeKeyForWeapon(_keyArray[0],_keyArray[1],_prop);
		if(m_selectedWeapon != null && m_selectedWeapon.Key == _keyArray[0])
		{
			RefreshUpgradeScreen();
		}
	}

	/// <summary>
	/// For a pending upgrade on this property, builds the id "type|weaponKey,upgradeKey,property",
	/// starts the container's countdown and registers a timer with the same id that calls the UI
	/// manager's WeaponUpgradeComplete after the upgrade's TimeInSeconds.
	/// </summary>
	void HandlePendingUpgrade(UpgradeStoreContainer _container)
	{
		WeaponLoadout _weaponLoadout = m_playerProfile.GetWeaponLoadoutForKey(m_selectedWeapon.Key);
		// Pending upgrades use the same per-property index layout as applied upgrades.
		string currentUpgradeIndex = _weaponLoadout.PendingWeaponUpgrades.AllUpgrades[(int)_container.m_myType];

		if(currentUpgradeIndex != null && string.Empty != currentUpgradeIndex)
		{
			string _inString = m_selectedWeapon.Key+","+currentUpgradeIndex+","+_container.m_myType.ToString();

			_container.SetupTimer(LocalPushNotificationManager.Type.Weapon+"|"+_inString, 
			                      m_selectedWeapon.GetUpgrade(_container.m_myType, currentUpgradeIndex).TimerAndSkip.TimeInSeconds );
			
			AsyncController.Instance.m_timeManager.RegisterTimeEvent(LocalPushNotificationManager.Type.Weapon+"|"+_inString,new Timeobject.TimeOverDelegate(ParentManager.m_uiManagerRef.WeaponUpgradeComplete),TimerManager.eUnitType.SECONDS,(float)m_selectedWeapon.GetUpgrade(_container.m_myType, currentUpgradeIndex).TimerAndSkip.TimeInSeconds,false);
		}
	}

	/// <summary>
	/// Shows only the maxed panel and the disable overlay, keeps the current value and blanks the
	/// next value.
	/// </summary>
	void SetUpgradeToMax(UpgradeStoreContainer _container, UpgradeContainer _currUpgrade)
	{
		_container.m_upgradeCont.gameObject.SetActive(false);
		_container.m_skipTimerCont.gameObject.SetActive(false);
		_container.m_gatedCont.gameObject.SetActive(false);
		_container.m_maxedCont.gameObject.SetActive(true);
		_container.m_DisableImg.SetActive(true);
		_container.m_txtMaxed.color = SingletonManager<ColorManager>.Get.Green_Color;
		_container.m_upgradeChangeContainer.gameObject.SetActive(false);
		_container.m_crUvalue.text = string.Empty+ParentManager.m_uiManagerRef.GetUpgradeUIValues(_currUpgrade.UpgradeValue, _container.m_myType);
		_container.m_nextUValue.text = string.Empty;
	}

	/// <summary>
	/// Builds the "Upgrade_Menu" analytics event with the weapon key, chosen property, altitude
	/// code, the player's last mission details and "Store" as the source.
	/// </summary>
	void SendRGAforUpgrade(){
		RGAEvent _RGAevent = new RGAEvent();
		_RGAevent.EventName = "Upgrade_Menu";
		_RGAevent.Param_0 = "Weapon";
		_RGAevent.Param_1 = m_selectedWeapon.Key;
		_RGAevent.Param_2 = m_selectedUpgrade.ToString();
		// HA or LA depends on the vehicle group of the weapon's own type.
		if(ParentManager.m_uiManagerRef.GetVehicleGroupForWeapon(m_selectedWeapon.MyType) == eVehicleType.HIGHALTITUDE){
			_RGAevent.Param_3 = "HA";
		}
		else{
			_RGAevent.Param_3 = "LA";
		}
		_RGAevent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
		_RGAevent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
		_RGAevent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
		_RGAevent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
		_RGAevent.Param_9 = "Store";
		_RGAevent.SendEvent();
	}
}
