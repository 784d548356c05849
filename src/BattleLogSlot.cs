/*
 * Fills one battle-log row from a session and runs that row's revenge request and replay popup.
 * Populate must run first, because every button handler reads the stored session and parent
 * controller. Revenge is a two-step chain over static events on AsyncController. The slot
 * subscribes to the profile reply and asks for the opponent's profile with a tagged request. On a
 * matching reply it subscribes to the match-found event and starts the revenge match. Each handler
 * unsubscribes itself after its first call, whether or not the tag matched.
 */
using UnityEngine;
using UnityEngine.UI;
using RG_Async;

public class BattleLogSlot : MonoBehaviour
{
    /// <summary>
    /// Prefix of the request tag; a reply counts as a revenge reply only if its tag contains it.
    /// </summary>
    public const string revengeTag = "REVENGE TAG";
    public Color PVPlog_red, PVPlog_yellow, PVPlog_green;

    public Image slotboarder, picboarder;
    public RawImage OppPic;
    public Text txtUsername;
    public Text txtResult;
    public Text txtIntel;
    public GameObject intelObj;
    public Button btnRevenge;
    public Button btnView;
    public Button btnTauntCard;

    RG_Session slotSession;


    PlayerProfile OppProfile;

    bool isPremiumweaponUsed = false;
    bool isPerfectWin = false;

    BaseUIController ParentManager;
    int intellost;

    public void Populate(RG_Session session, BaseUIController parentref)
    {
        ParentManager = parentref;
        txtUsername.text = session.OppnInfo.userName;
        slotSession = session;

        // customData holds underscore-separated parts: a premium-weapon flag, a perfect-win flag
        // and an optional intel loss, so "True_False_12" gives true, false and 12. Non-boolean
        // text or fewer than two parts throws, and when customData is empty the three fields keep
        // their earlier values.
        if (!string.IsNullOrEmpty(slotSession.UserInfo.customData))
        {
            string[] _customDataVal = slotSession.UserInfo.customData.Split('_');
            isPremiumweaponUsed = bool.Parse(_customDataVal[0]);
            isPerfectWin = bool.Parse(_customDataVal[1]);

            if(_customDataVal.Length > 2)
            {
                intellost = int.Parse(_customDataVal[2]);
            }
        }
        // If the user is the winner, the user defended, so the row is green and shows only the
        // view button; otherwise the attacker won, and the row is yellow for a perfect win and red
        // for any other win.
        if(session.winnerName == session.UserInfo.name)
        {
            txtResult.text = I2.Loc.ScriptLocalization.Get("key_DEFENCEWON");
            SetColor(PVPlog_green);
            intelObj.SetActive(false);
            btnView.gameObject.SetActive(true);
        }
        else
        {
            txtResult.text = I2.Loc.ScriptLocalization.Get("key_ATTACKWON");
            SetColor(isPerfectWin ? PVPlog_yellow : PVPlog_red);
            if(intellost > 0)
            {
                txtIntel.text = "-" + intellost;
            }
            else
            {
                txtIntel.text = string.Empty;
            }
            
            intelObj.SetActive(true);
            // Exactly one of revenge and view is shown, chosen by the session's CanTakeRevenge.
            btnRevenge.gameObject.SetActive(slotSession.CanTakeRevenge);
            btnView.gameObject.SetActive(!slotSession.CanTakeRevenge);
        }

        if(slotSession.OppnInfo.GetPic() != null)
        {
            OppPic.texture = slotSession.OppnInfo.GetPic();
        }
    }

    void SetColor(Color col)
    {
        slotboarder.color = col;
        picboarder.color = col;

        txtResult.color = col;
        txtIntel.color = col;
    }

    public void ButtonRevenge()
    {
        SetRevengeMatch(slotSession.OppnInfo.userName);
    }

    public void ButtonView()
    {
        SetBattleLogPopup();
    }

    public void ButtonTauntCard()
    {

    }

    #region REVENGE & VIEW REPLAY
    public void GotoMatch(RG_Session currentSession, PlayerProfile Oppprofile, string tag)
    {
        // The event is static, so every subscribed slot hears every match; the tag check keeps
        // only the one for this slot's opponent.
        if (tag.Contains(this.slotSession.OppnInfo.userName) && currentSession != null)
        {
            SingletonManager<GlobalManager>.Get.SetEquippedHAORLAVehicle(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey, eVehicleType.HIGHALTITUDE);
            SingletonManager<GlobalManager>.Get.m_currentOpponentProfile = OppProfile;

            SingletonManager<GlobalManager>.Get.m_CurrentPVPMissionData = SingletonManager<GlobalManager>.Get.GetNextPVPMission();
            // The scene name is left in PlayerPrefs under NextLevelToLoad for the code that loads
            // the next level.
            PlayerPrefs.SetString("NextLevelToLoad", SingletonManager<GlobalManager>.Get.m_CurrentPVPMissionData.m_SceneName);

            ParentManager.ParentManager.SwitchState("UIGUIPVPConusmable", true);
            PopupController.Instance.DeactivatePopup();
        }
        // Unsubscribes on every call, so a non-matching reply also ends this slot's wait.
        AsyncController.OnMatchFoundEvent -= GotoMatch;

    }
    public void SetBattleLogPopup()
    {
        BattleLogPopup _battlepop = (BattleLogPopup)PopupController.Instance.ActivatePopup("BattleLogPopup", null, SlideFrom.RIGHTSIDE);
        _battlepop.SetInfo(slotSession.OppnInfo.userName, OppPic, isPremiumweaponUsed);
    }
    public void SetRevengeMatch(string username)
    {
        FetchOppProfile();
        PopupController.Instance.ActivatePopup("RevengeLoading", null, SlideFrom.RIGHTSIDE);

    }
    public void GetUserProfile(PlayerProfile oppprofile, string tag)
    {
        // Only a reply whose tag carries both this opponent's name and the revenge prefix goes on
        // to TakeRevenge; any other reply closes the loading popup.
        if (tag.Contains(this.slotSession.OppnInfo.name) && tag.Contains(revengeTag) && oppprofile != null)
        {
            OppProfile = oppprofile;
            TakeRevenge(tag);
        }
        else
        {
            PopupController.Instance.DeactivatePopup();
        }
        AsyncController.ProfileReceviedEvent -= GetUserProfile;
    }

    public void FetchOppProfile()
    {
        // Subscribes before sending the request, so the reply cannot arrive unheard; the tag
        // becomes revengeTag, an underscore and the name.
        AsyncController.ProfileReceviedEvent += GetUserProfile;
        FetchUserGameData(slotSession.OppnInfo.name);
    }


    public void FetchUserGameData(string username)
    {
        AsyncController.Instance.GetUserProfile(username, revengeTag + "_" + username);
    }
    void TakeRevenge(string tag)
    {
        AsyncController.OnMatchFoundEvent += GotoMatch;
        // League id and name are copied onto the session only while the selected league has
        // started.
        if (AsyncController.Instance.Currentleaguedata != null &&
            AsyncController.Instance.Currentleaguedata.currentSelectedleague.Status == RG_AsyncMultiplayer.RG_LeagueStatus.Started)
        {
            this.slotSession.leagueId = AsyncController.Instance.Currentleaguedata.currentSelectedleague.id;
            this.slotSession.leagueName = AsyncController.Instance.Currentleaguedata.currentSelectedleague.name;
        }

        RG_AsyncMultiplayer.Instance.TakeRevenge(slotSession, tag);
    }


    #endregion


}
