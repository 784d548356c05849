using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Vault limit low pop up.
/// </summary>
public class VaultLimitLowPopUp : PopUp
{
	/// <summary>
	/// The m_upgrade locked container.
	/// </summary>
	public GameObject m_upgradeLockedContainer;
	/// <summary>
	/// The m_upgrade unlocked container.
	/// </summary>
	public GameObject m_upgradeUnlockedContainer;
	/// <summary>
	/// The m_upgrade button canvas grp.
	/// </summary>
	public CanvasGroup m_upgradeBtnCanvasGrp;
	/// <summary>
	/// The reference of mainscript
	/// </summary>
	private Mainscript m_mainScreiptRef;
	/// <summary>
	/// The m_intel amt to lose.
	/// </summary>
	public Text m_intelAmtToLose;

    /// <summary>
    /// Start this instance.
    /// </summary>
	private void Start ()
	{
		// Below level 3 the upgrade is locked. UpgradeBtnClickGoToBase checks the same threshold,
		// so both must change together.
		if (GlobalManager.Get.m_playerProfile.PlayerData.Level < 3) {
			m_upgradeBtnCanvasGrp.interactable = false;
			m_upgradeBtnCanvasGrp.alpha = 0.3f;
			m_upgradeLockedContainer.SetActive (true);
			m_upgradeUnlockedContainer.SetActive (false);
		} else {
			m_upgradeLockedContainer.SetActive (false);
			m_upgradeUnlockedContainer.SetActive (true);
		}
		// Looks the canvas up by name first, then by tag. If neither is found, the reference stays
		// null and the upgrade click does nothing.
		if (GameObject.Find ("Canvas")) {
			m_mainScreiptRef = GameObject.Find ("Canvas").GetComponent <Mainscript> ();
		} else if (GameObject.FindGameObjectWithTag ("Canvas")) {
			m_mainScreiptRef = GameObject.FindGameObjectWithTag ("Canvas").GetComponent <Mainscript> ();
		}
	}
    /// <summary>
    /// Closes the pop up.
    /// </summary>
	public void ClosePopUp ()
	{
		PopupController.Instance.DeactivatePopup ();
	}

    /// <summary>
    /// Upgrades the btn click go to base.
    /// </summary>
	public void UpgradeBtnClickGoToBase ()
	{
		if (m_mainScreiptRef && GlobalManager.Get.m_playerProfile.PlayerData.Level >= 3) {
			// Closes this popup before switching to the base screen and its economy upgrade state.
			ClosePopUp ();
			m_mainScreiptRef.SwitchState ("UGUIPlayerBase(New)", true, true, false);
			PlayerBaseUIController._Instance.GotoUpgradeState (BASECURRENTUPGRADE.ECONOMY);
		}
	}

    /// <summary>
    /// Sets the intel lost amount.
    /// </summary>
    /// <param name="_intelToLose">Intel to lose.</param>
	public void SetIntelLostAmount (int _intelToLose)
	{
		m_intelAmtToLose.text = _intelToLose.ToString ();
	}
}
