using System.Collections.Generic;
using UnityEngine;

// On a buy button: the currencies to take a price in, in the order they are tried.
public class CurrencyPriority : MonoBehaviour
{
	public List<eCurrencyType> LstCurrencyPriority = new List<eCurrencyType>();
}
