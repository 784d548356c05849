/*
 * Asks the player whether to get the content for a tier. It shows the tier's image and a
 * two-colour tier name, and runs a yes or no callback when a button is pressed. Callers store the
 * callbacks with SetPopUpInformation. Each button runs its callback once and then clears both
 * through Reset. The tier shown is chosen in Start from
 * TierwiseAssetbundleManager.m_PriorityToDownload.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
public class AdditionalContentPopup : PopUp
{
    Action yesResponse;
    Action noResponse;

    public Image m_tierImage;
    public Text m_tierName;
    public Color m_tierNamePart1Color;
    public Color m_tierNamePart2Color;
    /// <summary>
    /// Number of leading characters in the localized tier name drawn in m_tierNamePart1Color; the
    /// rest of the name uses m_tierNamePart2Color.
    /// </summary>
    public int m_noOfCharToSplitForTierName = 3;
    
    void Start()
    {
        // Passes the download priority minus one as the tier index, so a priority of 3 shows the
        // Tier2 image and the data for tier index 2.
        SetPopUpInfo(TierwiseAssetbundleManager.m_PriorityToDownload - 1);
    }
    void Update()
    {

    }

    public void YesBtnClicked()
    {
        if(yesResponse != null)
        {
            yesResponse();
        }
      
        // Clearing both callbacks means a second press does nothing until SetPopUpInformation is
        // called again.
        Reset();
    }

    public void NoBtnClicked()
    {
        if(noResponse != null)
        {
            noResponse();
        }
      
        Reset();
    }

    public void Reset()
    {
        yesResponse = null;
        noResponse = null;
    }

    /// <summary>
    /// Either callback may be left null; a null callback makes its button do nothing except Reset.
    /// </summary>
    public void SetPopUpInformation(Action inYesResponse = null , Action inNoResponse = null)
    {
        yesResponse = inYesResponse;
        noResponse = inNoResponse;
    }

   
    /// <summary>
    /// The two steps sit in separate try blocks, so a missing image still lets the name be set. A
    /// failing name lookup likewise leaves the image already assigned.
    /// </summary>
    void SetPopUpInfo(int _tierIndex)
    {
        try
        {
            m_tierImage.sprite = Utils.UtilityClass.Load<Sprite>("TierInfoRelatedImages/Tier" + _tierIndex + "_Image");
        }
        catch (System.Exception)
        {
            Debug.LogError("Image with name Tier" + _tierIndex + "_Image not found in \\Assets\\Resources\\TierInfoRelatedImages");
        }

        try
        {
            string _fullTierName = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex).TierName);
            // With a split of 3, "ABCDEFG" becomes "ABC" and "DEFG". If the name is shorter than
            // the split count, Substring throws and the catch below logs the tier-not-found
            // message.
            string tierNamePart1 = _fullTierName.Substring(0, m_noOfCharToSplitForTierName);
            string tierNamePart2 = _fullTierName.Substring(m_noOfCharToSplitForTierName);
            m_tierName.text = SingletonManager<ColorManager>.Get.SetColor(m_tierNamePart1Color, tierNamePart1)
                + SingletonManager<ColorManager>.Get.SetColor(m_tierNamePart2Color, tierNamePart2);
        }
        catch (System.Exception)
        {
            Debug.LogError("Tier data for tier index " + _tierIndex + " not found");
        }
    }

}
