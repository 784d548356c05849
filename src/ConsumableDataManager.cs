using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// This class holds the consumable items data like Partial health,
/// full armor repair, air strike etc from XML and expose to game.
/// </summary>
[System.Serializable]
public class ConsumableDataManager : BaseDataManager {
	/// <summary>
	/// Holds the list of consumable items in game.
	/// </summary>
	[SerializeField]
    List<ConsumableData> m_allConsumables;

	public ConsumableDataManager()
	{
	}


	public List<ConsumableData> AllConsumables
	{
		get
		{
			return m_allConsumables;
		}
		set
		{
			m_allConsumables = value;
		}
	}

    /// <summary>
    /// Replaces any list already assigned through AllConsumables with an empty one when it runs.
    /// </summary>
    void Start()
    {
        m_allConsumables = new List<ConsumableData>();
    }

	/// <summary>
	/// Gets Consumable item data For Key.
	/// </summary>
	/// <returns>The consumable for key.</returns>
	/// <param name="_key">Key of the item to find.</param>
    public ConsumableData GetConsumableForKey(string _key)
    {
        // Linear search where the first entry with a matching Key wins, so a duplicate key hides
        // later entries. Returns null when nothing matches. The list must be non-null, because the
        // constructor does not create it.
        foreach (ConsumableData data in m_allConsumables)
        {
            if (data.Key == _key)
            {
                return data;
            }
        }
        return null;
	}

	/// <summary>
	/// Gets All Consumable Packs For Type.
	/// </summary>
	/// <returns>The consumable packs for type.</returns>
	/// <param name="_type">Type of the item.</param>
	/// <param name="_onlyVisibleOnes">If set to <c>true</c> only visible ones.</param>
    public List<ConsumableData> GetAllConsumablePacksForType(TypeInfoScript.ConsumableType _type, bool _onlyVisibleOnes = false)
    {
        // Always returns a new list, empty when nothing matches, in the order of m_allConsumables.
        List<ConsumableData> output = new List<ConsumableData>();
        foreach (ConsumableData data in m_allConsumables)
        {
            if (data.MyType == _type)
            {
                // With _onlyVisibleOnes false every pack of the type is kept; with true only packs
                // flagged CanShowInStore are kept.
                if (!_onlyVisibleOnes || data.CanShowInStore)
                {
                    output.Add(data);
                }
            }
        }
        return output;
	}

	/// <summary>
	/// Gets All Consumable Pack Keys For Type.
	/// </summary>
	/// <returns>The consumable pack keys for type.</returns>
	/// <param name="_type">Type of the item.</param>
	/// <param name="_onlyVisibleOnes">If set to <c>true</c> only visible ones.</param>
    public List<string> GetAllConsumablePackKeysForType(TypeInfoScript.ConsumableType _type, bool _onlyVisibleOnes = false)
    {
        List<string> output = new List<string>();
        foreach (ConsumableData data in m_allConsumables)
        {
            if (data.MyType == _type)
            {
                if (!_onlyVisibleOnes || data.CanShowInStore)
                {
                    // Same type and visibility filter as GetAllConsumablePacksForType, but only
                    // keys are collected.
                    output.Add(data.Key);
                }
            }
        }
        return output;
	}

	/// <summary>
	/// Gets the consumable pack keys.
	/// </summary>
	/// <returns>The consumable pack keys.</returns>
	/// <param name="_onlyVisibleOnes">If set to <c>true</c> only visible ones.</param>
    public List<string> GetAllConsumablePackKeys(bool _onlyVisibleOnes = false)
    {
        List<string> output = new List<string>();
        foreach (ConsumableData data in m_allConsumables)
        {
            // No type filter here, so every pack passes unless visibility is requested and it is
            // hidden.
            if (!_onlyVisibleOnes || data.CanShowInStore)
            {
                output.Add(data.Key);
            }
        }
        return output;
	}

	/// <summary>
	/// Gets the type of the consumable for key.
	/// </summary>
	/// <returns>The consumable type for key.</returns>
	/// <param name="_key">Item key, Ex: Armor1.</param>
    public TypeInfoScript.ConsumableType GetConsumableTypeForKey(string _key)
    {
        foreach (ConsumableData data in m_allConsumables)
        {
            if (data.Key == _key)
            {
                return data.MyType;
            }
        }
        // NONE doubles as the not-found result, so a missing key reads the same as an item stored
        // with type NONE.
        return TypeInfoScript.ConsumableType.NONE;
    }
}
