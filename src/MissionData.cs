/*
 * Describes one mission as serialized settings for its scene, requirements, conditions, try-out
 * loadout and presentation. It also carries a Rewards bundle of currency, player and vehicle XP,
 * and a consumable loadout. Nearly every property is a plain field accessor. The exception is
 * MissionReward, whose getter refreshes the reward currency from GlobalManager.ItemCollection
 * using the mission's Key before returning it. As a result, the backend item's three prices become
 * the payout whenever that item exists, and the serialized currency applies only when it does not.
 */
using UnityEngine;
using ZalreLia.PricingTool;

[System.Serializable]
public class MissionData : ObjectData
{


    [System.Serializable]
    public enum ePeriodOfTime
    {
        DAY,
        NIGHT,
        NONE
    }

    [SerializeField]
    protected int m_clusterIndex;

    [SerializeField]
    protected string m_missionImage;

    [SerializeField]
    protected string m_missionDesc;

    [SerializeField]
    protected string m_levelToLoad;

    [SerializeField]
    protected int m_requiredThreatRating;

    [SerializeField]
    protected eVehicleType m_requiredVehicleType;

    /// <summary>
    /// The win condition keys are held as one string, and WinCondition returns it without this
    /// class splitting it.
    /// </summary>
    [SerializeField]
    protected string m_winConditionKeys;

    [SerializeField]
    protected string m_loseConditionsKeys;

    [SerializeField]
    protected string m_missionBrief;

    /// <summary>
    /// Its currency is the payout only while the backend has no item for this mission; its XP and
    /// consumables are always the serialized values.
    /// </summary>
    [SerializeField]
    protected Rewards m_missionReward;

    [SerializeField]
    protected eMissionType m_missionType;

    [SerializeField]
    protected eMissionCategory m_missionCategory;

    /// <summary>
    /// Names another mission, which this class does not resolve.
    /// </summary>
    [SerializeField]
    protected string m_linkedMission;

    [SerializeField]
    private string m_vehicleToTry;

    [SerializeField]
    private string m_enemyWaveKey;

    [SerializeField]
    private string m_weaponsToTry;

    [SerializeField]
    private bool m_consumableToTry;

    /// <summary>
    /// A GameObject name stored as text; this class does not look it up.
    /// </summary>
    [SerializeField]
    private string m_spawnPositionGOName;

    [SerializeField]
    private string m_healthDataKey;

    [SerializeField]
    private ePeriodOfTime m_missionPeriodOfTime;

    public MissionData() : base()
    {
        // Created here so the MissionReward getter has a holder to refresh on a new object.
        m_missionReward = new Rewards();
    }

    /// <summary>
    /// Spelled MissionPeroidOfTime; it reads and writes m_missionPeriodOfTime.
    /// </summary>
    public ePeriodOfTime MissionPeroidOfTime
    {
        get
        {
            return m_missionPeriodOfTime;
        }
        set
        {
            m_missionPeriodOfTime = value;
        }
    }

    public string MissionBrief
    {
        get
        {
            return m_missionBrief;
        }
        set
        {
            m_missionBrief = value;
        }
    }

    public string VehicleToTry
    {
        get
        {
            return m_vehicleToTry;
        }
        set
        {
            m_vehicleToTry = value;
        }
    }

    public string WeaponsToTry
    {
        get
        {
            return m_weaponsToTry;
        }
        set
        {
            m_weaponsToTry = value;
        }
    }

    /// <summary>
    /// Unlike the other try-out settings, this is a flag rather than a key.
    /// </summary>
    public bool ConsumableToTry
    {
        get
        {
            return m_consumableToTry;
        }
        set
        {
            m_consumableToTry = value;
        }
    }

    public int ClusterIndex
    {
        get
        {
            return m_clusterIndex;
        }
        set
        {
            m_clusterIndex = value;
        }
    }

    public int RequiredThreatRating
    {
        get
        {
            return m_requiredThreatRating;
        }
        set
        {
            m_requiredThreatRating = value;
        }
    }

    public string LevelToLoad
    {
        get
        {
            return m_levelToLoad;
        }
        set
        {
            m_levelToLoad = value;
        }
    }

    public string MissionDesc
    {
        get
        {

            return m_missionDesc;
        }
        set
        {
            m_missionDesc = value;
        }
    }

    public string MissionImage
    {
        get
        {
            return m_missionImage;
        }
        set
        {
            m_missionImage = value;
        }
    }

    public string LinkedMission
    {
        get
        {
            return m_linkedMission;
        }
        set
        {
            m_linkedMission = value;
        }
    }

    public string EnemyWaveKey
    {
        get
        {
            return m_enemyWaveKey;
        }
        set
        {
            m_enemyWaveKey = value;
        }
    }

    public string SpawnPositionGOName
    {
        get
        {
            return m_spawnPositionGOName;
        }
        set
        {
            m_spawnPositionGOName = value;
        }
    }

    /// <summary>
    /// RequiredVehicle is the accessor for m_requiredVehicleType.
    /// </summary>
    public eVehicleType RequiredVehicle
    {
        get
        {
            return m_requiredVehicleType;
        }
        set
        {
            m_requiredVehicleType = value;
        }
    }

    public eMissionCategory MissionCategory
    {
        get
        {
            return m_missionCategory;
        }
        set
        {
            m_missionCategory = value;
        }
    }

    public eMissionType MissionType
    {
        get
        {
            return m_missionType;
        }
        set
        {
            m_missionType = value;
        }
    }

    public string WinCondition
    {
        get
        {
            return m_winConditionKeys;
        }
        set
        {
            m_winConditionKeys = value;
        }
    }

    public string LoseConditions
    {
        get
        {
            return m_loseConditionsKeys;
        }
        set
        {
            m_loseConditionsKeys = value;
        }
    }

    public string HealthDataKey
    {
        get
        {
            return m_healthDataKey;
        }
        set
        {
            m_healthDataKey = value;
        }
    }

    public Rewards MissionReward
    {
        get
        {
            // Every read overwrites the stored currency reward in place. A value written through
            // CurrencyReward is therefore replaced whenever the backend has an item for this Key,
            // and is left untouched when it has none.
            m_missionReward.GetBackendRewardCurrency(Key);
            return m_missionReward;
        }
        set
        {
            // A Rewards object assigned here is also refreshed on its next read through the
            // getter.
            m_missionReward = value;
        }
    }
}

[System.Serializable]
public class Rewards
{
    /// <summary>
    /// GetBackendRewardCurrency writes into this holder instead of replacing it, so references
    /// obtained from CurrencyReward see the backend values.
    /// </summary>
    [SerializeField]
    private CurrencyHolder m_currencyReward;

    [SerializeField]
    private int m_playerXPAmount;

    [SerializeField]
    private int m_vehicleXPAmount;

    [SerializeField]
    private ConsumableLoadOut m_consumableReward;

    /// <summary>
    /// Both parts are created up front, so a new Rewards has them before any data is assigned.
    /// </summary>
    public Rewards()
    {
        m_currencyReward = new CurrencyHolder();
        m_consumableReward = new ConsumableLoadOut();
    }

    public CurrencyHolder CurrencyReward
    {
        get
        {
            return m_currencyReward;
        }
        set
        {
            m_currencyReward = value;
        }
    }

    public ConsumableLoadOut ConsumableReward
    {
        get
        {
            return m_consumableReward;
        }
        set
        {
            m_consumableReward = value;
        }
    }

    public int PlayerXPReward
    {
        get
        {
            return m_playerXPAmount;
        }
        set
        {
            m_playerXPAmount = value;
        }
    }

    public int VehicleXPReward
    {
        get
        {
            return m_vehicleXPAmount;
        }
        set
        {
            m_vehicleXPAmount = value;
        }
    }

    /// <summary>
    /// Returns nothing. It writes the backend prices into m_currencyReward: Price1 to grind, Price2
    /// to intel and Price3 to premium. It changes nothing when the collection or the item is
    /// missing.
    /// </summary>
    public void GetBackendRewardCurrency(string _missionKey)
    {
        ZalreLia.PricingTool.Item item = null;
        if (GlobalManager.ItemCollection != null)
        {
            item = GlobalManager.ItemCollection.GetItem(_missionKey);
        }

        if (item != null)
        {
            m_currencyReward.GrindCurrency = System.Convert.ToInt32(item.Price1);
            m_currencyReward.IntelCurrency = System.Convert.ToInt32(item.Price2);
            m_currencyReward.PremiumCurrecny = System.Convert.ToInt32(item.Price3);
        }
    }
}
