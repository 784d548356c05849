using System.Collections.Generic;
using ZalreLia.PricingTool;

/// <summary>
/// One-time offers: pricing tool items of category "OTO", each tied (Extra_1) to the mission whose win brings it up.
/// An offer is shown once.
/// </summary>
public class OneTimeOfrManager
{
	private const string OfferCategory = "OTO";
	private const string ShownPrefix = "OTOShown_";

	private List<Item> m_offers = new List<Item>();

	public void Initialise()
	{
		m_offers.Clear();
		if (GlobalManager.ItemCollection == null)
		{
			return;
		}
		foreach (Item item in GlobalManager.ItemCollection.Values)
		{
			if (item.Category == OfferCategory)
			{
				m_offers.Add(item);
			}
		}
	}

	/// <summary>
	/// After a won mission: brings up the offer tied to it if it was not shown yet. The check is spent either way.
	/// </summary>
	public void CheckIfOneTimeOfferIsValid(string _missionKey)
	{
		GlobalManager.Get.m_displayOTO = false;
		if (m_offers.Count == 0)
		{
			Initialise();
		}
		foreach (Item offer in m_offers)
		{
			if (offer.Extra_1 == _missionKey && !DataSaveUtility.Instance.GetBool(ShownPrefix + offer.Name))
			{
				DataSaveUtility.Instance.SetBool(ShownPrefix + offer.Name, true);
				PopupController.Instance.ActivatePopup("PackPopUp");
				return;
			}
		}
	}

	/// <summary>
	/// Debug key: checks the offer of the last mission played.
	/// </summary>
	public void CheckIfOneTimeOfferIsValidTEST()
	{
		CheckIfOneTimeOfferIsValid(GlobalManager.Get.m_playerProfile.LastPlayedMission);
	}
}
