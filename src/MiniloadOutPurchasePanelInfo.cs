/*
 * Serializable record pairing upgrade data, property type, timer key and upgrade status.
 */
using UnityEngine;
using System;

[Serializable]
public class MiniloadOutPurchasePanelInfo
{
	public UpgradeContainer m_upgradeData;
	public eUprgradableProps m_typeOgUpgrade;
	public string m_registerTimerKey;
	public UpgradeState m_upgradeStatus;
}
