/*
 * Holds one PVP event milestone's VP target and rewards and keeps acheived equal to userVP >=
 * targetVP. It recomputes the flag at Awake, OnEnable, Start and every LateUpdate, in edit mode
 * too.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class PVPEventItem : MonoBehaviour
{
	public bool acheived;
	public bool showStatus;
	public int targetVP;
	public int userVP;
	public List<RewardItem> rewards;
	public GameObject m_vfxForLevelUp;
	public List<EventSubItem> subItems = new List<EventSubItem>();

	private bool hasSubItems { get { return subItems.Any(); } }

	void Awake()
	{
		acheived = userVP >= targetVP;
	}
	void OnEnable()
	{
		acheived = userVP >= targetVP;
	}
	void Start()
	{
		acheived = userVP >= targetVP;
	}
	void LateUpdate()
	{
		// The test is inclusive, so 100 of 100 VP counts as achieved.
		acheived = userVP >= targetVP;
	}

	public void OnSlideIn()
	{
		if (m_vfxForLevelUp)
		{
			m_vfxForLevelUp.SetActive(true);
		}
	}
	public void OnClaim()
	{
	}
}
