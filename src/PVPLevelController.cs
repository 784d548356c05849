using UnityEngine;
using UnityEngine.UI;

// Runs a PVP attack on another player's base, as MissionManagerScript runs a campaign mission (objectives, HUD slots,
// clock, pause, result): builds the opponent's base from the opponent's profile (the carrier with its deck vehicles,
// the destroyers and the shield ships of its upgrade levels; each shield ship raises the carrier's shield), counts the
// base's units on the HUD, and ends the attack once with its result.
public class PVPLevelController : MissionManagerScript
{
	public GameObject m_carrierTemplate;
	public GameObject m_deckVehicleTemplate;
	public GameObject m_destroyerTemplate;
	public GameObject m_shieldShipTemplate;
	public Transform m_base;
	public Text m_unitCountText;

	int m_unitCount;

	protected override void Start()
	{
		MessageManagerScript.PVPUnitAddedEventList += OnUnitAdded;
		GlobalManager _globalManager = SingletonManager<GlobalManager>.Get;
		PlayerProfile _opponent = _globalManager.m_currentOpponentProfile;
		PVPProgressionManager _progression = _globalManager.m_dataWarehouse.PvPProgressionManager;
		GameObject _carrier = Spawn(m_carrierTemplate, m_base);
		Spawn(m_deckVehicleTemplate, _carrier.transform, _progression.GetCarrierDataFor(_opponent.m_carrierUpgrade.m_upgradeKey));
		Spawn(m_destroyerTemplate, m_base, _progression.GetDestroyerDataFor(_opponent.m_destroyerUpgrade.m_upgradeKey));
		int _shieldShips = Spawn(m_shieldShipTemplate, m_base, _progression.GetShieldDataFor(_opponent.m_shieldUpgradeData.m_upgradeKey));
		for (int i = 0; i < _shieldShips; i++)
		{
			MessageManagerScript.ShieldActivate(true);
		}
		base.Start();
	}

	// As many copies as the upgrade level's units count; returns that count.
	int Spawn(GameObject _template, Transform _parent, BasePvPUpgradeData _level)
	{
		int _count = 0;
		foreach (BasePvPShipUpgradeData _units in _level.m_BaseUIunitSpawnData)
		{
			_count += _units.m_Count;
		}
		for (int i = 0; i < _count; i++)
		{
			Spawn(_template, _parent).name = _template.name + (i + 1);
		}
		return _count;
	}

	GameObject Spawn(GameObject _template, Transform _parent)
	{
		GameObject _unit = Instantiate(_template);
		_unit.name = _template.name;
		_unit.transform.SetParent(_parent, false);
		_unit.SetActive(true);
		return _unit;
	}

	protected override void InitObjective(MissionObjectiveBase _objective)
	{
		_objective.Init(this);
	}

	void OnUnitAdded(int _count)
	{
		m_unitCount += _count;
		m_unitCountText.text = m_unitCount.ToString();
	}

	public void OnMissionEnd(MissionManagerScript.MissionState _endState)
	{
		EndMission(_endState);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		MessageManagerScript.PVPUnitAddedEventList -= OnUnitAdded;
	}
}
