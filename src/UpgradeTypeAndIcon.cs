/*
 * Pairs one upgradable property value with the sprite that represents it.
 */
using UnityEngine;

/// <summary>
/// Lets Unity serialize instances when they are fields of serialized objects.
/// </summary>
[System.Serializable]
public class UpgradeTypeAndIcon{

	public eUprgradableProps m_upgradeProperty;
	public Sprite			 m_upgradePropertyIcon;
}
