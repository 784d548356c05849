/*
 * Fills a player profile popup from the current multiplayer player and the global player profile
 * when the popup starts. SetPopupInfo picks the picture, writes the stat counters and the name,
 * level and rank text, then calls SetXpBar. SetXpBar sets the progress fill from the XP thresholds
 * around the current level. CloseCurrentPopup plays a click and asks the popup controller to
 * deactivate the popup.
 */
using RG_Async;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfilePopUp : PopUp
{
    public Texture2D m_defaultPlayerPic;
    public RawImage m_imgplayerProfileimg;

    public Text m_txtPlayerName;
    public Text m_txtPlayerRank;
    public Text m_txtPlayerLevelValue;
    public Text m_infantryKillsValue;
    public Text m_buildingsDestroyedValue;
    public Text m_vehiclesDestroyedValue;
    public Text m_globalVictoryPoints;
    public Text m_vehiclesOwnedValue;
    public Text m_gemsStolenValue;

    public Image m_imgPlayerXpProgression;

    private void Start()
    {
        SetPopupInfo();
    }

    public void SetPopupInfo()
    {
        // GetPic() is tested through Unity's object-to-bool conversion, so a null texture falls
        // through to the default picture, as does a guest player or a missing multiplayer
        // instance.
        if (RG_AsyncMultiplayer.Instance != null && RG_AsyncMultiplayer.Instance.CurrentPlayer.GetPic() &&
            !RG_AsyncMultiplayer.Instance.CurrentPlayer.bIsGuest)
        {
            m_imgplayerProfileimg.texture = RG_AsyncMultiplayer.Instance.CurrentPlayer.GetPic();
            
        }
        else
        {
            m_imgplayerProfileimg.texture = m_defaultPlayerPic;
        }

        m_infantryKillsValue.text = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.InfantryKilled.ToString();
        m_vehiclesDestroyedValue.text = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.VehicleKilled.ToString();
        m_vehiclesOwnedValue.text = SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedVehicles.Count.ToString();
        m_globalVictoryPoints.text = SingletonManager<GlobalManager>.Get.m_playerProfile.m_pvpVictoryPoints.ToString();
        m_gemsStolenValue.text = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.GemsStolen.ToString();

        m_txtPlayerName.text = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerName;
        // A stored level of 0 is shown as "1".
        m_txtPlayerLevelValue.text = (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level == 0) ? "1" : SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level.ToString();
        m_txtPlayerRank.text = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.RankName;

        SetXpBar();
    }

    private void SetXpBar()
    {
        // xpCurrent is the XP threshold of the previous level and xpNeeded is the span up to the
        // current level's threshold; for example, thresholds 100 and 300 give xpCurrent 100 and
        // xpNeeded 200.
        float xpCurrent = (float)SingletonManager<GlobalManager>.Get.m_dataWarehouse.PlayerDataManager.GetXPForLevel(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level - 1);
        float xpNeeded = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PlayerDataManager.GetXPForLevel(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level) - xpCurrent;

        // An XPAmount of exactly 0 forces an empty bar; otherwise, continuing the example,
        // XPAmount 150 gives (150 - 100) * (1 / 200) = 0.25.
        m_imgPlayerXpProgression.fillAmount = (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.XPAmount == 0)
            ? 0f
            : (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.XPAmount - xpCurrent) *
            (1f / xpNeeded);
    }

    public void CloseCurrentPopup()
    {
        AudioController.Instance.PlayUISound("button_click", false);

        PopupController.Instance.DeactivatePopup();
    }
}
