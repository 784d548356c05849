using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary that the serializer can save with the object that holds it.
/// </summary>
[Serializable]
public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
