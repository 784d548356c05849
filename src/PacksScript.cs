using System.Collections.Generic;
using ZalreLia;
using UnityEngine;


/// <summary>
/// Purchasable pack of items gated by tier. Store visibility comes from the pricing backend when it
/// knows the pack.
/// </summary>
[System.SerializableAttribute]
public class PacksData : PaidObjectData
{
    [SerializeField]
    string m_desc;
    [SerializeField]
    List<PackItem> m_packItems;
    [SerializeField]
    int m_unlockAtTier;
    [SerializeField]
    bool m_CanBeRebought;
    [SerializeField]
    bool m_canShowInStore;

    /// <summary>
    /// Pack Constructor
    /// </summary>
    public PacksData()
    {
        m_packItems = new List<PackItem>();
    }
    
    /// <summary>
    /// Reference to the ItemList
    /// </summary>
    public List<PackItem> PackItems
    {
        get
        {
            return m_packItems;
        }
        set
        {
            m_packItems = value;
        }
    }

    /// <summary>
    /// Tier Number that Tells which tier is this pack asociated with and available 
    /// </summary>
    public int UnlockAtTier
    {
        get
        {
            return m_unlockAtTier;
        }
        set
        {
            m_unlockAtTier = value;
        }
    }

    /// <summary>
    /// Pack's Description
    /// </summary>
    public string Desc
    {
        get
        {
            return m_desc;
        }
        set
        {
            m_desc = value;
        }
    }

    /// <summary>
    /// On Ideal State the his flag need to be toggled after pack is purchased
    /// </summary>
    public bool CanBeRebought
    {
        get
        {
            return m_CanBeRebought;
        }
        set
        {
            m_CanBeRebought = value;
        }
    }

    /// <summary>
    /// To Validate whether to Show in store or not
    /// </summary>
	public bool CanShowInStore
	{
		get
		{
            // The getter can ignore the value the setter stores. Whenever the backend has an item
            // for this Key, its IsOnSale wins, so setting this only matters for packs the backend
            // lacks.
            return GetBackendCanShowinStore();
        }
		set
		{
            m_canShowInStore = value;
        }
	}

    /// <summary>
    /// Falls back to the serialized flag when the item collection is null or has no item for Key.
    /// </summary>
    private bool GetBackendCanShowinStore()
    {
        ZalreLia.PricingTool.Item item = null;
        if (GlobalManager.ItemCollection != null)
            item = GlobalManager.ItemCollection.GetItem(Key);

        if (item != null)
            return item.IsOnSale;
        return m_canShowInStore;
    }
} // PacksObj

/// <summary>
/// In a Pack what elements we are holding
/// </summary>
[System.SerializableAttribute]
public class PackItem
{
    /// <summary>
    /// Item Type (Weapon/ Vehicle / etc..)
    /// </summary>
    [SerializeField]
    protected TypeInfoScript.eItemType m_itemType;

    /// <summary>
    /// Item Key (ex: m777 , hovercraft / etc.
    /// </summary>
    [SerializeField]
    protected string m_itemKey;

    /// <summary>
    /// Quantity of the perticular item
    /// </summary>
    [SerializeField]
    protected int m_itemCount;
    

    /// <summary>
    /// Item Type Parameter
    /// </summary>
    public TypeInfoScript.eItemType ItemType
    {
        get
        {
            return m_itemType;
        }
        set
        {
            m_itemType = value;
        }
    }
 

    /// <summary>
    /// Item Key Parameter
    /// </summary>
    public string ItemKey
    {
        get
        {
            return m_itemKey;
        }
        set
        {
            m_itemKey = value;
        }
    }


    /// <summary>
    /// Item Quantity parameter
    /// </summary>
    public int ItemCount
    {
        get
        {
            return m_itemCount;
        }
        set
        {
            m_itemCount = value;
        }
    }
} // class end

/// <summary>
/// PacksData Database Manger Class
/// </summary>
[System.SerializableAttribute]
public class PacksDataManager : BaseDataManager
{

    /// <summary>
    /// Not created in the constructor, so it must be filled by serialization before any lookup;
    /// every method here iterates it without a null check.
    /// </summary>
    [SerializeField]
    List<PacksData> m_allPacks;
    
    /// <summary>
    /// Constructor
    /// </summary>
    public PacksDataManager()
    {

    }
    
    /// <summary>
    /// Public reference to List of all packs
    /// </summary>
    public List<PacksData> AllPacks
    {
        get
        {
            return m_allPacks;
        }
    }


    /// <summary>
    /// Function to Return a pack based on the pack key passed
    /// </summary>
    /// <param name="_key">Key of the pack</param>
    /// <returns>Pack with the key passed in the perameter</returns>
    public PacksData GetPackForKey(string _key)
    {
        // First pack with a matching key wins; returns null when none matches.
        foreach (PacksData packdata in m_allPacks)
        {
            if (packdata.Key == _key)
                return packdata;
        }
        return null;
    }
    
    /// <summary>
    /// Function to return packes available for the tier number
    /// </summary>
    /// <param name="_tierIndex">Tier number of which we need to know what are the packs available</param>
    /// <returns>List of packs available in this tier</returns>
    public List<PacksData> GetPacksForTier(int _tierIndex)
    {
        
        List <PacksData> packlist = new List<PacksData>();
        for(int index = 0; index<m_allPacks.Count; index++)
        {
            // Includes every pack unlocked at or below the given tier that is shown in store; tier
            // 3 takes packs with UnlockAtTier 0 to 3. Each CanShowInStore read queries the
            // backend.
            if (m_allPacks[index].UnlockAtTier <= _tierIndex && m_allPacks[index].CanShowInStore)
            {
                packlist.Add(m_allPacks[index]);
            }
        }

        return packlist;
        
    }

    /// <summary>
    /// Function to Fetch PackKey List Of PackesData based on Tier Index value passed
    /// </summary>
    /// <param name="_tierIndex">Tier Index</param>
    /// <returns></returns>
    public List<string> GetPackKeysForTier(int _tierIndex)
    {
        List<string> packlist = new List<string>();
        for (int index = 0; index < m_allPacks.Count; index++)
        {
            // Same filter as GetPacksForTier; change both together so the key list and the pack
            // list agree.
            if (m_allPacks[index].UnlockAtTier <= _tierIndex && m_allPacks[index].CanShowInStore)
            {
                packlist.Add(m_allPacks[index].Key);
            }
        }
        return packlist;
    }

    /// <summary>
    /// Function to Check whether pack exist in a list
    /// </summary>
    /// <param name="_packs">List of packs</param>
    /// <param name="_key">Key of pack that we are looking for</param>
    /// <returns>true/false depending on if pack with the key exist in the list or not</returns>
    public bool IsPackExist(List<PacksData> _packs, string _key)
    {
        // _packs must not be null. An empty list returns false, and the match is on Key only.
        for (int index = 0; index < _packs.Count; index++)
        {
            if (_packs[index].Key == _key)
                return true;
        }
        return false;
    }
} // PacksData Class end
