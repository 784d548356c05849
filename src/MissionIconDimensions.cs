using System;
using UnityEngine;

// The size of a mission icon on the map for one mission category.
[Serializable]
public class MissionIconDimensions
{
	public eMissionCategory m_missionType;
	public Vector2 m_iconDimensions;
}
