// The rest of the PVP base upgrade popup (Playerbaseupgradepopup.cs): the base's power after an upgrade.
public partial class PlayerBaseUpgradePopup
{
	void BasePowerValueChange()
	{
		basePowertxt.text = currentPVPTierdata.totalTierplayerthreatrating.ToString();
		basepowerTxtAnimation.DORestart();
	}
}
