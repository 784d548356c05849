/*
 * Store-side data for one consumable pack. It extends PaidObjectData with a flag that decides
 * whether the pack shows in store listings, how many units the pack contains, and which consumable
 * type it belongs to.
 */
using UnityEngine;

[System.Serializable]
public class ConsumableData : PaidObjectData {

    [SerializeField]
    bool m_canShowInStore;

    [SerializeField]
    int m_contentCount;

    [SerializeField]
    TypeInfoScript.ConsumableType m_myType;

    public ConsumableData() : base()
    {
        // A new pack holds one unit until a count is assigned.
        m_contentCount = 1;
    }

    public bool CanShowInStore
    {
        get
        {
            return m_canShowInStore;
        }
        set
        {
            m_canShowInStore = value;
        }
    }

    public int ContentCount
    {
        get
        {
            return m_contentCount;
        }
        set
        {
            m_contentCount = value;
        }
    }

    public TypeInfoScript.ConsumableType MyType
    {
        get
        {
            return m_myType;
        }
        set
        {
            m_myType = value;
        }
    }
}
