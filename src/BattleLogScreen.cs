using System.Collections.Generic;
using RG_Async;
using UnityEngine;

// The PVP battle log: the player's past battles from the server, one slot each (the attacks on the player, whose
// slots offer revenge or a view of the battle).
public class BattleLogScreen : BaseUIController
{
	public BattleLogSlot m_slotTemplate;

	List<GameObject> m_slots = new List<GameObject>();

	public override void OnEnable()
	{
		base.OnEnable();
		AsyncController.OnGetBattleLogSessionsEvent += Populate;
		RG_AsyncMultiplayer.Instance.GetSessions(20);
	}

	public override void OnDisable()
	{
		base.OnDisable();
		AsyncController.OnGetBattleLogSessionsEvent -= Populate;
	}

	void Populate(List<RG_Session> _sessions)
	{
		m_slots.ForEach(_slot => Destroy(_slot));
		m_slots.Clear();
		foreach (RG_Session _session in _sessions)
		{
			if (_session.OppnInfo.name == "dummy_bot" || _session.UserInfo.bIsCreator)
			{
				continue;
			}
			GameObject _slot = Instantiate(m_slotTemplate.gameObject, m_slotTemplate.transform.parent);
			_slot.SetActive(true);
			_slot.GetComponent<BattleLogSlot>().Populate(_session, this);
			m_slots.Add(_slot);
		}
	}
}
