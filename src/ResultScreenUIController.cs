/*
 * Fills the result screen from GlobalManager. SetAllUIInfo hides the three currency icons and both
 * mode containers, then EnablePVPUI or EnablePVEUI shows one mode and, within it, either the
 * victory or the defeat container. Start switches to the initial prefab's state, both navigation
 * methods switch the parent to the map screen, and GoTORewardScreen swaps the mode containers for
 * the reward container.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Facebook.Unity;

public class ResultScreenUIController : BaseUIController 
{
    public RawImage m_pvpOpponentProfilePic;
    public Text m_pvpVictoryPoints, m_pvpMissionRewardCurr, m_pvpVictoryOpponentName, m_pvpDefeatOpponentName;
    public Texture2D m_defaultFBProfilePic;
    public GameObject m_pvpContainer, m_pvpDefeatContainer, m_pvpVictoryContainer, m_pvpCommonContainer;
	
	public Image m_currencyGrindIcon,m_currencyPremiumIcon,m_currencyIntellIcon;

    public GameObject m_pveContainer, m_pveDefeatContainer, m_pveVictoryContainer, m_pveCommonContainer;

    public Text m_pvePlayerXpValue, m_pveVehicleXpValue, m_missionRewardCurr, m_pveLoseText;

    public GameObject m_rewardContainer;

	public override void Awake()
	{
		base.Awake ();
	}
	public override void OnEnable()
	{
			base.OnEnable();
	}
			
	/// <summary>
	/// Copies the mission's three currency rewards into a holder and lets GetNonZeroCurrency pick
	/// one, then shows only the icon for that type along with its amount.
	/// </summary>
	void CheckForPVECurrencyReward()
	{
		m_currencyGrindIcon.enabled = false;
		m_currencyPremiumIcon.enabled = false;
		m_currencyIntellIcon.enabled = false;
		
		CurrencyHolder holder = new CurrencyHolder();
		holder.GrindCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GrindCurrency;
		holder.PremiumCurrecny = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.PremiumCurrecny;
		holder.IntelCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency;
		
		CurrencyItem item = new CurrencyItem();
		item = holder.GetNonZeroCurrency();
		
		switch(item.type)
		{
		case eCurrencyType.GRIND:
			m_currencyGrindIcon.enabled = true;
			break;
		case eCurrencyType.INTEL:
			m_currencyIntellIcon.enabled = true;
			break;
		case eCurrencyType.PREMIUM:
			m_currencyPremiumIcon.enabled = true;
			break;
		}
		
		m_missionRewardCurr.text = item.value.ToString();
	}

	/// <summary>
	/// Hides everything first, so only the branch chosen below is left visible.
	/// </summary>
	public override void SetAllUIInfo()
    {
		m_currencyGrindIcon.enabled = false;
		m_currencyPremiumIcon.enabled = false;
		m_currencyIntellIcon.enabled = false;

        DisableGO(m_pveContainer);
        DisableGO(m_pveCommonContainer);

        DisableGO(m_pvpContainer);
        DisableGO(m_pvpCommonContainer);

        if (SingletonManager<GlobalManager>.Get.IsPVP)
        {
            EnablePVPUI();
       }
        else
        {
            EnablePVEUI();
        }

    }

    void EnablePVEUI()
    {
        EnableGO(m_pveContainer);
        EnableGO(m_pveCommonContainer);

        DisableGO(m_pveDefeatContainer);
        DisableGO(m_pveVictoryContainer);

        if (SingletonManager<GlobalManager>.Get.m_isPVEMissionWon)
        {
			CheckForPVECurrencyReward();
            m_pvePlayerXpValue.text = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.PlayerXPReward.ToString();
            EnableGO(m_pveVictoryContainer);
        }
        else
        {
            // Without a LastCompleteObjective, the defeat text keeps whatever it already held.
            if (SingletonManager<GlobalManager>.Get.LastCompleteObjective)
            {
                m_pveLoseText.text = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.LastCompleteObjective.LoseDescKey); 
            }

            EnableGO(m_pveDefeatContainer);
        }
    }

    void EnablePVPUI()
    {
        EnableGO(m_pvpContainer);
        EnableGO(m_pvpCommonContainer);

        DisableGO(m_pvpVictoryContainer);
        DisableGO(m_pvpDefeatContainer);

        m_pvpVictoryPoints.text = SingletonManager<GlobalManager>.Get.m_playerProfile.m_pvpVictoryPoints.ToString();
        
		// Falls back to the default picture when the opponent has none.
		Texture2D profilePickPath = AsyncController.Instance.CurrentOpponentuser.GetPic();
		if(profilePickPath)
			m_pvpOpponentProfilePic.texture = profilePickPath;
		else
			m_pvpOpponentProfilePic.texture = m_defaultFBProfilePic;
		
        // Both the victory and the defeat label get the opponent's name, because only one of them
        // is shown.
        m_pvpDefeatOpponentName.text = m_pvpVictoryOpponentName.text = AsyncController.Instance.CurrentOpponentuser.name;

        if (SingletonManager<GlobalManager>.Get.m_isPVEMissionWon)
        {
            // The intel reward for beating this opponent is both displayed and added to the
            // player's GemsStolen total, once per call of this method on a win.
            m_pvpMissionRewardCurr.text = SingletonManager<GlobalManager>.Get.PlayerWinIntelReward(SingletonManager<GlobalManager>.Get.m_currentOpponentProfile).ToString();
			SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.GemsStolen +=SingletonManager<GlobalManager>.Get.PlayerWinIntelReward(SingletonManager<GlobalManager>.Get.m_currentOpponentProfile);

            EnableGO(m_pvpVictoryContainer);
        }
        else
        {
            EnableGO(m_pvpDefeatContainer);
        }
    }

    /// <summary>
    /// Replaces the base Start: when an initial prefab is set, it switches to that prefab's state
    /// by name with all three flags false.
    /// </summary>
    public override void Start()
    {
        if (m_IntialPrefab != null)
        {
            SwitchState(m_IntialPrefab.name, false, false, false);
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public void GoToHome()
    {
        ParentManager.SwitchState("UGUIMapScreen", true, true, true);
    }

    /// <summary>
    /// Goes to the map screen exactly as GoToHome does.
    /// </summary>
    public void GoToPVP()
    {
        ParentManager.SwitchState("UGUIMapScreen", true, true, true);
    }
	
	/// <summary>
	/// Hides both mode containers and shows the reward container.
	/// </summary>
	public void GoTORewardScreen()
	{
		m_pveContainer.SetActive (false);
		m_pvpContainer.SetActive (false);
		m_rewardContainer.SetActive (true);
	}
}
