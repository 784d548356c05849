/*
 * One row of a mini loadout panel, standing for a single upgradable weapon property. Setting
 * WeaponUpgradeData names the row and fills it with child MiniloadoutUpgradeBtnTemplate buttons,
 * reusing ones already created. Initialize then works out the row's status from the parent
 * controller's loadout and starts the attention tween if an upgrade is open. Each property setter
 * has UI side effects: status drives button state, and button state picks the sprite. While
 * enabled, the row listens to MessageManagerScript broadcasts to recompute status, toggle the
 * tween and deselect itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class MiniloadoutWeaponUpgrade : MonoBehaviour
{
	public Button m_upgradeBtn;
	public Image m_weaponUpgradeBtnImage;
	/// <summary>
	/// Lookup table for GetBtnStateImage, where the first entry matching a state wins.
	/// </summary>
	public List<WeaponUpgradeButtonState> m_weaponUpgradeStates;
	public DG.Tweening.DOTweenAnimation m_whiteCTAForUpgradeBtn;
	public Image m_whiteCTAImage;

	private bool m_upgradeIsSelected = false;
	/// <summary>
	/// Setting this switches the highlight through OnUpgradeSelected. The backing field is also
	/// written directly by SetSelectedUpgradeUI and SetNormalUpgradeUI.
	/// </summary>
	public bool UpgradeSelected {
		get {
			return m_upgradeIsSelected;
		}

		set {
			m_upgradeIsSelected = value;
			OnUpgradeSelected (m_upgradeIsSelected);
		}
	}

	public Image m_upgradeBG;
	public Color m_normalUpgradeBGColor;
	public Color m_normalUpgradeTextColor;
	public Color m_selectedUpgradeBGColor;
	public Color m_selectedUpgradeTextColor;
	public GameObject m_selectedUpgradeImageIcon;
	public Text m_upgradeName;

	[HideInInspector]
	private WeaponUpgrades m_weaponUpgrade;
	/// <summary>
	/// The setter runs OnWeaponUpgradeDataSet, which reads m_parentGO.m_uiManagerRef, so m_parentGO
	/// must be assigned before this property.
	/// </summary>
	public WeaponUpgrades WeaponUpgradeData {
		get {
			return m_weaponUpgrade;
		}

		set {
			m_weaponUpgrade = value;
			OnWeaponUpgradeDataSet ();
		}
	}

	[HideInInspector]
	public MiniloadoutWeaponUpgradeController m_parentGO;
	private UpgradeBtnState m_weaoponUpgradeBtnState;
	/// <summary>
	/// The setter swaps the button sprite at once through SwitchButtonState.
	/// </summary>
	public UpgradeBtnState WeaponUpgradeBtnState
	{
		get {
			return m_weaoponUpgradeBtnState;
		}

		set {
			m_weaoponUpgradeBtnState = value;
			SwitchButtonState (); 
		}
	}

	public GameObject m_upgradeBtnParentPanel;
	public GameObject m_upgradeBtnTemplate;
	/// <summary>
	/// Pooled child buttons, read by index in step with m_weaponUpgrade.m_upgradeData. The parent
	/// controller also reads them to place its divider.
	/// </summary>
	public List<GameObject> m_allUpgradeData = new List<GameObject> ();
	private List<MiniloadoutUpgradeBtnTemplate> m_refBtnTemplates = new List<MiniloadoutUpgradeBtnTemplate> ();

	private UpgradeState m_currentUpgradeStatus;
	/// <summary>
	/// Available makes the button interactable and Deselected. NotAvailable disables it, stops the
	/// tween and shows the NotAvailable sprite. Any other value, such as Pending, changes nothing
	/// here.
	/// </summary>
	public UpgradeState CurrentUpgradeStatus {
		get {
			return m_currentUpgradeStatus;
		}

		set {
			m_currentUpgradeStatus = value;
			CurentUpgradeStatusModified ();
		}
	}

	/// <summary>
	/// These subscriptions are undone in OnDisable, so disabled rows ignore broadcasts.
	/// </summary>
	void OnEnable()
	{
		MessageManagerScript.RefreshToUnlockUpgrades += SetUpgradeBtnState;
		MessageManagerScript.ActivateUpgradeTweenAnimation += StartStopUpgradeTween;
		MessageManagerScript.RefreshAllUpgradeButtons += ChangeStateToDeselected;
		MessageManagerScript.RefreshTweenUpgradeAnimation += StartStopUpgradeTween;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void CurentUpgradeStatusModified()
	{
		switch (m_currentUpgradeStatus) {
		case UpgradeState.Available:
			UpgradeBtnIntereactable (true);
			WeaponUpgradeBtnState = UpgradeBtnState.Deselected;
			break;
		case UpgradeState.NotAvailable:
			UpgradeBtnIntereactable (false);
			StartStopUpgradeTween (false);
			WeaponUpgradeBtnState = UpgradeBtnState.NotAvailable;
			break;
		}
	}

	void UpgradeBtnIntereactable(bool _yesNo)
	{
		if (_yesNo) {
			m_upgradeBtn.interactable = true;
		} else {
			m_upgradeBtn.interactable = false;
		}
	}

	void SwitchButtonState()
	{
		// If the state has no entry in m_weaponUpgradeStates, the sprite becomes null.
		m_weaponUpgradeBtnImage.sprite = GetBtnStateImage (m_weaoponUpgradeBtnState);
		switch (m_weaoponUpgradeBtnState) {
		case UpgradeBtnState.Selected:
			break;
		case UpgradeBtnState.Deselected:
			break;
		case UpgradeBtnState.NotAvailable:
			break;
		}
	}

	Sprite GetBtnStateImage(UpgradeBtnState _btnState)
	{
		for (int i = 0; i < m_weaponUpgradeStates.Count; i++) {
			if (m_weaponUpgradeStates [i].m_btnState == _btnState) {
				return m_weaponUpgradeStates [i].m_btnStateImage;
			}
		}
		return null;
	}

	void OnUpgradeSelected(bool _upgradeSelected)
	{
		if (_upgradeSelected) {
			SetSelectedUpgradeUI ();
		} else {
			SetNormalUpgradeUI ();
		}
	}

	void SetSelectedUpgradeUI()
	{
		// Writes the field directly rather than through UpgradeSelected, which would call back
		// into this method.
		m_upgradeIsSelected = true;
		m_selectedUpgradeImageIcon.gameObject.SetActive (true);
		m_upgradeName.color = m_selectedUpgradeTextColor;
		m_upgradeBG.color = m_selectedUpgradeBGColor;
	}

	void SetNormalUpgradeUI()
	{
		m_upgradeIsSelected = false;
		m_selectedUpgradeImageIcon.gameObject.SetActive (false);
		m_upgradeName.color = m_normalUpgradeTextColor;
		m_upgradeBG.color = m_normalUpgradeBGColor;
	}

	void OnWeaponUpgradeDataSet()
	{	
		m_upgradeName.text = m_parentGO.m_uiManagerRef.GetUpgradeName(m_weaponUpgrade.MyType);
		for (int i = 0; i < m_weaponUpgrade.m_upgradeData.Count; i++) {
			// The pool grows only while it holds fewer objects than there are data entries. For
			// example, with 3 pooled and 5 entries, objects are added on the first two iterations,
			// so m_allUpgradeData[i] exists for every i. Extra pooled objects beyond the data are
			// left as they are.
			if (m_allUpgradeData.Count < m_weaponUpgrade.m_upgradeData.Count) {
				GameObject go = Instantiate (m_upgradeBtnTemplate)as GameObject;
				go.transform.SetParent (m_upgradeBtnParentPanel.transform, false);
				go.GetComponent<RectTransform> ().localScale = Vector3.one;
				go.name = m_weaponUpgrade.m_upgradeData [i].Key;
				m_allUpgradeData.Add (go);
			}

			// Each child gets its references before Initialize. Objects without the component are
			// skipped.
			MiniloadoutUpgradeBtnTemplate templateScript = m_allUpgradeData [i].GetComponent<MiniloadoutUpgradeBtnTemplate> ();
			if (templateScript) {
				templateScript.m_parentGO = this;
				templateScript.m_upgradeData = m_weaponUpgrade.m_upgradeData [i];
				templateScript.m_uiManagerRef = m_parentGO.m_uiManagerRef;
				templateScript.Initialize ();
				m_refBtnTemplates.Add (templateScript);
			}
		}
	}

	public void OnUpgradeBtnClicked()
	{
		// This broadcast first clears selection on every listening row, this one included. Only if
		// a child upgrade can be picked does the row stop the tweens, announce its type and mark
		// itself selected.
		MessageManagerScript.RefreshAndDeactiveSelectedUpgradeBtns ();
		if(CheckAndSelectAvailUpgrade ())
		{
			MessageManagerScript.StartStopTweenUpgradeAnimation (false);
			MessageManagerScript.OnUpgradeButtonSeletced (WeaponUpgradeData.MyType);
			if (m_currentUpgradeStatus != UpgradeState.NotAvailable) {
				WeaponUpgradeBtnState = UpgradeBtnState.Selected;
				UpgradeSelected = true;
			}
		}
	}

	bool CheckAndSelectAvailUpgrade()
	{
		// Scans the children in list order and clicks only the first that is Available or Pending.
		// Returns false when there is none, so the click leaves this row deselected.
		for (int i = 0; i < m_refBtnTemplates.Count; i++) 
		{
			if (m_refBtnTemplates [i].CurrentUpgradeStatus == UpgradeState.Available || m_refBtnTemplates [i].CurrentUpgradeStatus == UpgradeState.Pending) {
				m_refBtnTemplates [i].OnUpgradeBtnClick ();
				return true;
			}
		}
		return false;
	}

	void ChangeStateToDeselected(eUprgradableProps property)
	{
		// Each reset happens only if it is currently set, so rows that are already idle skip the
		// sprite and colour updates.
		if (m_weaoponUpgradeBtnState == UpgradeBtnState.Selected) {
			WeaponUpgradeBtnState = UpgradeBtnState.Deselected;
		}
		if (UpgradeSelected == true) {
			UpgradeSelected = false;
		}
	}

	void SetUpgradeBtnState()
	{
		// The locked level from UIManager picks the child entry whose Index equals it. The entry
		// is NotAvailable when the loadout's current upgrade for this property (AllUpgrades
		// indexed by MyType) equals that entry's Key. For example, with index 2, entry 2 is
		// checked: if its Key is already applied the status is NotAvailable, otherwise Available.
		// If no entry matches, the status stays unchanged.
		int index = m_parentGO.m_uiManagerRef.GetWeaponLockedAtLevel (SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey (m_parentGO.WeaponLoadOutForUpgrades.WeaponKey), m_parentGO.WeaponLoadOutForUpgrades);
		for (int i = 0; i < m_weaponUpgrade.m_upgradeData.Count; i++)
		{
			if (m_weaponUpgrade.m_upgradeData [i].Index == index) 
			{
				if (m_parentGO.WeaponLoadOutForUpgrades.WeaponUpgrades.AllUpgrades[(int)m_weaponUpgrade.MyType] == m_weaponUpgrade.m_upgradeData [i].Key || m_weaponUpgrade.m_upgradeData[i].Index < m_parentGO.m_uiManagerRef.GetWeaponLockedAtLevel (SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey (m_parentGO.WeaponLoadOutForUpgrades.WeaponKey), m_parentGO.WeaponLoadOutForUpgrades))
				{
					CurrentUpgradeStatus = UpgradeState.NotAvailable;}
				else
				{
					CurrentUpgradeStatus = UpgradeState.Available;
				}
				break;
			}
		}	
	}

	public void Initialize()
	{
		// Status must be recomputed first, because the tween check below reads it.
		SetUpgradeBtnState ();
		if (m_currentUpgradeStatus != UpgradeState.NotAvailable)
		{
			StartStopUpgradeTween (true);	
		}
	}

	/// <summary>
	/// Passing true shows the image and replays the tween from the start. Passing false acts only
	/// while the tween plays: it pauses, rewinds to the first frame and hides the image.
	/// </summary>
	void StartStopUpgradeTween(bool _startStop)
	{
		if (_startStop) {
			m_whiteCTAImage.enabled = true;
			m_whiteCTAForUpgradeBtn.DORestart ();
		} else if (m_whiteCTAForUpgradeBtn.tween.IsPlaying ()) 
		{
			m_whiteCTAForUpgradeBtn.DOPause ();
			m_whiteCTAForUpgradeBtn.DORewind ();
			m_whiteCTAImage.enabled = false;
		}
	}

	void OnDisable()
	{
		MessageManagerScript.ActivateUpgradeTweenAnimation -= StartStopUpgradeTween;
		MessageManagerScript.RefreshToUnlockUpgrades -= SetUpgradeBtnState;
		MessageManagerScript.RefreshAllUpgradeButtons -= ChangeStateToDeselected;
		MessageManagerScript.RefreshTweenUpgradeAnimation -= StartStopUpgradeTween;
	}
}
