using UnityEngine;

// What the gacha screen shows for one item a gacha pack can give.
public class GatchaModel
{
	public string ItemKey { get; set; }
	public string ItemHeader { get; set; }
	public string ItemDesc { get; set; }
	public Sprite Sprite { get; set; }
	public TypeInfoScript.ConsumableType ConsumableType { get; set; }
}
