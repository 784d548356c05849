/*
 * Moves each layer to the scroll content's anchored position scaled by that layer's factor; layers
 * and factors are paired by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParallaxEffect : MonoBehaviour
{
    public List<GameObject> m_parallaxLayers;
    public List<float> m_parallaxLayersMotionOffset;
    public ScrollRect scroll;//set in editor
    public void OnScrollRectsValueChangeEvent()
    {
        for (int i = 0; i < m_parallaxLayers.Count; i++)
        {
            SetAllLayersPositionWRTScrollContent(m_parallaxLayers[i], m_parallaxLayersMotionOffset[i]);
        }
    }

    void SetAllLayersPositionWRTScrollContent(GameObject _layer, float _layersOffset)
    {
        // For example, content at (-200, 40) with a factor of 0.5 puts the layer at (-100, 20),
        // and a factor of 0 pins it at the origin.
        _layer.GetComponent<RectTransform>().anchoredPosition = scroll.content.GetComponent<RectTransform>().anchoredPosition * _layersOffset;
    }
}
