/*
 * Builds the post-match PVP result screen: on enable it fills in the player's and the opponent's
 * names, pictures and threat ratings, picks win or loss stamps and reward amounts from the last
 * mission state, and shows the match time and league data. Reward values are worked out once in
 * SetOpponentData and then used by the count-up animations and by AddRewardToWallet, which credits
 * intel and victory points only after a win. AddIntelRewardToWallet caps the intel reward at the
 * vault capacity, and that capped value is what AddRewardToWallet later credits if it runs
 * afterwards. GoToMapScreen picks the exit path from the tutorial state.
 */
using System;
using System.Collections;
using DG.Tweening;
using Facebook.Unity;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using RG_Async;
using Utils;

public class PVPRewardScreen : MonoBehaviour
{
    public Text videoshareBtnText;
    public Color videoshareBtnDisableColor;
    public Color videoshareBtnEnableColor;

    public GameObject playerStampObj;
    public Image playerStampImge;
    public Text playerStampText;

    [Space]
    public GameObject userObj;
    public Text userNametxt;
    public Text userVPValuetxt;
    public RawImage userProfilePic;
    public Text userCombinTRtxt;
    public GameObject UsercompareArrow;

    [Space]
    public GameObject oppUserObj;
    public Text oppUsernametxt;
    public RawImage oppUserpic;
    public Text oppUserBasethreatrateTxt;
    public GameObject oppUsercompareArrow;

    [Space]
    public Text rewardPointsTxt;
    public Text matchTimeTxt;
    [Space]
    public GameObject stampobj;
    public Image stampimge;
    public Text stampText;
    public GameObject ButtonsContainer;
    public Text matchTimetxt;
    public RewardScreenController rewardcontroller;
    /// <summary>
    /// Sum of the threat ratings of the two equipped vehicles, set in SetUserInfoUI and compared
    /// against the opponent's base rating in SetOpponentData, so SetUserInfoUI must run first.
    /// </summary>
    int userAttackTR;
    /// <summary>
    /// Whatever texture the opponent RawImage held when the screen was enabled; used when the
    /// opponent has no picture.
    /// </summary>
    private Texture defaultTexture;
    [HideInInspector]
    public int rewardIntelvalue;
    [HideInInspector]
    public int rewardVPvalue;
    /// <summary>
    /// Invoked at the end of AddIntelRewardToWallet whether or not any intel was awarded.
    /// </summary>
    public AnimationClassEvents AfterRewardCountEvent;
    public PVPLeagueDisplayGroup eventdisplaygroup;
    /// <summary>
    /// Raised with "won" or "lost" by SetOpponentData; nothing is raised when the mission state is
    /// None.
    /// </summary>
    public InputField.SubmitEvent Result;
    public GameObject videoshareBtn;
    bool m_isRecordingBtnOn = false;

    /// <summary>
    /// True only after SetOpponentData sees a completed mission; passed to the ad manager in
    /// OnEnable.
    /// </summary>
    bool fightwon = false;
    /// <summary>
    /// Counts the running animations of the two-amount NumberAnimation overload: raised when one
    /// starts and lowered when it finishes.
    /// </summary>
    int countAudioPoll = 0;

    /// <summary>
    /// Checks for recorded video share.
    /// </summary>
    void CheckForRecordedVideoShare()
    {
        // Unconditionally marks recording as available and shows the share button each time the
        // screen is enabled.
        m_isRecordingBtnOn = true;
        videoshareBtn.SetActive(true);
    }

    /// <summary>
    /// Calls when video share button clicked on UI.
    /// </summary>
    public void VideoShareButtonClicked()
    {

        // Greys the share button's text and graphic, then blocks further clicks so the share
        // cannot be triggered twice.
        RecordButtonEnableDisable(false);
        videoshareBtn.GetComponent<Button>().interactable = false;
    }

    void OnEnable()
    {

        CheckForRecordedVideoShare();
        if (m_isRecordingBtnOn)
        {

        }

        // Captured before SetOpponentData swaps in the opponent's picture, so a missing picture
        // falls back to what was showing at enable time.
        defaultTexture = oppUserpic.texture;
        SetUserInfoUI();
        SetOpponentData();
        // The session time is treated as seconds; the round trip through TimeSpan yields the same
        // whole-second count for formatting.
        TimeSpan timeSpan = TimeSpan.FromSeconds(SingletonManager<GlobalManager>.Get.currentPvpmatchsessiontime);
        string MMATimeString = Utils.UtilityClass.CovertTimeToString((int)timeSpan.TotalSeconds);
        matchTimetxt.text = MMATimeString;
        eventdisplaygroup.SetValues(AsyncController.Instance.Currentleaguedata);
        if (SingletonManager<GlobalManager>.Get.IsPVP)
        {
            // Runs after SetOpponentData so the won or lost flag reflects this match.
            RGAdSupportManager.OnMissionEndPVP(fightwon);
        }

    }

    private int GetPlayerGrindCurrency()
    {
        return (int)SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
    }

    private int GetPlayerPremiumCurrency()
    {
        return (int)SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
    }

    private int GetPlayerIntel()
    {
        return (int)SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
    }

    void SetUserInfoUI()
    {
        // The player's attack rating is the threat rating of the vehicle under the equipped HA key
        // plus that of the vehicle under the equipped LA key.
        userAttackTR = SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey)) + SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey));
        userNametxt.text = AsyncController.Instance.M_Username;
        // Shows the total victory points; VPAnimation later overwrites this text with the count-up
        // of the reward.
        userVPValuetxt.text = SingletonManager<GlobalManager>.Get.m_playerProfile.m_pvpVictoryPoints.ToString();
        userCombinTRtxt.text = userAttackTR.ToUnit();
        // The profile picture is replaced only when the multiplayer player has one; otherwise the
        // RawImage keeps its current texture.
        if (RG_AsyncMultiplayer.Instance.CurrentPlayer.GetPic() != null)
        {
            userProfilePic.texture = RG_AsyncMultiplayer.Instance.CurrentPlayer.GetPic();
        }

    }

    public void SetOpponentData()
    {
        // Stays 0 when there is no current opponent profile, which makes the comparison depend
        // only on whether the player's rating is above zero.
        int oppBaseTR = 0;
        if (SingletonManager<GlobalManager>.Get.m_currentOpponentProfile != null)
        {
            oppBaseTR = SingletonManager<GlobalManager>.Get.GetUserPVPBaseThreatRating(SingletonManager<GlobalManager>.Get.m_currentOpponentProfile);
        }
        oppUsernametxt.text = AsyncController.Instance.CurrentSession.OppnInfo.name;
        Texture oppTempPic = AsyncController.Instance.CurrentSession.OppnInfo.GetPic();
        if (oppTempPic == null)
            oppUserpic.texture = defaultTexture;
        else
            oppUserpic.texture = oppTempPic;
        oppUserBasethreatrateTxt.text = oppBaseTR.ToUnit();
        CompareAndSetUserWithOpponent(userAttackTR, oppBaseTR, UsercompareArrow, oppUsercompareArrow, oppUserBasethreatrateTxt);
        // A completed mission, regular or survival, counts as a win: intel and VP rewards are
        // computed from the opponent profile, and the stamps show the opponent defeated and the
        // player victorious.
        if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed || SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival)
        {
            Result.Invoke("won");
            rewardIntelvalue = SingletonManager<GlobalManager>.Get.PlayerWinIntelReward(SingletonManager<GlobalManager>.Get.m_currentOpponentProfile);
            rewardVPvalue = SingletonManager<GlobalManager>.Get.PlayerWinVictoryPoints();
            stampText.color = SingletonManager<ColorManager>.Get.TextWarning_Color;
            stampimge.color = SingletonManager<ColorManager>.Get.TextWarning_Color;
            stampText.text = ScriptLocalization.Get("KEY_Defeat");
            playerStampImge.color = playerStampText.color = SingletonManager<ColorManager>.Get.Green_Color;
            playerStampText.text = ScriptLocalization.Get("KEY_victory");
            fightwon = true;
        }
        else if (SingletonManager<GlobalManager>.Get.lastmissionState >= MissionManagerScript.MissionState.Fail)
        {
            Result.Invoke("lost");
            rewardIntelvalue = 0;
            rewardVPvalue = 0;
            stampText.color = SingletonManager<ColorManager>.Get.Green_Color;
            stampimge.color = SingletonManager<ColorManager>.Get.Green_Color;
            stampText.text = ScriptLocalization.Get("KEY_victory");
            playerStampImge.color = playerStampText.color = SingletonManager<ColorManager>.Get.TextWarning_Color;
            playerStampText.text = ScriptLocalization.Get("KEY_Defeat");
            ButtonsContainer.SetActive(true);
            fightwon = false;
        }
        else if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.None)
        {
            rewardIntelvalue = 0;
            rewardVPvalue = 0;
            stampText.color = SingletonManager<ColorManager>.Get.Green_Color;
            stampimge.color = SingletonManager<ColorManager>.Get.Green_Color;
            stampText.text = ScriptLocalization.Get("KEY_victory");
            playerStampImge.color = playerStampText.color = SingletonManager<ColorManager>.Get.TextWarning_Color;
            playerStampText.text = ScriptLocalization.Get("KEY_Defeat");
            ButtonsContainer.SetActive(true);
            fightwon = false;
        }
        stampobj.SetActive(true);
        playerStampObj.SetActive(true);

    }
    public void IntelRewardAnimation()
    {
        // Counts the reward label up from 0 to the intel reward, then starts the wallet count-up
        // in parallel.
        StartCoroutine(NumberAnimation(rewardPointsTxt, rewardIntelvalue, 1, null, 0));
        AddIntelRewardToWallet();
    }

    public void VPAnimation()
    {
        // Counts from 0 up to the VP reward. ActivateButtons runs when it ends, which is how the
        // buttons appear after a win.
        StartCoroutine(NumberAnimation(userVPValuetxt, rewardVPvalue, 1, ActivateButtons));
    }

    public void AddIntelRewardToWallet()
    {
        if (rewardIntelvalue > 0)
        {
            // Caps the reward at the vault's free space. Example: capacity 1000, wallet 950,
            // reward 100 gives 1050 >= 1000, so the reward becomes 50.
            if (((int)rewardIntelvalue + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency) >= SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity)
            {
                rewardIntelvalue = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
            }

            // Only animates the wallet label from the current intel to intel plus reward; the
            // currency itself is added by AddRewardToWallet.
            StartCoroutine(NumberAnimation(rewardcontroller.m_playerIntel, GetPlayerIntel(), GetPlayerIntel() + rewardIntelvalue, rewardIntelvalue, 1, rewardcontroller.CheckIntelMaxed));
        }
        if (AfterRewardCountEvent != null)
        {
            AfterRewardCountEvent();
        }
    }


    /// <summary>
    /// Each frame it adds the difference divided by the expected frame count, with a minimum of 1.
    /// Example: duration 1 at 60 fps gives 60 updates; a difference of 600 steps by 10, while 30
    /// gives 0 and so steps by 1, taking 30 frames.
    /// </summary>
    IEnumerator NumberAnimation(Text textcomp, int startAmt, int amount, int difference, float duration,
        Action completeCallback = null)
    {
        while (startAmt < amount)
        {
            int numberofupdates = Mathf.RoundToInt(duration / Time.deltaTime);

            int incrementdelta;
            // difference / numberofupdates is integer division, so the rounding has no effect and
            // small differences truncate to 0 before the minimum of 1 applies.
            int tempdelta = Mathf.RoundToInt(difference / numberofupdates);
            if (tempdelta <= 0)
                incrementdelta = 1;
            else
                incrementdelta = tempdelta;

            startAmt += incrementdelta;

            textcomp.text = startAmt.ToString();
            yield return null;
        }
        // The value can overshoot, for example by stepping 10 past a target of 605, so the exact
        // target is written once the loop ends.
        textcomp.text = amount.ToString();
        if (completeCallback != null)
        {
            completeCallback();
        }
    }
    void ActivateButtons()
    {
        // Runs when the VP count-up finishes, so the intel-cap check and the buttons come after
        // the animation.
        rewardcontroller.CheckIntelMaxed();
        ButtonsContainer.SetActive(true);
    }

    public void AddRewardToWallet()
    {
        // Credits rewards only for a completed mission. Intel is added as a currency item using
        // the possibly capped rewardIntelvalue, then the profile scores are pushed.
        if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed || SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival)
        {
            SingletonManager<GlobalManager>.Get.SetPlayerVictoryPoints();
            CurrencyItem currency = new CurrencyItem();
            currency.type = eCurrencyType.INTEL;
            currency.value = rewardIntelvalue;
            SingletonManager<GlobalManager>.Get.AddCurrencyItem(currency);
            AsyncController.Instance.UpdatePlayerProfileScores();
        }
    }


    /// <summary>
    /// If the player's rating is higher, the player's arrow is green and the opponent's arrow is
    /// red and turned 180 degrees. If it is lower, the colours and rotations are swapped and the
    /// opponent's rating turns red. If they are equal, both arrows are hidden.
    /// </summary>
    void CompareAndSetUserWithOpponent(int userAttackTR, int opponentDefenceTR, GameObject Userarrow, GameObject oppUserarrow, Text OppBaseTR)
    {

        Userarrow.SetActive(true);
        oppUserarrow.SetActive(true);
        if (userAttackTR > opponentDefenceTR)
        {

            Userarrow.GetComponent<Image>().color = Color.green;
            oppUserarrow.transform.localEulerAngles = new Vector3(0, 0, 0);

            Userarrow.SetActive(true);
            oppUserarrow.GetComponent<Image>().color = Color.red;
            oppUserarrow.transform.localEulerAngles = new Vector3(0, 0, 180);
            oppUserarrow.SetActive(true);
            OppBaseTR.color = SingletonManager<ColorManager>.Get.Green_Color;
        }
        else if (userAttackTR < opponentDefenceTR)
        {

            Userarrow.GetComponent<Image>().color = Color.red;
            Userarrow.transform.localEulerAngles = new Vector3(0, 0, 180);
            Userarrow.SetActive(true);
            oppUserarrow.GetComponent<Image>().color = Color.green;
            oppUserarrow.transform.localEulerAngles = new Vector3(0, 0, 0);
            oppUserarrow.SetActive(true);
            OppBaseTR.color = SingletonManager<ColorManager>.Get.Red_Color;
        }
        else
        {
            Userarrow.SetActive(false);
            oppUserarrow.SetActive(false);
            OppBaseTR.color = SingletonManager<ColorManager>.Get.Green_Color;
        }



    }
    /// <summary>
    /// Counts from value up to amount in about duration seconds. Each frame adds amount divided by
    /// the expected frame count, with a minimum of 1. The final text is set to amount exactly
    /// before the callback runs.
    /// </summary>
    IEnumerator NumberAnimation(Text textcomp, int amount, float duration, Action completeCallback = null, int value = 0)
    {
        countAudioPoll++;
        while (value < amount)
        {
            int numberofupdates = Mathf.RoundToInt(duration / Time.deltaTime);

            int incrementdelta;
            int tempdelta = Mathf.RoundToInt(amount / numberofupdates);
            if (tempdelta <= 0)
                incrementdelta = 1;
            else
                incrementdelta = tempdelta;

            value += incrementdelta;

            textcomp.text = value.ToString();
            yield return null;
        }
        textcomp.text = amount.ToString();
        countAudioPoll--;
        if (completeCallback != null)
        {
            completeCallback();
        }
    }

    public void GoToMapScreen()
    {
        // The interstitial is requested before any navigation or reward step, for every exit path.
        RGAdSupportManager.ShowInterstitialAd(RGAdSupportManager.fightEndPlacementValue);
        if (SingletonManager<TutorialManager>.Get != null)
        {
            {
                // For tutorial states from SP4_MISSION through SP14_ZOOMOUT inclusive, the mission
                // is ended and rewards are credited before the switch below runs.
                if (SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.SP4_MISSION &&
                    SingletonManager<TutorialManager>.Get.CurrentState() <= TutorialManager.TutorialState.SP14_ZOOMOUT)
                {
                    SingletonManager<GlobalManager>.Get.OnMissionEnd();
                    AddRewardToWallet();
                }
            }
            if (SingletonManager<GlobalManager>.Get.IsPVP)
            {
                SingletonManager<TutorialManager>.Get.SendRGA("FTUE_PVP", "PVP_Mission_End", "Source", "2", rewardIntelvalue.ToString(), SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency.ToString());
            }
            // Tutorial states not listed here neither credit rewards in the switch nor leave the
            // screen.
            switch (SingletonManager<TutorialManager>.Get.CurrentState())
            {
                // Credits rewards, saves the next checkpoint and the game data, and goes to the
                // map only when IncrementAndcheckTutorialSceneToLoad returns false.
                case TutorialManager.TutorialState.REWARDS_CURRENCY_INFO:
                    AddRewardToWallet();
                    SingletonManager<TutorialManager>.Get.SaveNextCheckPoint();
                    AsyncController.Instance.UpdatePlayerGameData();
                    if (!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
                    {
                        rewardcontroller.ParentManager.SwitchState(eSTATE.UGUIMapScreen.ToString(), true, true, true);
                    }
                    break;
                // Advances the checkpoint without crediting any reward.
                case TutorialManager.TutorialState.S4_REWARD_4:
                case TutorialManager.TutorialState.S5_REWARDS_5:
                    SingletonManager<TutorialManager>.Get.SaveNextCheckPoint();
                    AsyncController.Instance.UpdatePlayerGameData();
                    if (!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
                    {
                        rewardcontroller.ParentManager.SwitchState(eSTATE.UGUIMapScreen.ToString(), true, true, true);
                    }
                    break;
                // Besides the reward, grants the default consumable and marks the PVP tutorial as
                // visited before saving, so the flag is included in the game data update.
                case TutorialManager.TutorialState.S6_REWARD_6:
                    AddRewardToWallet();
                    SingletonManager<GlobalManager>.Get.GiveDefaultConsumable();
                    SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited = true;
                    SingletonManager<TutorialManager>.Get.SaveNextCheckPoint();
                    AsyncController.Instance.UpdatePlayerGameData();
                    if (!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
                    {
                        rewardcontroller.ParentManager.SwitchState(eSTATE.UGUIMapScreen.ToString(), true, true, true);
                    }
                    break;
                // Opens the tutorial reward popup on the canvas-tagged object. SetAsLastSibling
                // draws the popup last, on top of its siblings, and no reward is credited here.
                case TutorialManager.TutorialState.REWARD_2:
                case TutorialManager.TutorialState.S3_REWARD_3:
                    GameObject canvasObject = GameObject.FindGameObjectWithTag(Utils.eGameConstants.Canvas.ToString());
                    PopupController.Instance.ActivatePopup("FTUERewardScreen(New)", canvasObject, SlideFrom.RIGHTSIDE);
                    SingletonManager<TutorialManager>.Get.FTUEPOpUp.GetComponent<RectTransform>().SetAsLastSibling();
                    break;
                case TutorialManager.TutorialState.PVE_ENDS:
                    AddRewardToWallet();
                    rewardcontroller.ParentManager.SwitchState(eSTATE.UGUIMapScreen.ToString(), true, true, true);
                    break;
            }
        }
        else
        {

            // Outside the tutorial the screen switch is requested before the reward is credited.
            rewardcontroller.ParentManager.SwitchState(eSTATE.UGUIMapScreen.ToString(), true, true, true);
            AddRewardToWallet();
        }
    }

    public void ShareBtnClick()
    {

    }

    /// <summary>
    /// Shows or hides obj. When shown, each node and child gets one treatment, in this priority: a
    /// Button gets interactable, else an Image gets alpha 1 or 0.5, else a Text gets the same
    /// alpha. The method recurses into children that have their own children.
    /// </summary>
    private void FadeinAnimation4AllChild(Transform obj, bool interactable, bool showobj = true)
    {
        obj.gameObject.SetActive(showobj);
        if (!showobj)
            return;
        Image image = obj.GetComponent<Image>();
        Text text = obj.GetComponent<Text>();
        Button button = obj.GetComponent<Button>();
        if (button)
        {
            button.interactable = interactable;
        }
        else if (image)
        {
            Color imgColor = image.color;
            imgColor.a = (interactable == true) ? 1f : .5f;
            image.color = imgColor;
        }
        else if (text)
        {
            Color textColor = text.color;
            textColor.a = (interactable == true) ? 1f : .5f;
            text.color = textColor;
        }
        foreach (Transform child in obj)
        {
            image = child.GetComponent<Image>();
            text = child.GetComponent<Text>();
            button = child.GetComponent<Button>();
            if (button)
            {
                button.interactable = interactable;
            }
            else if (image)
            {
                Color imgColor = image.color;
                imgColor.a = (interactable == true) ? 1f : .5f;
                image.color = imgColor;
            }
            else if (text)
            {
                Color textColor = text.color;
                textColor.a = (interactable == true) ? 1f : .5f;
                text.color = textColor;
            }
            if (child.childCount > 0)
            {
                // The recursive call uses the default showobj of true, so nested children are also
                // set active.
                FadeinAnimation4AllChild(child, interactable);
            }
        }
    }

    /// <summary>
    /// Colours both the label and the button's target graphic with the enable or disable colour;
    /// interactability is left to the caller.
    /// </summary>
    private void RecordButtonEnableDisable(bool _enableDisable)
    {
        if (_enableDisable)
        {
            // don't have access to the button image or text but they are on videoshareBtn
            Color enableColor = videoshareBtnEnableColor;
            Graphic videographic = videoshareBtn.GetComponent<Button>().targetGraphic;
            videoshareBtnText.color = enableColor;
            videographic.color = enableColor;
        }
        else
        {
            // don't have access to the button image or text but they are on videoshareBtn
            Color disableColor = videoshareBtnDisableColor;
            Graphic videographic = videoshareBtn.GetComponent<Button>().targetGraphic;
            videoshareBtnText.color = disableColor;
            videographic.color = disableColor;
        }
    }

}
