/*
 * Runs the level-up popup: it first shows the previous level, then switches to the current level,
 * plays sounds and effects, and reveals the reward for the player's XP. Public handlers with no
 * caller in this class drive the sequence, and `EnableVFXOnLevelUp` schedules `EnableRewardInfo`
 * after `m_rewardInfoDelay` seconds. `EnableRewardInfo`, `ClaimReward` and `SendRGAforLevelUp`
 * each ask `GetRewardForXP` for the reward from the same XP amount. `ClaimReward` grants that
 * reward, sends the analytics event, closes the popup and logs the new level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelUpPopUp : DoneButtonPopup
{
    [SerializeField] public Text m_rewardValue;  
    [SerializeField] public Image m_imgIntelCurrencyReward;
    [SerializeField] public Image m_imgGrindCurrencyReward;
    [SerializeField] public Image m_imgPremiumCurrencyReward;
    /// <summary>
    /// Seconds between the level-up effect turning on and the reward panel appearing.
    /// </summary>
    [SerializeField] public float m_rewardInfoDelay;
    [SerializeField] public GameObject m_levelUpPopUpInfo;
    [SerializeField] public GameObject m_rewardForLevelUpInfo;
    [SerializeField] public GameObject m_vfxForLevelUp;
    [SerializeField] public GameObject m_vfxForGoldReward;
    [SerializeField] public Text m_txtlevelUp;

    /// <summary>
    /// Seconds `PlaySlamSFX` waits before playing the "levelup" sound.
    /// </summary>
    [SerializeField] public float m_slamSFXDelay = 0.2f;
    /// <summary>
    /// Uniform scale given to the level text's parent when the number switches. For example, 5
    /// makes it five times its normal size.
    /// </summary>
    [SerializeField] public float m_lvlPunchAnimFrom = 5f;

    // Start is called before the first frame update
    void Start()
    {
        m_levelUpPopUpInfo.SetActive(true);
        m_rewardForLevelUpInfo.SetActive(false);
        // Shows one level below the stored level, so the popup opens on the level the player just
        // left and can count up to the new one.
        int levelNo = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level - 1;
        m_txtlevelUp.text = levelNo.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnLevelAnimStep1Complete()
    {
        // Replaces the previous level with the current one.
        m_txtlevelUp.text = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level.ToString();
        m_txtlevelUp.transform.parent.gameObject.transform.localScale = new Vector3(m_lvlPunchAnimFrom, m_lvlPunchAnimFrom, m_lvlPunchAnimFrom);
        // Ends the looping "counter" sound that `OnStart` began.
        AudioController.Instance.StopUISound("counter");
    }
    public void EnableVFXOnLevelUp()
    {
        m_vfxForLevelUp.SetActive(true);
        // The method is called by its string name, so renaming `EnableRewardInfo` would silently
        // stop the reward panel from appearing.
        Invoke("EnableRewardInfo", m_rewardInfoDelay);
    }
    public void PlaySlamSFX()
    {
        StartCoroutine(StartSlamSFX(m_slamSFXDelay));
    }

    IEnumerator StartSlamSFX(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        AudioController.Instance.PlayUISound("levelup", false);
    }

    public void ClaimReward()
    {
        // Grants the reward before `SendRGAforLevelUp` runs, so the analytics event reads the
        // wallet after this call.
        SingletonManager<GlobalManager>.Get.AddCurrency(SingletonManager<GlobalManager>.Get.m_dataWarehouse.PlayerDataManager.GetRewardForXP(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.XPAmount));        
        SendRGAforLevelUp();
        CloseCurrentPopup();
        FacebookController.Instance.LogAchievedLevelEvent(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level);
    }

    private void EnableRewardInfo()
    {
        m_vfxForGoldReward.SetActive(true);
        AudioController.Instance.PlayUISound("reward_gold", false);
        // All three currency icons are hidden first, so that at most one is visible afterwards.
        m_imgIntelCurrencyReward.enabled = false;
        m_imgGrindCurrencyReward.enabled = false;
        m_imgPremiumCurrencyReward.enabled = false;
        CurrencyHolder curHolder = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PlayerDataManager.GetRewardForXP(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.XPAmount);        
        // When every amount is zero, the level-up panel stays up and no reward panel is shown.
        if (curHolder.PremiumCurrecny != 0 || curHolder.GrindCurrency != 0 || curHolder.IntelCurrency != 0 ) 
        {
            m_levelUpPopUpInfo.SetActive(false);
            m_rewardForLevelUpInfo.SetActive(true);
            // Only one currency is shown, checked in the order premium, grind, intel. For example,
            // premium 50 with grind 200 shows the premium icon and "50".
            if ( curHolder.PremiumCurrecny != 0)
            {
                m_imgPremiumCurrencyReward.enabled = true;
                m_rewardValue.text = curHolder.PremiumCurrecny.ToString();
            }
            else if ( curHolder.GrindCurrency != 0)
            {   
                m_imgGrindCurrencyReward.enabled = true;
                m_rewardValue.text = curHolder.GrindCurrency.ToString();
            }
            else if ( curHolder.IntelCurrency != 0)
            {
                m_imgIntelCurrencyReward.enabled = true;
                m_rewardValue.text = curHolder.IntelCurrency.ToString();
            } 
            else
            {
                 m_imgPremiumCurrencyReward.enabled = true;
                 m_rewardValue.text = curHolder.PremiumCurrecny.ToString();
            }  
        }
    }
    
    public void OnStart()
    {
        // Starts the "counter" sound looping; `OnLevelAnimStep1Complete` stops it.
        AudioController.Instance.PlayUISound("counter", true);
    }

    public void StartWeaponsSFX()
    {
        AudioController.Instance.PlayUISound("level_popup_weapons", false);
        Debug.LogError("weapons");
    }
    private void SendRGAforLevelUp()
    {
        RGAEvent eventBean = new RGAEvent();
        eventBean.EventName = "Level_Up";
        eventBean.Param_0 = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level;
        eventBean.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        eventBean.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        eventBean.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        eventBean.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        eventBean.Param_10 = "Source";

        CurrencyHolder curHolder = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PlayerDataManager.GetRewardForXP(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.XPAmount);
        // Only the currency returned by `GetNonZeroCurrency` is reported, even if the reward holds
        // more than one.
        CurrencyItem nonZeroCur = curHolder.GetNonZeroCurrency();
        // Currency IDs are fixed as grind "1", intel "2" and premium "3". A type outside these
        // three leaves the currency fields unset.
        switch (nonZeroCur.type)
            {
                case eCurrencyType.GRIND:
                    eventBean.currencyID = "1";
                    eventBean.currencyAmount = "" + nonZeroCur.value;                   
                    eventBean.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
                    break;
                case eCurrencyType.INTEL:
                    eventBean.currencyID = "2";
                    eventBean.currencyAmount = "" + nonZeroCur.value;                   
                    eventBean.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                    break;
                case eCurrencyType.PREMIUM:
                    eventBean.currencyID = "3";
                    eventBean.currencyAmount = "" + nonZeroCur.value;                   
                    eventBean.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
                    break;
            }
        eventBean.SendEvent();
    }

}
