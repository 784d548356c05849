// Stand-in for the ironSource ads SDK: the offerwall is never available, so it never credits anything.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSource
{
	public static readonly IronSource Agent = new IronSource();

	public bool isOfferwallAvailable()
	{
		return false;
	}

	public void showOfferwall(string placement)
	{
		Debug.Log("IronSource: no offerwall to show for " + placement);
	}
}

public static class IronSourceEvents
{
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
}
