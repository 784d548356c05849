using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// The PVP base's level and power, shown above its upgrade lines.
[Serializable]
public class PVPUpgradeUICommonGroup
{
	public GameObject m_CommonGrpObj;
	public Text m_baseLevelText;
	public Text m_basePowerText;
	public Slider m_upgradeProgressSlider;

	public void Update(UserCurrentTierData _tierData)
	{
		m_baseLevelText.text = ScriptLocalization.Get(KeysForLocalization.key_level) + " " + _tierData.playerTierindex;
		m_basePowerText.text = _tierData.totalTierplayerthreatrating + "/" + _tierData.totalTierthreatrating;
		m_upgradeProgressSlider.value = _tierData.GetPlayerCurrentUpgradeLevelRatio();
	}
}
