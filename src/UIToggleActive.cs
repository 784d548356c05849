/*
 * Dims or restores every UI Graphic under this object, inactive ones included. It does this by
 * setting each Graphic's alpha to 0.5 when toggled off or 1 when toggled on, and leaves the RGB
 * values unchanged.
 */
using UnityEngine;

public class UIToggleActive : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ToggleActive(bool _toggle)
	{
		UnityEngine.UI.Graphic[] graphics = gameObject.GetComponentsInChildren<UnityEngine.UI.Graphic>(true);
		for (int i = 0; i < graphics.Length; i++) 
		{
			if(!_toggle)
			{
				graphics[i].color = new Color(graphics[i].color.r,graphics[i].color.g,graphics[i].color.b,0.5f);
			}
			else
			{
				graphics[i].color = new Color(graphics[i].color.r,graphics[i].color.g,graphics[i].color.b,1f);
			}
		}
	}

}
