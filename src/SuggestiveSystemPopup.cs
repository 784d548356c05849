/*
 * Suggests either an upgrade or a weapon. SetPopupInfo shows one of two containers with its
 * localized text. For weapons, it also turns on the Bomb or AMR image and fills the class name
 * from GlobalManager.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SuggestiveSystemPopup : PopUp
{
    private UIManager m_uiManagerRef;

    public GameObject m_UpgradeContainer;
    public GameObject m_WeaponContainer;

    public Image m_WeaponBombImage;
    public Image m_WeaponAMRImage;
    public Text m_WeaponName;

    public Text m_contentForPopup;

    public override void Awake()
    {
        base.Awake();
        // Needs a scene object named UIManager that carries a UIManager component when the popup
        // wakes.
        m_uiManagerRef = GameObject.Find("UIManager").GetComponent<UIManager>();
    }


    public override void Start()
    {
        base.Start();
    }

    public void CloseCurrentPopup()
    {
        AudioController.Instance.PlayUISound("close");
            PopupController.Instance.DeactivatePopup();
    }

    /// <summary>
    /// Runs the OnBackKey handler, if one is set, before closing.
    /// </summary>
    private void ClosePop(GameObject _ob)
    {
        if (OnBackKey != null)
        {
            OnBackKey();
        }
        Close();
    }

    public void SetPopupInfo(bool isUpgradeWarning, TypeInfoScript.WeaponGroup type = TypeInfoScript.WeaponGroup.Bomb)
    {
        if(isUpgradeWarning)
        {
            m_UpgradeContainer.SetActive(true);
            m_WeaponContainer.SetActive(false);

            m_contentForPopup.text = ScriptLocalization.Get("key_Upgraderecommended");
        }
        else
        {
            // Both images are hidden first so a reused popup does not keep the previous weapon's
            // image.
            m_WeaponBombImage.gameObject.SetActive(false);
            m_WeaponAMRImage.gameObject.SetActive(false);

            m_UpgradeContainer.SetActive(false);
            m_WeaponContainer.SetActive(true);

            m_contentForPopup.text = ScriptLocalization.Get("key_Weaponrecommended");

            // A group other than Bomb or AMR leaves both images hidden, but the weapon name is
            // still set.
            if (type == TypeInfoScript.WeaponGroup.Bomb)
            {
                m_WeaponBombImage.gameObject.SetActive(true);
            }
            else if (type == TypeInfoScript.WeaponGroup.AMR)
            {
                m_WeaponAMRImage.gameObject.SetActive(true);
            }

            m_WeaponName.text = SingletonManager<GlobalManager>.Get.GetWeaponClassNameByWeaponGroup(type);
        }
    }
}
