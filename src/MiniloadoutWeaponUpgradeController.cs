/*
 * Builds and drives the rows of weapon upgrades for one loadout, plus a divider that marks the
 * next unlock level. Assigning WeaponLoadOutForUpgrades refreshes the maxed flag, then creates or
 * reuses one MiniloadoutWeaponUpgrade row per upgradable property of the weapon and hides leftover
 * rows. Each row is linked to this controller before it receives its data. After the frame ends,
 * the divider is hidden or slid to the button at the locked level, and the same repositioning runs
 * on every RefreshToUnlockUpgrades event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniloadoutWeaponUpgradeController : MonoBehaviour {

	public bool m_allUpgradesAreMaxed = false;
	[HideInInspector]
	public UIManager m_uiManagerRef;
	public GameObject m_weaponUpgradeParentContainer;
	public GameObject m_weaponUpgradeTemplate;

	/// <summary>
	/// A pool reused across loadout assignments. It never shrinks, and surplus rows are
	/// deactivated.
	/// </summary>
	private List<GameObject> m_allUpgrades = new List<GameObject> ();

	private WeaponLoadout m_weaponLoadout;
	public WeaponLoadout WeaponLoadOutForUpgrades {
		get {
			return m_weaponLoadout;
		}

		set {
			m_weaponLoadout = value;
			OnWeaponLoadOutSet ();
		}
	}
	public Transform m_DividerRef;

	// Use this for initialization
	void Start ()
	{
		MessageManagerScript.RefreshToUnlockUpgrades += UnlockedNextUpgradeLevel;
	}

	void Initialize()
	{
		m_allUpgradesAreMaxed = m_uiManagerRef.CheckForMaxedUpgrade (WeaponLoadOutForUpgrades);
	}

	/// <summary>
	/// Uses the first row's buttons as reference positions, so it needs at least one row and an
	/// index inside that row's button list. For example, with 5 buttons, index 4 hides the divider
	/// and index 2 slides it 6.5 units right of button 2.
	/// </summary>
	void UnlockedNextUpgradeLevel()
	{
			int index = m_uiManagerRef.GetWeaponLockedAtLevel (SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey (m_weaponLoadout.WeaponKey), m_weaponLoadout);
			MiniloadoutWeaponUpgrade upgrade = m_allUpgrades [0].GetComponent<MiniloadoutWeaponUpgrade> ();
			if (upgrade.m_allUpgradeData.Count-1 == index) {
				m_DividerRef.gameObject.SetActive(false);
				return;
			}
			m_DividerRef.gameObject.SetActive (true);
			SetDividerPosition (upgrade.m_allUpgradeData [index].transform.position,6.5f);
	}

	void OnDestroy()
	{
		MessageManagerScript.RefreshToUnlockUpgrades -= UnlockedNextUpgradeLevel;
	}

	void OnWeaponLoadOutSet()
	{
		Initialize();
		WeaponData weaponData = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(m_weaponLoadout.WeaponKey);
		List<eUprgradableProps> allTypes = weaponData.GetAllPropertyTypesForWeapon ();
		for (int j = 0; j < allTypes.Count; j++) {
				// Grows the pool only while it is shorter than the property list, so
				// m_allUpgrades[j] always exists.
				if (m_allUpgrades.Count < allTypes.Count) {
					GameObject go = Instantiate (m_weaponUpgradeTemplate)as GameObject;
					go.transform.SetParent (m_weaponUpgradeParentContainer.transform, false);
				go.GetComponent<RectTransform> ().localScale = Vector3.one;
					go.name = allTypes [j].ToString ();

				m_allUpgrades.Add (go);
				}

				m_allUpgrades [j].SetActive (true);
				MiniloadoutWeaponUpgrade upgradeScript = m_allUpgrades [j].GetComponent<MiniloadoutWeaponUpgrade> ();
				if (upgradeScript) {
					// The parent must be set before WeaponUpgradeData, whose setter reads the
					// parent's UIManager.
					upgradeScript.m_parentGO = this;
					upgradeScript.WeaponUpgradeData = weaponData.GetWeaponUpgrades (allTypes [j]);
				}
			upgradeScript.Initialize ();
			}
		for (int k = allTypes.Count; k < m_allUpgrades.Count; k++) {
			m_allUpgrades [k].SetActive (false);
		}
		StartCoroutine (MoveDivider ());
	}
	IEnumerator MoveDivider()
	{
		// Reads button positions only after the frame ends, once rows created in this pass have
		// been laid out.
		yield return new WaitForEndOfFrame ();
		UnlockedNextUpgradeLevel ();
	} 

	void SetDividerPosition(Vector3 position, float offset)
	{
		StartCoroutine (MoveTowards(position, offset));
	}

	IEnumerator MoveTowards(Vector3 position,float offset)
	{
		// Keeps the divider's own y and takes the target's x, plus the offset, and its z.
		Vector3 target = new Vector3 (position.x + offset, m_DividerRef.position.y , position.z);
		// Moves at 80 units per second until within 0.01, then snaps exactly. For example, 40
		// units away at 60 fps takes about 30 frames.
		while (Vector3.Distance (m_DividerRef.position, target) >= 0.01f) 
		{
			m_DividerRef.position = Vector3.MoveTowards (m_DividerRef.position, target, Time.deltaTime * 80.0f);
			yield return null;
		}
		m_DividerRef.position = target;
		StopCoroutine ("MoveTowards");
	}
}
