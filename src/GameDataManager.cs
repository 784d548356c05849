using UnityEngine;

// The game's settings and one-time flags, kept in the saved prefs: sound, controls, quality, popups already shown,
// time played. Also the price of refilling PVP energy.
public class GameDataManager
{
	private const string Prefix = "GameData_";

	private float m_lastTimeUpdate;

	public GameDataManager()
	{
		MusicEnabled = true;
		SfxEnabled = true;
		ShowStarterPack = true;
		DragSensitivity = 2;
		FireBtnPlacement = 1;
		ResolutionScale = 1f;
		SingleEnergyCost = new CurrencyHolder() { PremiumCurrecny = 10 };
		PackEnergyCost = new CurrencyHolder() { PremiumCurrecny = 25 };
	}

	public bool MusicEnabled { get; set; }
	public bool SfxEnabled { get; set; }
	public int DragSensitivity { get; set; }
	public int FireBtnPlacement { get; set; }
	public int QualitySetting { get; set; }
	public float ResolutionScale { get; set; }
	public bool LowQualityWarning { get; set; }
	public bool ShowStarterPack { get; set; }
	public bool PVPOneTimeCtaOn { get; set; }
	public bool PlayLastMissionAnim { get; set; }
	public bool Tier1UnlockedPopUp { get; set; }
	public bool NewTierUnlocked { get; set; }
	public bool NewClusterUnlocked { get; set; }
	public bool FinalTierBossCompleted { get; set; }
	public int MapScreenVisits { get; set; }
	public bool VideoShare { get; set; }
	public bool TwitterRewardClaimed { get; set; }
	public bool YoutubeRewardClaimed { get; set; }
	public float TotalTimePlayed { get; private set; }
	public CurrencyHolder SingleEnergyCost { get; private set; }
	public CurrencyHolder PackEnergyCost { get; private set; }

	// Adds the time played since the last call (or since the start).
	public void UpdateTotalTime()
	{
		TotalTimePlayed += Time.time - m_lastTimeUpdate;
		m_lastTimeUpdate = Time.time;
	}

	public void SaveData()
	{
		DataSaveUtility save = DataSaveUtility.Instance;
		save.SetBool(Prefix + "MusicEnabled", MusicEnabled);
		save.SetBool(Prefix + "SfxEnabled", SfxEnabled);
		save.SetInt(Prefix + "DragSensitivity", DragSensitivity);
		save.SetInt(Prefix + "FireBtnPlacement", FireBtnPlacement);
		save.SetInt(Prefix + "QualitySetting", QualitySetting);
		save.SetFloat(Prefix + "ResolutionScale", ResolutionScale);
		save.SetBool(Prefix + "LowQualityWarning", LowQualityWarning);
		save.SetBool(Prefix + "ShowStarterPack", ShowStarterPack);
		save.SetBool(Prefix + "PVPOneTimeCtaOn", PVPOneTimeCtaOn);
		save.SetBool(Prefix + "PlayLastMissionAnim", PlayLastMissionAnim);
		save.SetBool(Prefix + "Tier1UnlockedPopUp", Tier1UnlockedPopUp);
		save.SetBool(Prefix + "NewTierUnlocked", NewTierUnlocked);
		save.SetBool(Prefix + "NewClusterUnlocked", NewClusterUnlocked);
		save.SetBool(Prefix + "FinalTierBossCompleted", FinalTierBossCompleted);
		save.SetInt(Prefix + "MapScreenVisits", MapScreenVisits);
		save.SetBool(Prefix + "VideoShare", VideoShare);
		save.SetBool(Prefix + "TwitterRewardClaimed", TwitterRewardClaimed);
		save.SetBool(Prefix + "YoutubeRewardClaimed", YoutubeRewardClaimed);
		save.SetFloat(Prefix + "TotalTimePlayed", TotalTimePlayed);
		save.SaveAllPrefs();
	}

	public void LoadData()
	{
		DataSaveUtility save = DataSaveUtility.Instance;
		MusicEnabled = save.GetBool(Prefix + "MusicEnabled", MusicEnabled);
		SfxEnabled = save.GetBool(Prefix + "SfxEnabled", SfxEnabled);
		DragSensitivity = save.GetInt(Prefix + "DragSensitivity", DragSensitivity);
		FireBtnPlacement = save.GetInt(Prefix + "FireBtnPlacement", FireBtnPlacement);
		QualitySetting = save.GetInt(Prefix + "QualitySetting", QualitySetting);
		ResolutionScale = save.GetFloat(Prefix + "ResolutionScale", ResolutionScale);
		LowQualityWarning = save.GetBool(Prefix + "LowQualityWarning", LowQualityWarning);
		ShowStarterPack = save.GetBool(Prefix + "ShowStarterPack", ShowStarterPack);
		PVPOneTimeCtaOn = save.GetBool(Prefix + "PVPOneTimeCtaOn", PVPOneTimeCtaOn);
		PlayLastMissionAnim = save.GetBool(Prefix + "PlayLastMissionAnim", PlayLastMissionAnim);
		Tier1UnlockedPopUp = save.GetBool(Prefix + "Tier1UnlockedPopUp", Tier1UnlockedPopUp);
		NewTierUnlocked = save.GetBool(Prefix + "NewTierUnlocked", NewTierUnlocked);
		NewClusterUnlocked = save.GetBool(Prefix + "NewClusterUnlocked", NewClusterUnlocked);
		FinalTierBossCompleted = save.GetBool(Prefix + "FinalTierBossCompleted", FinalTierBossCompleted);
		MapScreenVisits = save.GetInt(Prefix + "MapScreenVisits", MapScreenVisits);
		VideoShare = save.GetBool(Prefix + "VideoShare", VideoShare);
		TwitterRewardClaimed = save.GetBool(Prefix + "TwitterRewardClaimed", TwitterRewardClaimed);
		YoutubeRewardClaimed = save.GetBool(Prefix + "YoutubeRewardClaimed", YoutubeRewardClaimed);
		TotalTimePlayed = save.GetFloat(Prefix + "TotalTimePlayed", 0);
		m_lastTimeUpdate = Time.time;
	}
}
