using UnityEngine;
using UnityEngine.UI;

// One item on the gacha wheel: its picture, name and amount; a consumable shows in its coloured ring.
public class GatchaItemContainer : MonoBehaviour
{
	public Image m_itemImage;
	public Image m_consumableContainer;
	public Image m_consumableContainerRing;
	public Text m_itemHeaderText;
	public Text m_itemDescText;

	public string ItemKey { get; set; }
	public string ItemHeader { get; set; }
	public string ItemDesc { get; set; }
	public TypeInfoScript.ConsumableType ConsumableType { get; set; }

	public Sprite Sprite
	{
		set { m_itemImage.sprite = value; }
	}

	// Shows what was set.
	public void Init()
	{
		m_itemHeaderText.text = ItemHeader;
		m_itemDescText.text = ItemDesc;
		m_consumableContainer.gameObject.SetActive(ConsumableType != TypeInfoScript.ConsumableType.NONE);
	}
}
