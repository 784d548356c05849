/*
 * Vehicle entry in a store list that adds images, labels and a coming-soon mode to the
 * ItemContainer base.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleContainer : ItemContainer
{
    public Image m_mainImage;
    public Image m_lowAlt;
    public Image m_highAlt;
    public Text m_headingText;
    public Text m_consumableCount;
    public Text m_haLaLabel;
    public bool m_isUnloadRequired;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        // The main sprite is released with Resources.UnloadAsset only for entries flagged as
        // needing it.
        if (this.m_isUnloadRequired)
        {
            Resources.UnloadAsset(this.m_mainImage.sprite);
        }
    }

    public void SetToComingSoon()
    {
        // Coming-soon entries keep their main image but lose the count, altitude icons and label,
        // and are marked as dummy buttons.
        this.m_headingText.text = I2.Loc.ScriptLocalization.Get("key_comingsoon");
        this.m_consumableCount.gameObject.SetActive(false);
        this.m_lowAlt.gameObject.SetActive(false);
        this.m_highAlt.gameObject.SetActive(false);
        this.m_haLaLabel.gameObject.SetActive(false);
        this.m_isdummyButton = true;
    }

}
