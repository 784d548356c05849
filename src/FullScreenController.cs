/*
 * Shows the full-screen detail view for the weapon key selected in the UI manager, filling the
 * text panels and loading a 3D preview. OnEnable runs SetupScreen, which looks up the weapon data,
 * starts the LoadMesh coroutine when a model name exists, and works out the power to show. A
 * bought weapon shows its rating with the player's loadout upgrades applied, and any other weapon
 * shows its base rating. OnDisable restores the labels that SetupScreen may hide, so each enable
 * starts from the same visible state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utils;
using UnityEngine;
using UnityEngine.UI;

public class FullScreenController : StoreUIController
{
    public Text m_name;
    public Text m_threatRating;
    public Text m_desc;
    public Text m_halaText;
    public Text m_weaponName;
    public Text m_totalThreatRating;
    public GameObject m_haImage;
    public GameObject m_laImage;
    public GameObject m_maxThreatlabel;
    public GameObject m_maxedThreatlabel;

    public SwipeAndRotate m_swipeScript = null;
    public InformationPanel iPanel;
    

    /// <summary>
    /// Set by SetupScreen and read later by the LoadMesh coroutine for the model name and key, so
    /// it must be assigned before the coroutine starts.
    /// </summary>
    private WeaponData m_selectedWeapon;

    public override void OnEnable()
    {
        base.OnEnable();

        SetupScreen();
    }

    public override void OnDisable()
    {
        // Undoes the hiding done for a weapon at minimum upgrade level 5, so the next weapon
        // opened does not inherit the maxed layout.
        this.m_haImage.SetActive(true);
        this.m_laImage.SetActive(true);
        this.m_totalThreatRating.gameObject.SetActive(true);
        this.m_maxThreatlabel.SetActive(true);
        this.m_maxedThreatlabel.SetActive(false);

        base.OnDisable();
    }

    void SetupScreen()
    {
        var wn = ParentManager.m_uiManagerRef.m_selectedKey;
        // With no selected key nothing is refreshed, and the texts keep whatever was shown before.
        if (wn != null)
        {

            m_selectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(wn);

            // A null or empty model name skips the preview load, but the texts below are still
            // filled.
            if (m_selectedWeapon.ModelName != null && m_selectedWeapon.ModelName != string.Empty)
            {
                // Load Asset happens here
                base.StartCoroutine(this.LoadMesh());
            }
            int Threatrating = 0;

            if (SingletonManager<GlobalManager>.Get.m_playerProfile.IsWeaponBought(wn))
            {
                int minLevel = ParentManager.m_uiManagerRef.GetMinUpgradeLevelForWeapon(wn);
                WeaponLoadout weaponLoadout = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey(m_selectedWeapon.Key);
                var tRating = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(wn, weaponLoadout.WeaponUpgrades.AllUpgrades);
                Threatrating = tRating.ThreatRating;

                // At minimum upgrade level 5 the total threat rating and max label are swapped for
                // the maxed label.
                if (minLevel == 5)
                {
                    this.m_totalThreatRating.gameObject.SetActive(false);
                    this.m_maxThreatlabel.SetActive(false);
                    this.m_maxedThreatlabel.SetActive(true);
                }
            }
            else
            {
                Threatrating = m_selectedWeapon.ThreatRating;
            }
            this.m_desc.text = I2.Loc.ScriptLocalization.Get(m_selectedWeapon.WeaponDesc);
            if (iPanel)
            {
                // Any vehicle group other than HIGHALTITUDE is shown as LOW ALTITUDE.
                var name = ParentManager.m_uiManagerRef.GetVehicleGroupForWeapon(ParentManager.m_uiManagerRef.m_WeaponGrpSelected) == eVehicleType.HIGHALTITUDE ? "HIGH ALTITUDE" : "LOW ALTITUDE";
                this.iPanel.SetText("Altitude", name);

                this.iPanel.SetText("Title", "WEAPONS > " + this.ParentManager.m_uiManagerRef.m_WeaponGrpSelected.ToString().ToUpper());
                this.iPanel.SetText("Name", I2.Loc.ScriptLocalization.Get(m_selectedWeapon.Name));

                // Only the "POWER n" part is colored white; for example, a current rating of 40
                // and a total of 100 give "POWER 40" followed by "/100".
                this.iPanel.SetText("Power", SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color, "POWER " + Threatrating.ToString()) + "/" + m_selectedWeapon.GetTotalThreatRatingForWeapon().ToString());
            }
        }
    }

    IEnumerator LoadMesh()
    {
        // Input on the parent canvas is blocked while the asynchronous load runs and is restored
        // once the request yields.
        ParentManager.GetComponent<CanvasGroup>().interactable = false;

        string _path = "Prefabs/GameObjects/UI/"+m_selectedWeapon.ModelName;
        ResourceRequest _req = UtilityClass.LoadAsync(_path, typeof(GameObject));
        yield return _req;
        ParentManager.GetComponent<CanvasGroup>().interactable = true;
        GameObject _3d = (GameObject)Instantiate((GameObject)_req.asset);
        // The instance is named after the weapon key and placed at the anchor's origin with a
        // fixed rotation and a rotate component at speed 20.
        _3d.name = m_selectedWeapon.Key;
        _3d.transform.SetParent(m_modelAnchor.transform);

        _3d.transform.localPosition = Vector3.zero;
        _3d.transform.rotation = Quaternion.Euler(
            new Vector3( 288 , 177 , 84 ) );
        _3d.AddComponent<rotate>();
        _3d.GetComponent<rotate>().m_fSpeed = 20.0F;

        // When a swipe script is assigned, it is pointed at the new instance so that swiping acts
        // on it.
        if (null != m_swipeScript)
        {
            m_swipeScript.m_3DGOToRotate = _3d;
        }
    }

    public override void OnDone()
    {
        base.OnDone( );
    }
}
