/*
 * Holds the tier rewards. Initialise loads the list from the CDN file
 * TierRewardsData/TierRewardsInfo.txt and runs InitData on each entry so the int fields are
 * parsed. GetRewardsForTier then filters the list by tier index.
 */
using System.Collections.Generic;

public class TierRewardManager
{
    private List<TierRewardItem> m_tierRewards;

    public TierRewardManager()
    {
        m_tierRewards = new List<TierRewardItem>();
    }

    ~TierRewardManager()
    {

    }

    public void Initialise()
    {
        PopulateOTOList();
    }

    private void PopulateOTOList()
    {
        iResource resource = new iResource();
        iCDN cdn = new iCDN();
        m_tierRewards = (List<TierRewardItem>)cdn.GetObject("TierRewardsData/TierRewardsInfo.txt", typeof(List<TierRewardItem>));
        // A null result from the CDN leaves m_tierRewards null, and GetRewardsForTier checks for
        // that.
        if (m_tierRewards != null && m_tierRewards.Count > 0)
        {
            foreach (TierRewardItem item in m_tierRewards)
            {
                item.InitData();
            }
        }
    }

    /// <summary>
    /// Returns a new list, empty when nothing matches or nothing was loaded. The items in it are
    /// the same objects held in the manager's list.
    /// </summary>
    public List<TierRewardItem> GetRewardsForTier(int _tierIndex)
    {
        List<TierRewardItem> _rewardItems = new List<TierRewardItem>();
        if (m_tierRewards != null)
        {
            for (int i = 0; i < m_tierRewards.Count; i++)
            {
                if (m_tierRewards[i].TierIndex == _tierIndex )
                {
                    _rewardItems.Add(m_tierRewards[i]);
                }
            }
        }
        return _rewardItems;
    }
}
