/*
 * Fills a tier-locked popup for one tier index. It loads the tier's image and icon by path, splits
 * the tier's localized name into two colored parts, and shows the previous tier's name from index
 * minus one. Tiers 2 and 3 also get mission texts. Each lookup sits in its own try block, so a
 * missing asset or tier logs an error and the remaining fields still fill.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TierLockedPopUp : PopUp
{
    public Color m_tierNamePart1Color;
    public Color m_tierNamePart2Color;

    public Image m_tierImage;
    public Image m_tierIcon;

    public Text m_tierName;
    public Text m_previousTierName;
    public Text m_tierMissions;
    public Text m_tierBossMissions;

    /// <summary>
    /// Number of leading characters that take the first color; the rest of the name takes the
    /// second.
    /// </summary>
    public int m_noOfCharToSplitForTierName = 3;

    #region Unity Methods
    void Start () {
		
	}
	#endregion

    #region Button Events
    public void SetPopUpInfo(int _tierIndex)
    {
        try
        {
            // The path is built from the index; for example, index 2 loads
            // TierInfoRelatedImages/Tier2_Image.
            m_tierImage.sprite = Utils.UtilityClass.Load<Sprite>("TierInfoRelatedImages/Tier" + _tierIndex + "_Image");
        }
        catch(Exception)
        {
            Debug.LogError("Image with name Tier" + _tierIndex + "_Image " + "not found in \\Assets\\Resources\\TierInfoRelatedImages");
        }

        try
        {
            m_tierIcon.sprite = Utils.UtilityClass.Load<Sprite>("TierInfoRelatedImages/Tier" + _tierIndex + "_Icon");
        }
        catch(Exception)
        {
            Debug.LogError("Image with name Tier" + _tierIndex + "_Icon " + "not found in \\Assets\\Resources\\TierInfoRelatedImages");
        }

        try
        {
            string tierName = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex).TierName);
            // Example: a name of ABCDEF with the default of 3 becomes ABC in the first color and
            // DEF in the second. A name shorter than the split length makes Substring throw, which
            // logs the not-found message and leaves the old text.
            string tierNamePart1 = tierName.Substring(0, m_noOfCharToSplitForTierName);
            string tierNamePart2 = tierName.Substring(m_noOfCharToSplitForTierName);
            m_tierName.text = SingletonManager<ColorManager>.Get.SetColor(m_tierNamePart1Color, tierNamePart1) 
                + SingletonManager<ColorManager>.Get.SetColor(m_tierNamePart2Color, tierNamePart2);
        }
        catch (Exception)
        {
            Debug.LogError("Tier data for tier index " + _tierIndex + " not found");
        }

        try
        {
            // For tier index 1 this looks up index 0.
            m_previousTierName.text = 
                ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex - 1).TierName);
        }
        catch (Exception)
        {
            Debug.LogError("Tier data for tier index " + (_tierIndex - 1) + " not found");
        }

        switch (_tierIndex)
        {
            // Tier 1, and any index other than 2 or 3, leaves both mission texts as they were.
            case 1:
                break;
            case 2:
                m_tierMissions.text = ScriptLocalization.Get("key_tier2missions");
                m_tierBossMissions.text = ScriptLocalization.Get("key_tier2bossMissions");
                break;
            case 3:
                m_tierMissions.text = ScriptLocalization.Get("key_tier3missions");
                m_tierBossMissions.text = ScriptLocalization.Get("key_tier3bossMissions");
                break;
        }
    }

    public void CloseCurrentPopup()
    {
        PopupController.Instance.DeactivatePopup();
    }
    #endregion
}
