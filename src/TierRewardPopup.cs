/*
 * Shows one tier's reward and completion progress, and grants that reward when it is claimed.
 * SetTierInfo asks the tier reward manager for the tier's rewards and keeps the first one in
 * m_rewardItem. It fills the image and texts by item type through ShowItems, then sets the
 * progress bar and percentage and picks between the done and claim buttons. ClaimReward later
 * reads m_rewardItem, so SetTierInfo must run first with a non-empty reward list. ClaimReward
 * grants the item to the player profile, marks the selected tier's reward as claimed, sends an
 * analytics event and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static TypeInfoScript;
using Utils;
using I2.Loc;

public class TierRewardPopup  : PopUp
{
	/// <summary>
	/// The m_done button.
	/// </summary>
	public GameObject m_doneBtn;

	/// <summary>
	/// The m_claim button.
	/// </summary>
	public GameObject m_claimBtn;

	/// <summary>
	/// The m_main image.
	/// </summary>
	public Image m_mainImage;
	/// <summary>
	/// The m_tier desc.
	/// </summary>
	public Text m_tierDesc;
	/// <summary>
	/// The m_item name.
	/// </summary>
	public Text m_itemName;
	/// <summary>
	/// The m_item desc.
	/// </summary>
	public Text m_itemDesc;
	/// <summary>
	/// The m_tier progression text.
	/// </summary>
	public Text m_tierProgressionText;
	/// <summary>
	/// The m_tier progress.
	/// </summary>
	public Slider m_tierProgress;

	/// <summary>
	/// The m_perk ring.
	/// </summary>
	public Image m_perkRing;

	/// <summary>
	/// The m_perk bg.
	/// </summary>
	public Image m_perkBg;

	/// <summary>
	/// The m_header.
	/// </summary>
	public Text m_header;

	/// <summary>
	/// The m_reward item.
	/// </summary>
	TierRewardItem m_rewardItem;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public override void OnEnable()
	{
		// The perk background and ring are hidden on every enable, and only ShowConsumable turns
		// them back on, so a consumable shown earlier does not leave them visible for another
		// reward type.
		m_perkBg.gameObject.SetActive(false);
		m_perkRing.gameObject.SetActive(false);
		base.OnEnable();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Sets the tier info.
	/// </summary>
	/// <param name="_completion">Completion.</param>
	/// <param name="_tierIndex">Tier index.</param>
	public void SetTierInfo(float _completion, int _tierIndex)
	{
		List<TierRewardItem> _itemlist = GlobalManager.Get.m_tierRewardMgr.GetRewardsForTier(_tierIndex);
		// Only the first reward is used. If the list is empty, m_rewardItem keeps its previous
		// value and the image and item texts are not updated.
		if (_itemlist.Count > 0) {
			m_rewardItem = _itemlist [0];
			ShowItems (_itemlist [0]);
		}
		// Rounding is upward, so a completion of 0.423 gives 42.3, which shows as "43%". A
		// completion of 0.995 shows "100%" even though the tier still counts as incomplete below.
		m_tierProgressionText.text = Mathf.CeilToInt(_completion*100).ToString()+"%";
		m_tierProgress.value = _completion;
		// This is an exact float comparison. Only a completion of exactly 1 shows the claim
		// button, while 0.9999 still gets the done button.
		if(_completion != 1){
			SetIncompleteTierInfo();
		}
		else{
			SetCompleteTierInfo();
		}
	}

	/// <summary>
	/// Sets the incomplete tier info.
	/// </summary>
	private void SetIncompleteTierInfo()
	{
		// For an incomplete tier only the done button is shown, so the claim path cannot be
		// reached from this state.
		m_claimBtn.SetActive(false);
		m_doneBtn.SetActive(true);
		m_header.text = ScriptLocalization.Get("key_GetReward");
		m_tierDesc.text = ScriptLocalization.Get("key_tier_inprogress");
	}

	/// <summary>
	/// Sets the complete tier info.
	/// </summary>
	private void SetCompleteTierInfo()
	{
		m_claimBtn.SetActive(true);
		m_doneBtn.SetActive(false);
		m_header.text = ScriptLocalization.Get("key_congratulations");
		m_tierDesc.text = ScriptLocalization.Get("key_tier_100complete");
	}
	/// <summary>
	/// Shows the items.
	/// </summary>
	/// <param name="_item">Item.</param>
	private void ShowItems(TierRewardItem _item){
		// Item types without a case here, such as TauntCard, leave the image and texts as they
		// were.
		switch(_item.m_itemTypeEnum){
		case eItemType.Weapon:
			ShowWeapon(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.m_itemKey));
			break;
		case eItemType.Currency:
			ShowCurrency(GetCurrency(_item));
			break;
		case eItemType.Vehicle:
			ShowVehicle(GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.m_itemKey));
			break;
		case eItemType.Consumable:
			ShowConsumable(GlobalManager.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.m_itemKey),_item.ItemCount);
			break;
		}
	}

	/// <summary>
	/// Gets the currency.
	/// </summary>
	/// <returns>The currency.</returns>
	/// <param name="_item">Item.</param>
	private CurrencyItem GetCurrency(TierRewardItem _item){
		CurrencyItem _currency = new CurrencyItem();
		// Any key other than these three leaves type at the enum's default value, while value
		// still copies ItemCount.
		switch(_item.m_itemKey){
		case "GRIND":
			_currency.type = eCurrencyType.GRIND;
			break;
		case "INTEL":
			_currency.type = eCurrencyType.INTEL;
			break;
		case "PREMIUM":
			_currency.type = eCurrencyType.PREMIUM;
			break;
		}
		_currency.value = _item.ItemCount;
		return _currency;
	}

	/// <summary>
	/// Shows the weapon.
	/// </summary>
	/// <param name="_weapon">Weapon.</param>
	private void ShowWeapon(WeaponData _weapon){
		// The sideways icon is loaded from the weapon's icon name plus "_Sideways". SetNativeSize
		// then resizes the image to that sprite's pixel size.
		m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/WeaponsIconSideways/" + _weapon.IconName + "_Sideways");
		m_itemName.text = ScriptLocalization.Get(_weapon.Name);
		// The description is the localized power label plus ThreatRating in white, followed by "/"
		// and the weapon's total threat rating in orange.
		m_itemDesc.text = SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.White_Color, ScriptLocalization.Get("key_power") + _weapon.ThreatRating.ToString ()) + 
																				SingletonManager<ColorManager>.Get.SetColor (SingletonManager<ColorManager>.Get.Orange_Color, "/" + _weapon.GetTotalThreatRatingForWeapon ().ToString ());
		m_mainImage.SetNativeSize ();
	}

	/// <summary>
	/// Shows the currency.
	/// </summary>
	/// <param name="_currency">Currency.</param>
	private void ShowCurrency(CurrencyItem _currency){
		UIManager _ui = GameObject.Find ("UIManager").GetComponent<UIManager> ();
		m_mainImage.sprite = _ui.GetCurrencyIcon (_currency.type);
		m_itemName.text = ScriptLocalization.Get ("key_" + _currency.type.ToString ().ToLower ());
		m_itemDesc.text = "X " + _currency.value.ToString ();
		// Currency icons get a fixed 345 by 210 size instead of their native size. The consumable
		// and vehicle views do not touch the size, so they keep whatever size was set last.
		m_mainImage.GetComponent<RectTransform> ().sizeDelta = new Vector2 (345, 210);
	}

	/// <summary>
	/// Shows the consumable.
	/// </summary>
	/// <param name="_consumable">Consumable.</param>
	/// <param name="_count">Count.</param>
	private void ShowConsumable(ConsumableData _consumable,int _count){
		// The icon path uses the lowercased consumable type name, while the localization key below
		// uses the name as is.
		m_mainImage.sprite = UtilityClass.Load<Sprite> ("UIIcons/ConsumableIcon/" + _consumable.MyType.ToString ().ToLower ());
		m_itemName.text = ScriptLocalization.Get ("key_consumable_" + _consumable.MyType.ToString ());
		m_itemDesc.text = "X " + _count.ToString ();
		m_perkBg.gameObject.SetActive(true);
		m_perkRing.gameObject.SetActive (true);
		m_perkBg.color = ColorManager.GetColorForConusmableType(_consumable.MyType);
		m_perkRing.color = ColorManager.GetColorForActiveConusmableType(_consumable.MyType);
	}

	/// <summary>
	/// Shows the vehicle.
	/// </summary>
	/// <param name="_vehicle">Vehicle.</param>
	private void ShowVehicle(VehicleData _vehicle){
		m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" + _vehicle.IconName);
		m_itemName.text = ScriptLocalization.Get(_vehicle.Name);
		m_itemDesc.text = SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color,ScriptLocalization.Get("key_power")+ _vehicle.ThreatRating.ToString());
	}

	/// <summary>
	/// Claims the reward.
	/// </summary>
	public void ClaimReward(){
		// m_rewardItem is null here only when SetTierInfo was never called or found no reward.
		if (m_rewardItem == null) {
			Debug.LogError ("Reward doesnot exist");
			return;
		}

		// A TauntCard, or an unknown type after it is logged, grants nothing, yet the steps after
		// this switch still mark the tier claimed.
		switch(m_rewardItem.m_itemTypeEnum){
		case eItemType.Consumable:
			GlobalManager.Get.m_playerProfile.AddConsumables(GlobalManager.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(m_rewardItem.m_itemKey).MyType,m_rewardItem.ItemCount);
			break;
		case eItemType.Currency:
			GlobalManager.Get.AddCurrencyItem(GetCurrency(m_rewardItem));
			break;
		case eItemType.TauntCard:
			break;
		case eItemType.Vehicle:
			GlobalManager.Get.m_playerProfile.AddVehicleToInventory(GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_rewardItem.m_itemKey));
			break;
		case eItemType.Weapon:
			GlobalManager.Get.m_playerProfile.AddWeaponToInventory(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(m_rewardItem.m_itemKey));
			// A weapon reward is equipped straight away, not just added to the inventory.
			GlobalManager.Get.m_playerProfile.SetEquippedWeapon(m_rewardItem.m_itemKey);
			break;
		default:
			Debug.LogError("Invalid Item Found : "+m_rewardItem.m_itemKey);
			break;
		}
		// The claimed flag goes on the globally selected tier, not on the index that was passed to
		// SetTierInfo. The order is grant, flag, event, then close.
		GlobalManager.Get.m_playerProfile.GetTierDataOfPlayer(GlobalManager.Get.m_currentSeledtedTier).IsRewardClaimed = true;
		SendRGAClickEvent(GlobalManager.Get.m_currentSeledtedTier.ToString(),m_rewardItem);
		CloseCurrentPopup ();
	}

	/// <summary>
	/// Closes the current popup.
	/// </summary>
	public void CloseCurrentPopup(){
		PopupController.Instance.DeactivatePopup ();
	}

	private void SendRGAClickEvent(string _tierIndex,TierRewardItem _reward)
	{
		RGAEvent _event = new RGAEvent ();
		_event.EventName = "Tier_Completion_Reward_Collect";			//Event
		_event.Param_0 = _reward.m_itemTypeEnum.ToString();				//Reward Type
		_event.Param_1 = _reward.m_itemKey;			//Reward Item/Currency
		_event.Param_2 = _reward.ItemCount.ToString();						//Amount for Currency
		_event.Param_3 = _tierIndex;							//Tier Index
		_event.Param_6 = GlobalManager.Get.m_playerProfile.PlayerData.Level.ToString();					//Player Level
		_event.Param_7 = GlobalManager.Get.m_playerProfile.LastPlayedBoss;			//Last Completed Boss
		_event.Param_8 = GlobalManager.Get.m_playerProfile.LastPlayedWinMission;					//Mission Name
		_event.Param_10 = "Source";						//Source

		if (_reward.m_itemTypeEnum == eItemType.Currency) { //Additional for Currency
			var temp = GetCurrency (_reward);
			// Currency rewards also report an id: "1" for GRIND, "2" for INTEL and "3" for
			// PREMIUM. The balance is read when the event is built, which in ClaimReward is after
			// AddCurrencyItem has run.
			switch(temp.type){ //Used to get ids and balance
			case eCurrencyType.GRIND:
				_event.currencyID = "1";
				_event.currencyAmount = string.Empty + temp.value;
				_event.accountBalance = string.Empty+GlobalManager.Get.m_playerProfile.Wallet.GrindCurrency;
				break;
			case eCurrencyType.INTEL:
				_event.currencyID = "2";
				_event.currencyAmount = string.Empty + temp.value;
				_event.accountBalance = string.Empty+GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency;
				break;
			case eCurrencyType.PREMIUM:
				_event.currencyID = "3";
				_event.currencyAmount = string.Empty + temp.value;
				_event.accountBalance = string.Empty+GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny;
				break;
			}
		}
		// Params 4, 5 and 9 are never set here, and Param_10 is the literal text "Source".
		_event.SendEvent ();
	}	
}
