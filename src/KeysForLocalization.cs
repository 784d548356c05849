/*
 * Holds the string keys used to look up localized text, as public const fields reached through the
 * class name. The class derives from MonoBehaviour but declares no instance state or methods, so
 * nothing here needs a scene object. A lookup receives each constant's value, not its name. Names
 * and values often differ in case or wording, so check the value before reusing a key.
 */
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine;

public class KeysForLocalization : MonoBehaviour
{
    /// <summary>
    /// The value is lower-case and camel-cased ("key_versionNo") while the name uses upper-case
    /// KEY_, so the name's spelling cannot stand in for the value.
    /// </summary>
    public const string KEY_Version_No							= "key_versionNo";
	/// <summary>
	/// The four mission-type description keys keep names and values identical, including the
	/// upper-case KEY_ prefix.
	/// </summary>
	public const string KEY_MissionTypeDesc_Grind				= "KEY_MissionTypeDesc_Grind";
	public const string KEY_MissionTypeDesc_TBBVehicleTrial		= "KEY_MissionTypeDesc_TBBVehicleTrial";
	public const string KEY_MissionTypeDesc_TBBWeaponTrial		= "KEY_MissionTypeDesc_TBBWeaponTrial";
	public const string KEY_MissionTypeDesc_Progression			= "KEY_MissionTypeDesc_Progression";

	/// <summary>
	/// The boss name keys differ in casing: each name ends in Tier_N but each value ends in
	/// lower-case tier_N. Code that builds these keys from a tier number must follow the value's
	/// casing.
	/// </summary>
	public const string KEY_MainBossName_Tier_1					= "KEY_MainBossName_tier_1"; 
	public const string KEY_MainBossName_Tier_2					= "KEY_MainBossName_tier_2"; 
	public const string KEY_MainBossName_Tier_3					= "KEY_MainBossName_tier_3"; 
	public const string KEY_MainBossName_Tier_4					= "KEY_MainBossName_tier_4"; 

	public const string KEY_NextTarget							= "KEY_NextTarget";
	public const string KEY_TierNeutralized						= "KEY_TierNeutralized";
	public const string KEY_TierProgress						= "KEY_TierProgress";
	public const string KEY_TierComplete						= "KEY_TierComplete";


	/// <summary>
	/// The title and content keys drop part of the name in the value. KEY_Title_Help resolves to
	/// "KEY_Help", and KEY_Content_Credits resolves to "KEY_CreditsContent".
	/// </summary>
	public const string KEY_Title_Help							= "KEY_Help";
	public const string KEY_Title_Support						= "KEY_Support";
	public const string KEY_Title_About							= "KEY_About";
	public const string KEY_Content_Credits						= "KEY_CreditsContent";
	public const string KEY_Content_Help						= "KEY_HelpContent";
	public const string KEY_Content_Support						= "KEY_SupportContent";

	/// <summary>
	/// From here the prefixes mix KEY_ and key_. The weapon keys put a lower-case word after KEY_,
	/// so KEY_Machinegun holds "KEY_machinegun".
	/// </summary>
	public const string KEY_Machinegun							= "KEY_machinegun";
	public const string KEY_Missile								= "KEY_missile";
	public const string KEY_Rocket								= "KEY_rocket";
	public const string KEY_Bomb								= "KEY_bomb";
	public const string KEY_Cannon								= "KEY_cannon";
	public const string KEY_Amr									= "KEY_amr";
	public const string key_closemsg							= "key_closemsg";
	public const string key_Damage								= "key_Damage";
	public const string key_Critical							= "key_Critical";
	public const string key_AreaOfEffect						= "key_AreaOfEffect";
	public const string key_Overheat							= "key_Overheat";
	public const string key_Accuracy							= "key_Accuracy";
	public const string key_ClipSize							= "key_ClipSize";
	public const string key_ReloadTime							= "key_ReloadTime";
	/// <summary>
	/// The key_help_ entries pair one-to-one with the stat keys above, Damage through ReloadTime,
	/// in the same order.
	/// </summary>
	public const string key_help_Damage							= "key_help_Damage";
	public const string key_help_Critical						= "key_help_Critical";
	public const string key_help_AreaOfEffect					= "key_help_AreaOfEffect";
	public const string key_help_Overheat						= "key_help_Overheat";
	public const string key_help_Accuracy						= "key_help_Accuracy";
	public const string key_help_ClipSize						= "key_help_ClipSize";
	public const string key_help_ReloadTime						= "key_help_ReloadTime";
	public const string key_gateddesc							= "key_gateddesc";
	public const string key_maxeddesc							= "key_maxeddesc";
	public const string key_gated								= "key_gated";
	public const string key_maxed								= "key_maxed";
	public const string key_instupgrade							= "key_instupgrade";
	public const string key_skiptimer							= "key_skiptimer";
	public const string key_upgrading							= "key_upgrading";
	public const string key_upgrade								= "key_upgrade";
	public const string key_max									= "key_max";	
	public const string key_headerUpgradeComplete				= "key_headerUpgradeComplete";
	public const string key_upgradecompletemsg					= "key_upgradecompletemsg";
	public const string key_headerInsufficientfunds				= "key_headerInsufficientfunds";	
	public const string key_done								= "key_done";
	public const string key_gotoPVP								= "key_gotoPVP";
	public const string key_CSilvertoGold						= "key_CSilvertoGold";
	public const string key_CInteltoGold						= "key_CInteltoGold";
	public const string key_Required_lvl						= "key_Required_lvl";
	/// <summary>
	/// These two values differ from their names. key_missionfailed holds "key_missionFailed", and
	/// key_missioncompleted holds "key_missionComplete" without the trailing "d".
	/// </summary>
	public const string key_missionfailed						= "key_missionFailed";
	public const string key_missioncompleted					= "key_missionComplete";
	public const string key_servererror							= "key_servererror";
	public const string key_servererrordesc						= "key_servererrordesc";
	public const string key_CREATEUSERNAME						= "key_CREATEUSERNAME";
	public const string key_CREATEUSERNAMEDesc					= "key_CREATEUSERNAMEDesc";
	public const string key_tryProperUsername					= "key_tryProperUsername";
	public const string key_minimum								= "key_minimum";
	public const string key_CharactersRequired					= "key_CharactersRequired";
	public const string key_Charactersallowed					= "key_Charactersallowed";
	public const string key_Maximum								= "key_Maximum";
	public const string key_Create								= "key_Create";
	public const string key_ok									= "key_ok";
	public const string key_proceed								= "key_proceed";
	public const string key_great								= "key_great";
	public const string key_nowletsgetgoing						= "key_nowletsgetgoing";
	public const string key_profile								= "key_profile";
	public const string key_profilenotfound						= "key_profilenotfound";
	public const string key_network								= "key_network";
	public const string key_connected							= "key_connected";
	public const string key_disconnected						= "key_disconnected";
	public const string key_userLocked							= "key_userLocked";
	public const string key_serverMaintence						= "key_serverMaintence";
	public const string key_namealreadyexists					= "key_namealreadyexists";
	public const string key_Specialcharacter					= "key_Specialcharacter";
	public const string key_welcomeback							= "key_welcomeback";
	public const string key_retry								= "key_retry";
	public const string key_BasePower							= "key_BasePower";
	public const string key_level								= "key_level";
	public const string key_yourbasereached						= "key_yourbasereached";
	public const string key_levelup								= "key_levelup";
	public const string key_CarrierDesc							= "key_CarrierDesc";
	public const string key_ShieldDesc							= "key_ShieldDesc";
	public const string key_DestroyerDesc						= "key_DestroyerDesc";
	public const string key_EconomyDesc							= "key_EconomyDesc";
	public const string key_baseLevelUpDesc						= "key_baseLevelUpDesc";
	public const string key_baseLevelMaxedDesc					= "key_baseLevelMaxedDesc";
	public const string key_yeslabel							= "key_yeslabel";
	public const string key_nolabel								= "key_nolabel";
	public const string key_quitmsg								= "key_quitmsg";
	public const string key_quitconfirmation					= "key_quitconfirmation";
	public const string key_victory								= "key_victory";
	public const string key_defeat								= "key_defeat";
	/// <summary>
	/// The three first-launch keys differ only by their hour suffix, and the five return-day keys
	/// differ only by a trailing digit from 1 to 5.
	/// </summary>
	public const string key_LPN_FirstLaunch6hr					= "key_LPN_FirstLaunch6hr";
	public const string key_LPN_FirstLaunch24hr					= "key_LPN_FirstLaunch24hr";
	public const string key_LPN_FirstLaunch72hr					= "key_LPN_FirstLaunch72hr";
	public const string key_LPN_ReturndayMsg1					= "key_LPN_ReturndayMsg1";
	public const string key_LPN_ReturndayMsg2					= "key_LPN_ReturndayMsg2";
	public const string key_LPN_ReturndayMsg3					= "key_LPN_ReturndayMsg3";
	public const string key_LPN_ReturndayMsg4					= "key_LPN_ReturndayMsg4";
	public const string key_LPN_ReturndayMsg5					= "key_LPN_ReturndayMsg5";
	public const string key_LPN_WeaponupgradeComplete			= "key_LPN_WeaponupgradeComplete"; 
	public const string key_LPN_BaseupgradeComplete				= "key_LPN_BaseupgradeComplete"; 
	public const string key_LPN_PvPenergyreplinished			= "key_LPN_PvPenergyreplinished"; 
	public const string key_LPN_Grindfightsunlocked				= "key_LPN_Grindfightsunlocked";
	public const string key_levelUpText							= "key_levelUpText";
	public const string key_congratulations						= "key_congratulations";
	public const string key_mission								= "key_mission";
	public const string key_power								= "key_power";

	/// <summary>
	/// The name and value diverge here: key_newModeUnlock holds "key_newModeUnlockInfo", while the
	/// body key matches its name.
	/// </summary>
	public const string key_newModeUnlock						= "key_newModeUnlockInfo";
	public const string key_newModeUnlockBody					= "key_newModeUnlockBody";

	/// <summary>
	/// Several names here map to different values: key_RemindLater holds "key_Remind",
	/// key_Rate_label holds "key_RATE_US" and key_LikeUS_label holds "key_LIKE_US".
	/// </summary>
	public const string key_RemindLater							= "key_Remind";
	public const string key_Enjoy_confirmation					= "key_Enjoy_confirmation";
	public const string key_Likeus_confirmation					= "key_Likeus_confirmation";
	public const string key_Rate_Msg							= "key_Rate_Msg";
	public const string key_Likeus_Msg							= "key_Likeus_Msg";
	public const string key_Rate_label							= "key_RATE_US";
	public const string key_LikeUS_label						= "key_LIKE_US";
	/// <summary>
	/// key_Done has the same value as key_done above ("key_done"), so either constant fetches the
	/// same entry. Changing one without the other splits them.
	/// </summary>
	public const string key_Done								= "key_done";


	/// <summary>
	/// Key_Equip is the only name written with a capital K followed by lower case; its value is
	/// "key_Equip".
	/// </summary>
	public const string Key_Equip								= "key_Equip";
	public const string key_tierLockedInfoTitle					= "key_tierLockedInfoTitle";
	public const string key_tierLockedInfoBody					= "key_tierLockedInfoBody";


	public const string key_pack_exclusive						= "key_pack_exclusive";
	public const string key_pack_ex_msg							= "key_pack_ex_msg";
	public const string key_gatcha_exclusive					= "key_gatcha_exclusive";
	public const string key_gatcha_ex_msg						= "key_gatcha_ex_msg";
	public const string key_event_exclusive						= "key_event_exclusive";
	public const string key_event_ex_msg						= "key_event_ex_msg";
	/// <summary>
	/// The tier mission keys cover tiers 2 and 3 only, and each tier has a normal and a boss
	/// variant.
	/// </summary>
	public const string key_tier2missions						= "key_tier2missions";
	public const string key_tier2bossMissions					= "key_tier2bossMissions";
	public const string key_tier3missions						= "key_tier3missions";
	public const string key_tier3bossMissions					= "key_tier3bossMissions";
	/// <summary>
	/// Both values end with an underscore, unlike every other key here. Used alone they request
	/// exactly that string, so any suffix has to be appended by the caller.
	/// </summary>
	public const string key_tierCompleteInfo_					= "key_tierCompleteInfo_";
	public const string key_tierUnlockedInfo_					= "key_tierUnlockedInfo_";
	public const string key_Upgraderecommended					= "key_Upgraderecommended";
	public const string key_Weaponrecommended					= "key_Weaponrecommended";


	public const string key_cluster_intro						= "key_cluster_intro";
	public const string key_cluster_outro						= "key_cluster_outro";

	public const string key_ConsumableFieldHeader				= "key_ConsumableFieldHeader";
	public const string key_ConsumableFieldFeatureInfo			= "key_ConsumableFieldFeatureInfo";
	public const string key_premium								= "key_premium";
	public const string key_grind								= "key_grind";
	/// <summary>
	/// key_intel is the one key_ name whose value starts with upper-case "KEY_".
	/// </summary>
	public const string key_intel								= "KEY_intel";
	public const string key_highaltitude						= "key_highaltitude";
	public const string key_lowaltitude							= "key_lowaltitude";
	/// <summary>
	/// The numbered asset bundle error keys run from 1 to 3.
	/// </summary>
	public const string key_AssetBundle_error_1					= "key_AssetBundle_error_1";
	public const string key_AssetBundle_error_2					= "key_AssetBundle_error_2";
	public const string key_AssetBundle_error_3					= "key_AssetBundle_error_3";

	/// <summary>
	/// The four miniloadout purchase info keys share one prefix and differ only in the final word:
	/// selectUpgrade, notAvailable, completed and maxed.
	/// </summary>
	public const string key_miniloadoutPurchaseInfo_selectUpgrade = "key_miniloadoutPurchaseInfo_selectUpgrade";
	public const string key_miniloadoutPurchaseInfo_notAvailable = "key_miniloadoutPurchaseInfo_notAvailable";
	public const string key_miniloadoutPurchaseInfo_completed = "key_miniloadoutPurchaseInfo_completed";
	public const string key_miniloadoutPurchaseInfo_maxed = "key_miniloadoutPurchaseInfo_maxed";
	public const string key_currentPower = "key_currentPower";

	public const string key_goToAppSettings = "key_goToAppSettings";

	/// <summary>
	/// The Android pop-up keys declare the body before the title; the order of const fields has no
	/// effect on their values.
	/// </summary>
	public const string key_androidPopUpBody = "key_androidPopUpBody";
	public const string key_androidPopUpTitle = "key_androidPopUpTitle";
}
