using System;
using UnityEngine;

// A unit's health in a mission; its owner hears who damaged it and who killed it.
public class HealthScript : MonoBehaviour
{
	public int m_Health = 100;
	public bool m_GodMode;

	public event Action<GameObject> DamageCausedByEventList;
	public event Action<GameObject, bool> DiedEventList;
}
