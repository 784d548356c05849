/*
 * Weapon entry in a store list that extends ItemContainer with a row of stars, a lock image,
 * threat text and a coming-soon mode; the select and reset overrides only defer to the base.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponContainer : ItemContainer
{
    public Image m_mainImage; // Main Image

    public Text m_headingText; // Heading text
    public Text m_consumableCount;
    public Text m_threatRating;
    public bool m_isUnloadRequired;
    public GameObject m_lockImage;
    public GameObject[] m_stars;
    public StarRating m_StarRating = null;
    public CurrencyContainer m_Currency = null;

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
        if (this.m_isUnloadRequired)
        {
            Resources.UnloadAsset(this.m_mainImage.sprite);
        }
    }

    public override void SetToSelectState()
    {
        base.SetToSelectState();
    }

    public override void ResetButtonState( )
    {
        base.ResetButtonState( );
    }

    public void SetUpStars(int _count)
    {
        int count = _count;
        // Activates the first _count stars and leaves the rest unchanged; _count must not exceed
        // the length of m_stars.
        for (int i = 0; i < count; i++)
        {
            m_stars[i].SetActive(true);
        }
    }

    public void ChangeStarColor(int _count)
    {
        // Colors the first _count stars orange whether or not they are active, with the same limit
        // on _count.
        for (int count = 0; count < _count; count++)
        {
            m_stars[count].GetComponent<Image>().color = SingletonManager<ColorManager>.Get.Orange_Color;
        }
    }

    public void SetToComingSoon()
    {
        // Unlike the vehicle entry, the main image is hidden too, along with the count and the
        // lock image.
        this.m_mainImage.gameObject.SetActive(false);
        this.m_headingText.text = I2.Loc.ScriptLocalization.Get("key_comingsoon");
        this.m_consumableCount.gameObject.SetActive(false);
        this.m_isdummyButton = true;
        this.m_lockImage.SetActive( false );
    }

}
