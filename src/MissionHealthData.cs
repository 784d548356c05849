/*
 * Stores per-unit health and damage values for the allied and enemy sides of a mission, under a
 * string key, as a ScriptableObject asset. Each entry is a serializable UnitHealthContainer that
 * pairs a unit name with two floats.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MissionHealthData : ScriptableObject
{
	[SerializeField]
	private string m_key;

	[SerializeField]
	private List<UnitHealthContainer> m_allyHealthData;

	[SerializeField]
	private List<UnitHealthContainer> m_enemyHealthData;

	/// <summary>
	/// Starts both lists empty, so a freshly created asset returns empty lists rather than null.
	/// </summary>
	public MissionHealthData ()
	{
		m_allyHealthData = new List<UnitHealthContainer>();
		m_enemyHealthData = new List<UnitHealthContainer>();
	}

	public string Key
	{
		get{ return m_key; }
		set{ m_key = value; }
	}

	public List<UnitHealthContainer> AllyHealthData
	{
		get{ return m_allyHealthData; }
		set{ m_allyHealthData = value; }
	}

	public List<UnitHealthContainer> EnemyHealthData
	{
		get{ return m_enemyHealthData; }
		set{ m_enemyHealthData = value; }
	}
}

[System.Serializable]
public class UnitHealthContainer
{
	[SerializeField]
	private string m_unitName;

	[SerializeField]
	private float m_healthValues;

	[SerializeField]
	private float m_damageValues;

	public string UnitName
	{
		get{ return m_unitName; }
		set{ m_unitName = value; }
	}

	public float HealthValue
	{
		get{ return m_healthValues; }
		set{ m_healthValues = value; }
	}

	public float DamageValue
	{
		get{ return m_damageValues; }
		set{ m_damageValues = value; }
	}
}
