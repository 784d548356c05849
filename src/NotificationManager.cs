/*
 * Tracks which shop offers are relevant to the player and which appeared since the last save, and
 * exposes per-category flags for notification queries. The constructor runs in a fixed order.
 * LoadAllData restores saved offer names into m_oldOffers, GetItemsOfInterest picks started offers
 * filtered by ownership and unlock tier, and PopulateShowData fills per-category name lists.
 * PopulateShowData flags each category as on offer, and also as new when a name is missing from
 * m_oldOffers. Queries take eNotItems masks and match flagged categories whose bits lie inside the
 * mask. SaveAllData stores the current names for the next instance, while SaveData and LoadData
 * persist a separate per-place on/off map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalreLia.PricingTool;
using static TypeInfoScript;

public class NotificationManager
{
    /// <summary>
    /// Bit values let categories combine into one mask, e.g. Weapons | Packs = 10. No member uses
    /// bit 1, and None (0) is skipped by the mask-matching queries.
    /// </summary>
    [FlagsAttribute]
    public enum eNotItems
    {
        None = 0,
        Weapons = 2,
        Vehicles = 4,
        Packs = 8,
        Consumables = 16,
        IAP = 32,
        Gatcha = 64,
        Inbox = 128
    }

    /// <summary>
    /// Per-place on/off map. It starts empty and is filled only by LoadData or
    /// TurnOnNotificationAt, so a place with no entry reads as off.
    /// </summary>
    private Dictionary<eNotificationPlaces, bool> m_showNotification;
    /// <summary>
    /// Category to "has at least one listed offer". RemoveFromOfferList clears a category again
    /// once its name list empties.
    /// </summary>
    private Dictionary<eNotItems, bool> m_itemsOnOffer;
    /// <summary>
    /// Category to "holds an offer not among the names saved last time", plus Inbox when rewards
    /// are pending.
    /// </summary>
    private Dictionary<eNotItems, bool> m_newItemsOnOffer;
    private List<Item> m_itemsOnSaleList;
    /// <summary>
    /// Per-category name lists are filled by PopulateShowData and shortened by RemoveFromOfferList.
    /// The public properties below return these same list objects, so callers that modify them
    /// change this state.
    /// </summary>
    private List<string> m_wepaonsOnOffer;
    private List<string> m_vehiclesOnOffer;
    private List<string> m_packsOnOffer;
    private List<string> m_cosnumablesOnOffer;
    private List<string> m_gatchaOnOffer;
    private List<string> m_iapOffers;




    /// <summary>
    /// Offer names written by the previous SaveAllData, used as the baseline for deciding what is
    /// new.
    /// </summary>
    private List<string> m_oldOffers;
    /// <summary>
    /// Names recorded during this run's PopulateShowData. SaveAllData turns them into the saved
    /// baseline.
    /// </summary>
    private List<string> m_newOffers;

    /// <summary>
    /// The count is stored under ITEMCOUNT and each name under OFFERITEM plus its index, e.g.
    /// "OfferItem0", "OfferItem1".
    /// </summary>
    const string ITEMCOUNT = "ItemCount";
    const string OFFERITEM = "OfferItem";

    /// <summary>
    /// Holds -1 until LoadAllData overwrites it with the saved count, which is 0 when nothing was
    /// saved.
    /// </summary>
    private int m_itemCountOnSale = -1;

    public NotificationManager()
    {
        m_oldOffers = new List<string>();
        m_newOffers = new List<string>();
        m_itemsOnSaleList = new List<Item>();
        m_wepaonsOnOffer = new List<string>();
        m_vehiclesOnOffer = new List<string>();
        m_packsOnOffer = new List<string>();
        m_cosnumablesOnOffer = new List<string>();
        m_gatchaOnOffer = new List<string>();
        m_iapOffers = new List<string>();

        m_itemsOnOffer = new Dictionary<eNotItems, bool>();
        m_newItemsOnOffer = new Dictionary<eNotItems, bool>();

        foreach (KeyValuePair<eNotItems, bool> tempval in m_itemsOnOffer)
        {
            m_itemsOnOffer[tempval.Key] = false;
        }

        foreach (KeyValuePair<eNotItems, bool> tempval in m_newItemsOnOffer)
        {
            m_newItemsOnOffer[tempval.Key] = false;
        }

        m_showNotification = new Dictionary<eNotificationPlaces, bool>();
        // Order matters here: the saved baseline must be loaded before PopulateShowData compares
        // current names against it.
        LoadAllData();
        // GetItemsOfInterest returns null when the profile or item collection is missing. The
        // empty list substituted then leaves every category flag unset.
        m_itemsOnSaleList = GetItemsOfInterest() ?? new List<Item>();
        PopulateShowData();

        // Pending inbox rewards mark Inbox as both on offer and new. Only
        // RemoveFromOfferList(Inbox) clears it again.
        if (ZalreLia.InboxSystem.InboxSystem.GetNewRewardCount() > 0)
        {
            if (m_itemsOnOffer.ContainsKey(eNotItems.Inbox))
            {
                m_itemsOnOffer[eNotItems.Inbox] = true;
            }
            else
            {
                m_itemsOnOffer.Add(eNotItems.Inbox, true);
            }

            if (m_newItemsOnOffer.ContainsKey(eNotItems.Inbox))
            {
                m_newItemsOnOffer[eNotItems.Inbox] = true;
            }
            else
            {
                m_newItemsOnOffer.Add(eNotItems.Inbox, true);
            }
        }
    }

    public enum eNotificationPlaces
    {
        GLOBAL_NAV,
        BASE_BUTTON,
        CARRIER_UPGRADE,
        UPGRADE_BUTTON,
        NONE = 999
    }

    public void TurnOnNotificationAt(eNotificationPlaces _place)
    {
        if (m_showNotification.ContainsKey(_place))
        {
            m_showNotification[_place] = true;
        }
        else
        {
            m_showNotification.Add(_place, true);
        }

    }

    public bool ShouldShowNotification(eNotificationPlaces _place)
    {
        if (m_showNotification.ContainsKey(_place))
        {
            return m_showNotification[_place];
        }

        return false;
    }

    /// <summary>
    /// Only existing entries are cleared. An unknown place stays absent, which
    /// ShouldShowNotification already treats as off.
    /// </summary>
    public void TurnOffNotification(eNotificationPlaces _place)
    {
        if (m_showNotification.ContainsKey(_place))
        {
            m_showNotification[_place] = false;
        }
    }

    /// <summary>
    /// Each place is stored as a boolean keyed by its enum name, e.g. "BASE_BUTTON". Only places
    /// already in the map are written.
    /// </summary>
    public void SaveData()
    {
        foreach (KeyValuePair<eNotificationPlaces, bool> val in m_showNotification)
        {
            DataSaveUtility.Instance.SetBool(val.Key.ToString(), val.Value);
        }
    }

    /// <summary>
    /// Reads every enum value, NONE included, with false as the default. Dictionary.Add throws if a
    /// place is already present, so this must run once, on an empty map, before
    /// TurnOnNotificationAt is called for any place.
    /// </summary>
    public void LoadData()
    {

        foreach (eNotificationPlaces val in Enum.GetValues(typeof(eNotificationPlaces)))
        {
            m_showNotification.Add(val, DataSaveUtility.Instance.GetBool(val.ToString(), false));
        }
    }

    #region Offers

    public List<string> WeaponsOnOffer { get { return m_wepaonsOnOffer; } }
    public List<string> VehicleOnOffer { get { return m_vehiclesOnOffer; } }
    public List<string> PacksOnOffer { get { return m_packsOnOffer; } }
    public List<string> ConsumablesOnOffer { get { return m_cosnumablesOnOffer; } }
    public List<string> GatchaOnOffer { get { return m_gatchaOnOffer; } }
    public List<string> IAPOffers { get { return m_iapOffers; } }

    /// <summary>
    /// Keeps items whose offer has started and that the player can still use. A weapon must be
    /// unbought and the player's last unlocked tier must reach its UnlockAtTier; tier 3 against
    /// UnlockAtTier 4 is excluded. Vehicles and packs must be unowned. Any other category passes
    /// once its offer has started.
    /// </summary>
    private List<Item> GetItemsOfInterest()
    {
        if (SingletonManager<GlobalManager>.Get.m_playerProfile == null || GlobalManager.ItemCollection == null)
        {
            UnityEngine.Debug.LogError("No Player Profile");
            return null;
        }

        PlayerProfile m_profile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        List<Item> tempList = new List<Item>();

        foreach (Item tempItem in GlobalManager.ItemCollection.Values)
        {
            if (Utils.UtilityClass.HasOfferStarted(tempItem))
            {
                if (tempItem.Category == "Weapon")
                {
                    if (!m_profile.IsWeaponBought(tempItem.Name) && m_profile.GetLastUnclockedTier() >= SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(tempItem.Name).UnlockAtTier)
                    {
                        tempList.Add(tempItem);
                    }
                }
                else if (tempItem.Category == "Vehicle")
                {
                    if (!m_profile.IsVehicleBought(tempItem.Name))
                    {
                        tempList.Add(tempItem);
                    }
                }
                else if (tempItem.Category == "Pack")
                {
                    if (!m_profile.PacksBought.Contains(tempItem.Name))
                    {
                        tempList.Add(tempItem);
                    }
                }
                else { tempList.Add(tempItem); }
            }
        }

        return tempList;
    }

    /// <summary>
    /// Categories are matched by exact string, and an item whose Category matches no branch is
    /// ignored. For each matched item the category flag is set and the name joins its list. The
    /// category is also marked new when the name was not saved last time.
    /// </summary>
    void PopulateShowData()
    {
        if (GlobalManager.ItemCollection == null)
        {
            UnityEngine.Debug.LogError("Not Manager Init");
            return;
        }

        foreach (Item tempOffer in m_itemsOnSaleList)
        {
            if (tempOffer.Category == "Weapon")
            {
                if (m_itemsOnOffer.ContainsKey(eNotItems.Weapons))
                {
                    m_itemsOnOffer[eNotItems.Weapons] = true;
                }
                else
                {
                    m_itemsOnOffer.Add(eNotItems.Weapons, true);
                }

                m_wepaonsOnOffer.Add(tempOffer.Name);

                //Check for new Offers
                m_newOffers.Add(tempOffer.Name);
                // Newness is decided per name. For example, with saved names {A} and current names
                // {A, B}, Weapons is marked new because of B.
                if (!m_oldOffers.Contains(tempOffer.Name))
                {
                    AddItToNewOffers(eNotItems.Weapons);
                }
            }
            else if (tempOffer.Category == "Vehicle")
            {
                if (m_itemsOnOffer.ContainsKey(eNotItems.Vehicles))
                {
                    m_itemsOnOffer[eNotItems.Vehicles] = true;
                }
                else
                {
                    m_itemsOnOffer.Add(eNotItems.Vehicles, true);
                }
                m_vehiclesOnOffer.Add(tempOffer.Name);
                //Check for new Offers
                m_newOffers.Add(tempOffer.Name);
                if (!m_oldOffers.Contains(tempOffer.Name))
                {
                    AddItToNewOffers(eNotItems.Vehicles);
                }
            }
            else if (tempOffer.Category == "Pack")
            {
                if (m_itemsOnOffer.ContainsKey(eNotItems.Packs))
                {
                    m_itemsOnOffer[eNotItems.Packs] = true;
                }
                else
                {
                    m_itemsOnOffer.Add(eNotItems.Packs, true);
                }
                m_packsOnOffer.Add(tempOffer.Name);
                //Check for new Offers

                m_newOffers.Add(tempOffer.Name);
                if (!m_oldOffers.Contains(tempOffer.Name))
                {
                    AddItToNewOffers(eNotItems.Packs);
                }
            }
            else if (tempOffer.Category == "Gatcha")
            {
                if (m_itemsOnOffer.ContainsKey(eNotItems.Gatcha))
                {
                    m_itemsOnOffer[eNotItems.Gatcha] = true;
                }
                else
                {
                    m_itemsOnOffer.Add(eNotItems.Gatcha, true);
                }
                m_gatchaOnOffer.Add(tempOffer.Name);
                //Check for new Offers
                m_newOffers.Add(tempOffer.Name);
                if (!m_oldOffers.Contains(tempOffer.Name))
                {
                    AddItToNewOffers(eNotItems.Gatcha);
                }
            }
            else if (tempOffer.Category == "Consumable")
            {
                if (m_itemsOnOffer.ContainsKey(eNotItems.Consumables))
                {
                    m_itemsOnOffer[eNotItems.Consumables] = true;
                }
                else
                {
                    m_itemsOnOffer.Add(eNotItems.Consumables, true);
                }
                m_cosnumablesOnOffer.Add(tempOffer.Name);
                //Check for new Offers
                m_newOffers.Add(tempOffer.Name);
                if (!m_oldOffers.Contains(tempOffer.Name))
                {
                    AddItToNewOffers(eNotItems.Consumables);
                }
            }
            else if (tempOffer.Category == "IAP")
            {
                if (m_itemsOnOffer.ContainsKey(eNotItems.IAP))
                {
                    m_itemsOnOffer[eNotItems.IAP] = true;
                }
                else
                {
                    m_itemsOnOffer.Add(eNotItems.IAP, true);
                }

                m_iapOffers.Add(tempOffer.Name);
                //Check for new Offers
                if (!m_oldOffers.Contains(tempOffer.Name))
                {
                    AddItToNewOffers(eNotItems.IAP);
                }
            }
        }
    }

    /// <summary>
    /// Sets the category's new flag to true, creating the entry if absent. Repeated calls for one
    /// category have no further effect.
    /// </summary>
    void AddItToNewOffers(eNotItems _type)
    {
        UnityEngine.Debug.LogError("Adding it to new offers : " + _type);
        if (m_newItemsOnOffer.ContainsKey(_type))
        {
            m_newItemsOnOffer[_type] = true;
        }
        else
        {
            m_newItemsOnOffer.Add(_type, true);
        }
    }

    /// <summary>
    /// Returns true if any category flagged new has all its bits inside _type. Example: with _type
    /// = Weapons | Packs (10), Packs (8) gives 10 | 8 = 10, a match, while Vehicles (4) gives 14,
    /// no match. Passing None (0) never matches.
    /// </summary>
    public bool IsANewOfferThere(eNotItems _type)
    {
        var returnVal = false;
        foreach (KeyValuePair<eNotItems, bool> offer in m_newItemsOnOffer)
        {
            if (offer.Key == eNotItems.None || !offer.Value)
            {
                continue;
            }

            if ((_type | offer.Key) == _type)
            {
                UnityEngine.Debug.LogError("new offer available  : " + _type);
                returnVal = true;
            }
        }
        return returnVal;
    }

    /// <summary>
    /// Checks the raw flag of every category, Inbox included, without any mask.
    /// </summary>
    public bool IsAnyOfferRunning()
    {
        foreach (KeyValuePair<eNotItems, bool> offer in m_itemsOnOffer)
        {
            if (offer.Value)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same mask test as IsANewOfferThere, but against m_itemsOnOffer. It tells whether
    /// any matching category is on offer at all, new or not.
    /// </summary>
    public bool ShouldShowNotification(eNotItems _type)
    {
        var returnVal = false;
        foreach (KeyValuePair<eNotItems, bool> offer in m_itemsOnOffer)
        {
            if (offer.Key == eNotItems.None || !m_itemsOnOffer[offer.Key])
            {
                continue;
            }

            if ((_type | offer.Key) == _type)
            {
                returnVal = true;
            }
        }

        return returnVal;
    }

    /// <summary>
    /// Walks categories in ascending enum value order and decides on the first one that is flagged
    /// and inside the mask. With Weapons | Vehicles both flagged, only the weapon list is checked
    /// for _key. IAP and Inbox have no list here, so a first match on either returns false.
    /// </summary>
    public bool ShouldShowNotification(eNotItems _type, string _key)
    {
       
        foreach (eNotItems offer in Enum.GetValues(typeof(eNotItems)))
        {
            if (offer == eNotItems.None || !m_itemsOnOffer.ContainsKey(offer) || !m_itemsOnOffer[offer])
            {
                continue;
            }

            if ((_type | offer) == _type)
            {
                switch (offer)
                {
                    case eNotItems.Weapons:
                        return m_wepaonsOnOffer.Contains(_key);
                    case eNotItems.Vehicles:
                        return m_vehiclesOnOffer.Contains(_key);
                    case eNotItems.Gatcha:
                        return m_gatchaOnOffer.Contains(_key);
                    case eNotItems.Consumables:
                        return m_cosnumablesOnOffer.Contains(_key);
                    case eNotItems.Packs:
                        return m_packsOnOffer.Contains(_key);
                }

                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// True when any on-offer weapon name is among the group's keys from the weapon data manager.
    /// The scan stops at the first hit.
    /// </summary>
    public bool IsWeaponClassOnOffer(WeaponGroup _weaponType)
    {
        List<string> tempKeyList = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponkeysOfType(_weaponType);

        for (int i = 0; i < m_wepaonsOnOffer.Count; i++)
        {
            if (tempKeyList.Contains(m_wepaonsOnOffer[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs the same first-hit scan against the consumable pack keys of the given type.
    /// </summary>
    public bool IsConsumableTypeOnOffer(TypeInfoScript.ConsumableType _type)
    {
        List<string> tempKeyList = SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetAllConsumablePackKeysForType(_type, false);

        for (int i = 0; i < m_cosnumablesOnOffer.Count; i++)
        {
            if (tempKeyList.Contains(m_cosnumablesOnOffer[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Removes one name from its category; once that list becomes empty, both the on-offer and new
    /// flags of the category are cleared. Only Weapons, Vehicles, Packs and Inbox are handled, so
    /// other categories and combined masks do nothing. An absent key, or the default null, changes
    /// nothing.
    /// </summary>
    public void RemoveFromOfferList(eNotItems _type, string _key = null)
    {
        switch (_type)
        {
            case eNotItems.Weapons:
                if (m_wepaonsOnOffer.Contains(_key))
                {
                    m_wepaonsOnOffer.Remove(_key);
                    if (m_wepaonsOnOffer.Count == 0)
                    {
                        if (m_itemsOnOffer.ContainsKey(_type))
                        {
                            m_itemsOnOffer[_type] = false;
                        }
                        if (m_newItemsOnOffer.ContainsKey(_type))
                        {
                            m_newItemsOnOffer[_type] = false;
                        }
                    }
                }
                break;

            case eNotItems.Vehicles:
                if (m_vehiclesOnOffer.Contains(_key))
                {
                    m_vehiclesOnOffer.Remove(_key);
                    if (m_vehiclesOnOffer.Count == 0)
                    {
                        if (m_itemsOnOffer.ContainsKey(_type))
                        {
                            m_itemsOnOffer[_type] = false;
                        }
                        if (m_newItemsOnOffer.ContainsKey(_type))
                        {
                            m_newItemsOnOffer[_type] = false;
                        }
                    }
                }
                break;

            case eNotItems.Packs:
                if (m_packsOnOffer.Contains(_key))
                {
                    m_packsOnOffer.Remove(_key);
                    if (m_packsOnOffer.Count == 0)
                    {
                        if (m_itemsOnOffer.ContainsKey(_type))
                        {
                            m_itemsOnOffer[_type] = false;
                        }

                        if (m_newItemsOnOffer.ContainsKey(_type))
                        {
                            m_newItemsOnOffer[_type] = false;
                        }
                    }
                }
                break;

            // Inbox ignores _key and clears both flags only when both maps already hold an Inbox
            // entry.
            case eNotItems.Inbox:
                UnityEngine.Debug.LogError("removing inbox");
                if (m_itemsOnOffer.ContainsKey(eNotItems.Inbox) && m_newItemsOnOffer.ContainsKey(eNotItems.Inbox))
                {
                    m_itemsOnOffer[eNotItems.Inbox] = false;
                    m_newItemsOnOffer[eNotItems.Inbox] = false;
                }
                break;
        }
    }

    /// <summary>
    /// Assigns the reference, so afterwards m_oldOffers and m_newOffers are the same list object.
    /// </summary>
    void DistillOldFromNew()
    {
        m_oldOffers = m_newOffers;
    }

    /// <summary>
    /// Button clicks are persisted per key and read back with false as the default. Nothing here
    /// clears them.
    /// </summary>
    public bool IsButtonClicked(string _key)
    {
        return DataSaveUtility.Instance.GetBool(_key, false);
    }

    public void OnButtonClicked(string _key)
    {
        DataSaveUtility.Instance.SetBool(_key, true);
    }

    /// <summary>
    /// Writes the count first and then one string per index. Entries beyond the count left by an
    /// earlier, longer save stay stored but are never read, because LoadAllData loops only up to
    /// the saved count.
    /// </summary>
    public void SaveAllData()
    {
        DistillOldFromNew();
        DataSaveUtility.Instance.SetInt(ITEMCOUNT, m_oldOffers.Count);

        for (int i = 0; i < m_oldOffers.Count; i++)
        {
            DataSaveUtility.Instance.SetString(OFFERITEM + i, m_oldOffers[i]);
        }
    }

    /// <summary>
    /// Appends to m_oldOffers rather than replacing it, and a missing name entry reads back as
    /// null. With a saved count of 2 it reads "OfferItem0" and "OfferItem1".
    /// </summary>
    public void LoadAllData()
    {
        m_itemCountOnSale = DataSaveUtility.Instance.GetInt(ITEMCOUNT, 0);

        for (int i = 0; i < m_itemCountOnSale; i++)
        {
            m_oldOffers.Add(DataSaveUtility.Instance.GetString(OFFERITEM + i, null));
        }
    }
    #endregion
}

/// <summary>
/// A Unity PropertyAttribute that records the Type passed to its constructor in propType.
/// </summary>
public class BitMaskAttribute : UnityEngine.PropertyAttribute
{
    public System.Type propType;
    public BitMaskAttribute(System.Type aType)
    {
        propType = aType;
    }
}
