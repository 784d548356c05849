/*
 * Reports a base level-up by showing each economy stat before and after the upgrade. SetInfo fills
 * the texts and stores an optional callback that ClosePopUp runs after the popup is deactivated.
 */
using UnityEngine;
using static TypeInfoScript;
using UnityEngine.UI;
using System;

public class PlayerBaseEconomyUpgradePopUp : PopUp {

	public Text  subHeadingText;
	public Text  vaultValue1Text;
	public Text  vaultValue2Text;
	public Text  supplyValue1Text;
	public Text  supplyValue2Text;
	public Text  diamondperhourValue1Text;
	public Text  diamondperhourValue2Text;
	/// <summary>
	/// Callback kept from SetInfo; when it is null, closing does nothing more.
	/// </summary>
	private Action closecallback;


	public void SetInfo(int currentbaselevel, EconomyProgressionData previousdata, EconomyProgressionData currentdata, Action closecallback = null )
	{
		subHeadingText.text = I2.Loc.ScriptLocalization.Get("key_yourbasereached") +" <color=#FF6C46FF>"+I2.Loc.ScriptLocalization.Get("key_level") + currentbaselevel + "</color>";
		// Both values of a stat are white when it changed and grey when it did not; vault capacity
		// 500 to 800 shows white, intel limit 10 to 10 shows grey.
		Color getcolor  = (previousdata.VaultCapacity != currentdata.VaultCapacity) ? SingletonManager<ColorManager>.Get.White_Color : SingletonManager<ColorManager>.Get.Grey_Color;
		vaultValue1Text.text =  SingletonManager<ColorManager>.Get.SetColor(getcolor, previousdata.VaultCapacity.ToString());
		vaultValue2Text.text =  SingletonManager<ColorManager>.Get.SetColor(getcolor, currentdata.VaultCapacity.ToString());

		getcolor  = (previousdata.IntelLimit != currentdata.IntelLimit) ? SingletonManager<ColorManager>.Get.White_Color : SingletonManager<ColorManager>.Get.Grey_Color;
		supplyValue1Text.text = SingletonManager<ColorManager>.Get.SetColor(getcolor, previousdata.IntelLimit.ToString());
		supplyValue2Text.text = SingletonManager<ColorManager>.Get.SetColor(getcolor, currentdata.IntelLimit.ToString());


		getcolor  = (previousdata.ROIntelGeneration != currentdata.ROIntelGeneration) ? SingletonManager<ColorManager>.Get.White_Color : SingletonManager<ColorManager>.Get.Grey_Color;
		diamondperhourValue1Text.text = SingletonManager<ColorManager>.Get.SetColor(getcolor, previousdata.ROIntelGeneration.ToString());
		diamondperhourValue2Text.text = SingletonManager<ColorManager>.Get.SetColor(getcolor, currentdata.ROIntelGeneration.ToString());

		this.closecallback = closecallback;
	}

	public void ClosePopUp()
	{
		AudioController.Instance.PlayUISound("button_click");
		PopupController.Instance.DeactivatePopup ();
		
		// The callback runs after DeactivatePopup, so anything it opens comes after this popup is
		// closed.
		if (closecallback != null)
		{
			closecallback();
		}
	}

	public string GetValueColoredText(Color color, int value1, int value2)
	{
		// Formats as "first >>second", so 3 and 5 give "3 >>5", wrapped in the given color.
		return SingletonManager<ColorManager>.Get.SetColor(color, value1 + " >>"+value2);
	}
	
	public string GetValueColoredText(Color color, float value1, float value2)
	{
		return SingletonManager<ColorManager>.Get.SetColor(color, value1 + " >>"+value2);
	}

	public string GetValueColoredText(Color color, float value)
	{
		return SingletonManager<ColorManager>.Get.SetColor(color, value.ToString());
	}



}
