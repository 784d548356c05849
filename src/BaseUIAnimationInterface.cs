using System;
using UnityEngine;

// The animation of one upgrade line on the PVP base screen: laid out from a level's units, played in when the line is
// picked (the buttons come back when it ends), played out before another line comes in, and played on an upgrade.
public interface BaseUIAnimationInterface
{
	void Init(BasePvPUpgradeData data);
	void EntryAnimation(PlayerPVPUpgradeData data, Action<bool> buttonsinteraction);
	void ExitAnimation(BasePvPUpgradeData data, Action callback);
	void EventAnimation(PlayerPVPUpgradeData data, MonoBehaviour behaviour, Action<bool> callback);
}
