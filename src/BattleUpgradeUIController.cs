/*
 * Looks up the sprite for a turret upgrade entry by matching its unit type and level string
 * against a serialized list of images.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine.UI;
using Random = System.Random;

[Serializable]
public class TurrentImageData
{
    public TypeInfoScript.UnitType turrettype;
    public string m_Level;
    public Sprite m_sprite;
}

[Serializable]
public class TurretInfoDB
{
    public List<TurrentImageData> turretImages;
    /// <summary>
    /// Scans the list in order and returns the first entry whose level and type both match; if none
    /// matches, it logs an error and returns null.
    /// </summary>
    public Sprite GetSprite(BasePvPShipUpgradeData data)
    {
        foreach (var item in turretImages)
        {
            if (item.m_Level == data.m_Level && data.m_Type == item.turrettype)
            {
                return item.m_sprite;
            }
        }
        Debug.LogError("TurrentImageData Image reference missing");
        return null;
    }
}
