/*
 * Tier reward entry read from XML. The tier index and item count arrive as string attributes, and
 * InitData parses them into ints before use.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class TierRewardItem : ExclusiveDataItem
{
    private int m_tierIndex;
    private int m_itemCount;

    [XmlAttribute]
    public string m_tierIndexStr;
    [XmlAttribute]
    public string m_itemCountStr;

    public int TierIndex
    {
        get
        {
            return m_tierIndex;
        }

        set
        {
            m_tierIndex = value;
        }
    }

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

    public override void InitData()
    {
        // A missing or non-numeric attribute leaves the field at 0; for example, null or "x" both
        // give 0. The base InitData runs only after both fields are parsed.
        if (!Int32.TryParse(m_tierIndexStr, out m_tierIndex))
        {
            TierIndex = 0;
        }
        if(!Int32.TryParse(m_itemCountStr, out m_itemCount))
        {
            ItemCount = 0;
        }

        base.InitData();
    }
}
