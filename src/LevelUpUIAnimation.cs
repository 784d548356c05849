using System;
using UnityEngine;

// The base's level-up display on the PVP base screen, shown once the other lines' animations have gone out.
[Serializable]
public class LevelUpUIAnimation
{
	public GameObject m_levelUpObject;

	public void SetObjectActive(bool _active)
	{
		m_levelUpObject.SetActive(_active);
	}
}
