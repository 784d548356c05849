/*
 * Drives four small UI components: a wallet header, a weapon-class icon lookup, a scanline shader
 * effect and an upgrade-complete popup. WalletHeader fills its currency labels at Start and again
 * whenever MessageManagerScript raises its profile-refresh event. It reads the wallet and vault
 * limits from the GlobalManager singleton. WeaponScanline animates a shader mask offset over time
 * in a coroutine. WeaponUpgradeCompletePopup shows an upgraded weapon's icon, name and message,
 * and calls MessageManagerScript.WeaponVehicleUpgradeComplete from both of its close paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;
using Utils;

public class WalletHeader : MonoBehaviour {

    public Text m_lblMaxedForVault;
    public Text m_playerGrindCurrency;
    public Text m_playerPremiunCurrency;
    public Text m_playerIntel;

    private void Start()
    {
        SetAllUIInfo();
        // Subscribes only after the first fill; the matching unsubscribe in OnDestroy keeps the
        // static event from calling into a destroyed component.
        MessageManagerScript.RefreshPlayerProfileEventList += SetAllUIInfo;
    }

    private void Update ()
    {
	
	}

    private void OnDestroy()
    {
        MessageManagerScript.RefreshPlayerProfileEventList -= SetAllUIInfo;
    }

    public bool IsPlayerMaxIntelLimitReached()
    {
        // Vault capacity comes from the economy data for the profile's current economy upgrade
        // key. Equality counts as full, so 500 intel against a capacity of 500 returns true.
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency >= SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity)
        {
            return true;
        }
        return false;
    }
    
    private void SetAllUIInfo()
    {

        m_playerGrindCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToUnit();
        m_playerPremiunCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToUnit();
        m_playerIntel.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency.ToUnit();

        // The vault-full label follows the limit check on each refresh, so it hides again once
        // intel drops below capacity.
        if (IsPlayerMaxIntelLimitReached())
        {
            m_lblMaxedForVault.enabled = true;
        }
        else
        {
            m_lblMaxedForVault.enabled = false;
        }
    }
}

public class WeaponGrpIconsManager : MonoBehaviour {

    public Image[] m_arrWeaponClassIcon;
   
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Array order must match these cases, so m_arrWeaponClassIcon needs at least six entries.
    /// Groups not listed fall back to the missile icon at index 0.
    /// </summary>
    public Image GetWeaponClassIcon(TypeInfoScript.WeaponGroup Wpgrp)
    { 
        switch(Wpgrp)
        {
            case TypeInfoScript.WeaponGroup.Missile:
                  return m_arrWeaponClassIcon[0];
             
            case TypeInfoScript.WeaponGroup.Bomb:
                 return m_arrWeaponClassIcon[1];

            case TypeInfoScript.WeaponGroup.Machinegun:
                 return m_arrWeaponClassIcon[2];

            case TypeInfoScript.WeaponGroup.Cannon:
                 return m_arrWeaponClassIcon[3];

            case TypeInfoScript.WeaponGroup.Rocket:
                 return m_arrWeaponClassIcon[4];

            case TypeInfoScript.WeaponGroup.AMR:
                 return m_arrWeaponClassIcon[5];

            default:
                return m_arrWeaponClassIcon[0];
             
        }
    }
}

public class WeaponScanline : MonoBehaviour {
    float m_value = 0f;
    Material[] mat;
    public float m_timeinsec = 1f;
    float Min = 0.2f;
    float Max = 0.6f;
    void Start ()
    {
        m_value = 0f;
        // Only the materials on the first child's MeshRenderer are animated, and they start at
        // offset 0.
        mat = transform.GetChild(0).GetComponent<MeshRenderer>().materials;

        for (int i = 0; i < mat.Length; i++)
        {
            mat[i].SetFloat("_MaskOffset", m_value);
        }
    }

    public void IntiateScanlineEffect()
    {
        m_value = 0f;
        StartCoroutine(ShowScanline(Min,Max,m_timeinsec));
    }

    /// <summary>
    /// Runs two phases of equal length: min to max, then max to 0. With min 0.2, max 0.6 and
    /// duration 1, the offset is 0.4 halfway through phase one and 0.3 halfway through phase two.
    /// The timer advances after each yield, so each phase's first frame uses progress 0.
    /// </summary>
    IEnumerator ShowScanline(float min,float max,float duration)
    {
	   
        float timer = 0;
        
        while (timer < duration)
        {
            float progress = timer / duration;
            m_value = Mathf.Lerp(min, max, progress);
            for (int i = 0; i < mat.Length; i++)
            {
                mat[i].SetFloat("_MaskOffset", m_value);
            }
            yield return new WaitForEndOfFrame();
            timer += Time.deltaTime;
        } 
        timer = 0;
        while (timer < duration)
        {
            float progress = timer / duration;
            m_value =  Mathf.Lerp(max, 0, progress);
            for (int i = 0; i < mat.Length; i++)
            {
                mat[i].SetFloat("_MaskOffset", m_value);
            }
            yield return new WaitForEndOfFrame();
            timer += Time.deltaTime;
        }
    }
}

public class WeaponUpgradeCompletePopup : PopUp {

    public Text m_txtPopupHeader;
    public Image m_WeaponImage;
    public Text m_txtWeaponName;
    public Text m_txtPopupMsg;
   

    void Start()
    {
        base.Start();
    }

    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Runs the optional back-key callback before closing, then signals that the upgrade flow is
    /// complete.
    /// </summary>
    void ClosePop(GameObject _ob)
    {
        if (OnBackKey != null)
        {
            OnBackKey();
        }
        Close();
        MessageManagerScript.WeaponVehicleUpgradeComplete();
    }


    /// <summary>
    /// Closes through PopupController rather than Close(), but sends the same completion signal.
    /// </summary>
    public void CloseCurrentPopup()
    {
        PopupController.Instance.DeactivatePopup();
        MessageManagerScript.WeaponVehicleUpgradeComplete();
    }
	


    public void SetPopupInfo(string weaponkey,eUprgradableProps prop)
    {
        WeaponData dat = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(weaponkey);

        Sprite spr = null;
        // The icon path is the weapon's icon name plus "_Sideways" under the sideways icon folder.
        // If loading fails, the image sprite is left null.
        spr = UtilityClass.Load<Sprite>("UIIcons/WeaponsIconSideways/" + dat.IconName + "_Sideways");
        m_WeaponImage.sprite = spr != null ? spr : null;
        m_txtWeaponName.text = ScriptLocalization.Get(dat.Name);
        // The message key is "key_" plus the enum member's name, followed by the localized
        // upgraded text.
        m_txtPopupMsg.text =  ScriptLocalization.Get("key_"+prop) + " "+ScriptLocalization.Get("key_upgraded");

    }

}
