/*
 * Serializable inspector holder for a pack template: its container object plus, for each item
 * slot, the image, the name, count and power texts, and a star rating.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class TemplateForOTOPacks {

	public GameObject m_templateConainer;
	public List<ItemsOfOTOPack> m_allItemsInTemplate;
	[System.Serializable]
	public class ItemsOfOTOPack
	{

		public Image m_imgItem;
		public Text m_txtItemName;
		public Text m_txtItemCount;
		public Text m_txtItemPower;
		public StarRating m_StarRating;
	}
}
