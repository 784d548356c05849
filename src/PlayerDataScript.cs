using UnityEngine;

/// <summary>
/// Player Data for specific level
/// </summary>
[System.SerializableAttribute]
public class PlayerData
{
    [SerializeField]
    int                     m_level;
    [SerializeField]
    int                     m_xpAmount;
    [SerializeField]
    string                  m_rankName;
    [SerializeField]
    CurrencyHolder          m_rewardCurrency;
    [SerializeField]
    int                     m_infantryKilled;
    [SerializeField]
    int                     m_vehicleKilled;
    [SerializeField]
    int                     m_gemsStolen;
    [SerializeField]
    bool                    m_isBaseVisited;
    [SerializeField]
    bool                    m_isCarrierVisited;
    [SerializeField]
    bool                    m_isShieldVisited;
    [SerializeField]
    bool                    m_isDestroyerVisited;
    [SerializeField]
    bool                    m_isEconomyVisited;
    [SerializeField]
    bool                    m_isBaseButtonClicked;
    [SerializeField]
    bool                    m_isPvpFtueVisited;
    [SerializeField]
    TutorialManager.FTUEStateHandler m_currentFtueState;
    [SerializeField]
    uint                    m_ftueState;
    [SerializeField]
    bool                    m_tutorialCompleted;
    /// <summary>
    /// Private with no SerializeField, so it is not saved and reads false after loading until set
    /// again.
    /// </summary>
    bool                    m_isPaidUser;
    

    /// <summary>
    /// Constructor
    /// </summary>
    public PlayerData()
    {
        m_rankName = null;
        // Creates the FTUE handler so CurrentFtueState is never null on a newly constructed
        // object.
        CurrentFtueState = new TutorialManager.FTUEStateHandler();
    }

    /// <summary>
    /// Public Reference to the Level
    /// </summary>
    public int Level
    {
        get
        {
            return m_level;
        }
        set
        {
            m_level = value;
        }
    }

    /// <summary>
    /// Public Reference to XP Amount/Threshold required to reach this level
    /// </summary>
    public int XPAmount
    {
        get
        {
            return m_xpAmount;
        }
        set
        {
            m_xpAmount = value;
        }
    }

    /// <summary>
    /// Public reference to the Rank name associated with this level
    /// </summary>
    public string RankName
    {
        get
        {
            return m_rankName;
        }
        set
        {
            m_rankName = value;
        }
    }

    /// <summary>
    /// Public Reference to the No. of Infantry Killed by player
    /// </summary>
    public int InfantryKilled
    {
        get
        {
            return m_infantryKilled;
        }
        set
        {
            m_infantryKilled = value;
        }
    }

    /// <summary>
    /// Public Reference to the No. of Vehicle Killed by player
    /// </summary>
    public int VehicleKilled
    {
        get
        {
            return m_vehicleKilled;
        }
        set
        {
            m_vehicleKilled = value;
        }
    }

    /// <summary>
    /// Public Reference to the No. of Gems Stolen by player
    /// </summary>
    public int GemsStolen
    {
        get
        {
            return m_gemsStolen;
        }
        set
        {
            m_gemsStolen = value;
        }
    }

    /// <summary>
    /// Public Reference to the Player State
    /// </summary>
    public TutorialManager.FTUEStateHandler CurrentFtueState
    {
        get
        {
            return m_currentFtueState;
        }
        set
        {
            m_currentFtueState = value;
        }
    }

    /// <summary>
    /// Public Reference FTUE State
    /// </summary>
    public uint FtueState
    {
        get
        {
            return m_ftueState;
        }
        set
        {
            m_ftueState = value;
        }
    }

    /// <summary>
    /// To Know Base Object is Visited or Not
    /// </summary>
    public bool IsBaseVisited
    {
        get
        {
            return m_isBaseVisited;
        }
        set
        {
            m_isBaseVisited = value;
        }
    }

    /// <summary>
    /// To Know Carrier Object is Visited or Not
    /// </summary>
    public bool IsCarrierVisited
    {
        get
        {
            return m_isCarrierVisited;
        }
        set
        {
            m_isCarrierVisited = value;
        }
    }

    /// <summary>
    /// To Know Shield Object is Visited Or Not
    /// </summary>
    public bool IsShieldVisited
    {
        get
        {
            return m_isShieldVisited;
        }
        set
        {
            m_isShieldVisited = value;
        }
    }

    /// <summary>
    /// To Know Destroyer Object Visited or Not
    /// </summary>
    public bool IsDestroyerVisited
    {
        get
        {
            return m_isDestroyerVisited;
        }
        set
        {
            m_isDestroyerVisited = value;
        }
    }

    /// <summary>
    /// To Know Economy Object is Visited or Not
    /// </summary>
    public bool IsEconomyVisited
    {
        get
        {
            return m_isEconomyVisited;
        }
        set
        {
            m_isEconomyVisited = value;
        }
    }

    /// <summary>
    /// To Know Base Slot Button Clicked are not
    /// </summary>
    public bool BaseButtonClicked
    {
        get
        {
            return m_isBaseButtonClicked;
        }
        set
        {
            m_isBaseButtonClicked = value;
        }
    }

    /// <summary>
    /// To Know PVP FTUE Performed Or Not
    /// </summary>
    public bool IsPvpFtueVisited
    {
        get
        {
            return m_isPvpFtueVisited;
        }
        set
        {
            m_isPvpFtueVisited = value;
        }
    }

    /// <summary>
    /// Tutorial Bool Reference to know Tutorial Status
    /// </summary>
    public bool TutorialCompleted
    {
        get
        {
            return m_tutorialCompleted;
        }
        set
        {
            m_tutorialCompleted = value;
        }
    }

    /// <summary>
    /// Tells whether Player is paid user Or Not
    /// </summary>
    public bool IsPaidUser
    {
        get
        {
            return m_isPaidUser;
        }
        set
        {
            m_isPaidUser = value;
        }
    }

    /// <summary>
    /// Public Reference to the Reward Currency Object
    /// </summary>
    public CurrencyHolder RewardCurreny
    {
        get
        {
            return m_rewardCurrency;
        }
        set
        {
            m_rewardCurrency = value;
        }
    }
}

/// <summary>
/// Player Data Database Mansger Class
/// </summary>
[System.SerializableAttribute]
public class PlayerDataManager : BaseDataManager
{
    [SerializeField]
    PlayerData[] m_playerDataArr;

    /// <summary>
    /// Constructor
    /// </summary>
    public PlayerDataManager()
    {
        // Starts as 100 null slots; every entry the lookups reach must be filled, because elements
        // are dereferenced without null checks.
        m_playerDataArr = new PlayerData[100];
    }

    /// <summary>
    /// Public reference to the PlayerData Array
    /// </summary>
    public PlayerData[] PlayerDataArr
    {
        get
        {
            return m_playerDataArr;
        }
        set
        {
            m_playerDataArr = value;
        }
    }

    /// <summary>
    /// Function to Fetch XP Amount of Next Level
    /// </summary>
    /// <param name="_currentPlayerLevel">Current Player Level</param>
    /// <returns>XP Value</returns>
    public int GetXPForNextLevel(int _currentPlayerLevel)
    {
        // The level is used directly as the array index. With 100 entries, level 98 returns entry
        // 99's XP, while level 99 and anything out of range return 0.
        if (_currentPlayerLevel < 0 || _currentPlayerLevel >= m_playerDataArr.Length-1)
        {
            return 0;
        }

        return m_playerDataArr[_currentPlayerLevel+1].XPAmount;
    }

	/// <summary>
	/// To Fetch Rank/Title for passed _playerleven
	/// </summary>
	/// <param name="_playerLevel"></param>
	/// <returns></returns>
	public string GetRankForLevel(int _playerLevel)
	{

		if (m_playerDataArr == null || m_playerDataArr.Length == 0)
		{
			return null;
		}
		
		// An out-of-range level returns null instead of throwing.
		if (_playerLevel < 0 || _playerLevel >= m_playerDataArr.Length)
		{
			return null;
		}

		return m_playerDataArr[_playerLevel].RankName;
	}

    /// <summary>
    /// To Fetch XP For a Level
    /// </summary>
    /// <param name="_currentPlayerLevel">Player Level</param>
    /// <returns>XP Value</returns>
	public int GetXPForLevel(int _currentPlayerLevel)
	{

		if (m_playerDataArr == null || m_playerDataArr.Length == 0)
		{
			return 0;
		}

		if (_currentPlayerLevel < 0 )
		{
			return 0;
		}

		// Levels past the table are clamped to the last entry; with 100 entries, level 150 returns
		// entry 99's XP.
		if (_currentPlayerLevel > m_playerDataArr.Length - 1)
		{
			return m_playerDataArr[m_playerDataArr.Length - 1].XPAmount;
		}

		return m_playerDataArr[_currentPlayerLevel].XPAmount;
	}

    /// <summary>
    /// To Fetch Level Based on passed XP Value
    /// </summary>
    /// <param name="xpPoints">XP Value</param>
    /// <returns>Level</returns>
    public int GetLevelForXP(int xpPoints)
    {
        if (m_playerDataArr == null || m_playerDataArr.Length == 0)
        {
            return 0;
        }
        int levelcounter=0;
        // Relies on XPAmount ascending through the array, stopping at the first entry whose
        // threshold exceeds the XP. With thresholds 0, 100, 250, an XP of 180 stops at index 2 and
        // returns entry 1's Level. XP at or above every threshold ends at the last entry.
        for (; levelcounter < m_playerDataArr.Length; levelcounter++)
        {
            if (xpPoints < m_playerDataArr[levelcounter].XPAmount)
                break;
            
        }

        // XP below the first threshold also maps to entry 0, which avoids reading index -1.
        if (levelcounter == 0)
        {
            return m_playerDataArr[levelcounter].Level;
        }
        else
        {
              return  m_playerDataArr[levelcounter-1].Level;
        }
    }

    /// <summary>
    /// To Fetch Reward Based on XP Value Passed
    /// </summary>
    /// <param name="xpPoints">XP Value</param>
    /// <returns>Reward</returns>
    public CurrencyHolder GetRewardForXP(int xpPoints)
    {
        if (m_playerDataArr == null || m_playerDataArr.Length == 0)
        {
            return null;
        }

        // This instance is always replaced below. The caller receives the entry's own
        // CurrencyHolder, so changes to it alter the table, and it is null when the entry holds
        // none.
        CurrencyHolder rewardamount = new CurrencyHolder();
        int index = 0;
        // Same walk as GetLevelForXP, so the reward always matches the level that method reports
        // for the same XP.
        for (index = 0; index < m_playerDataArr.Length; index++)
		{
			if (xpPoints < m_playerDataArr[index].XPAmount)
			{
                break;
			}
        }
        if (index == 0)
        {
            rewardamount = m_playerDataArr[index].RewardCurreny;
        }
        else
        {
            rewardamount = m_playerDataArr[index - 1].RewardCurreny;
        }

        return rewardamount;
    }
}
