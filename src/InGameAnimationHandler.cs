using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable entry that pairs a tutorial state with objects to set active or inactive on
/// reaching it.
/// </summary>
[Serializable]
public class InGameAnimationHandler
{
    [SerializeField]
    public TutorialManager.TutorialState m_SelectedState;

    [SerializeField]
    public List<GameObject> GameObjectList;

    [SerializeField]
    public bool m_Enable;
}
