/*
 * Groups string constants: KEY_GAMEVAR_ keys whose values equal their names, description keys, a
 * sandbox flag key, a dotted pack identifier and identifiers ending in _4.
 */
using UnityEngine;

public class Strings
{
	public const string KEY_GAMEVAR_REWARD_FB = "KEY_GAMEVAR_REWARD_FB";
	public const string KEY_GAMEVAR_REWARD_TW = "KEY_GAMEVAR_REWARD_TW";
	public const string KEY_GAMEVAR_REWARD_YT = "KEY_GAMEVAR_REWARD_YT";
	public const string KEY_GAMEVAR_REWARD_RU = "KEY_GAMEVAR_REWARD_RU";
	public const string KEY_GAMEVAR_REWARD_VID = "KEY_GAMEVAR_REWARD_VID";
	public const string KEY_GAMEVAR_REWARD_OFR = "KEY_GAMEVAR_REWARD_OFR";
	public const string KEY_GAMEVAR_DISCOUNT_SP = "KEY_GAMEVAR_DISCOUNT_SP";
	public const string StarterPack = "com.rg.shadowstrike2.starter_pack";
	/// <summary>
	/// The description names do not match their values; for example, LA_MISSILESTRIKE_DESC holds
	/// "key_consumable_cruisemissile_desc". Search by value when tracing where a key is used.
	/// </summary>
	public const string LA_MISSILESTRIKE_DESC = "key_consumable_cruisemissile_desc";
	public const string LA_MGDAMAGE_DESC = "key_consumable_aprounds_desc";
	public const string LA_ROCKETDAMAGE_DESC = "key_consumable_enhancedwarhead_desc";
	public const string HA_MISSILEDAMAGE_DESC = "key_consumable_highexplosive_desc";
	public const string HA_AIRSTRIKE_DESC = "key_consumable_airstrike_desc";
	public const string HA_RAPIDCANNON_DESC = "key_consumable_rapidfire_desc";
	public const string IS_SANDBOX = "key_is_sandbox";

	/// <summary>
	/// The _4 constants repeat the description constants' names without _DESC, and their values
	/// equal their names.
	/// </summary>
	public const string HA_MISSILEDAMAGE_4 = "HA_MISSILEDAMAGE_4";
	public const string HA_AIRSTRIKE_4 = "HA_AIRSTRIKE_4";
	public const string HA_RAPIDCANNON_4 = "HA_RAPIDCANNON_4";

	public const string LA_MISSILESTRIKE_4 = "LA_MISSILESTRIKE_4";
	public const string LA_MGDAMAGE_4 = "LA_MGDAMAGE_4";
	public const string LA_ROCKETDAMAGE_4 = "LA_ROCKETDAMAGE_4";

	void Start()
	{

	}

	void Update()
	{

	}
}
