using UnityEngine;

/// <summary>
/// The UI's colours, and the colours of the consumables (active ones strike, passive ones boost a weapon).
/// </summary>
public class ColorManager : SingletonManager<ColorManager>
{
	public Color White_Color = Color.white;
	public Color Grey_Color = new Color(0.5f, 0.5f, 0.5f, 1f);
	public Color Red_Color = new Color(0.86f, 0.16f, 0.16f, 1f);
	public Color Green_Color = new Color(0.35f, 0.8f, 0.25f, 1f);
	public Color Dark_Green = new Color(0.13f, 0.4f, 0.16f, 1f);
	public Color Yellow_Color = new Color(1f, 0.86f, 0.2f, 1f);
	public Color Orange_Color = new Color(1f, 0.55f, 0.1f, 1f);
	public Color Gold_Color = new Color(0.95f, 0.75f, 0.25f, 1f);
	public Color Brown_Color = new Color(0.5f, 0.33f, 0.16f, 1f);
	public Color TextBlue_Color = new Color(0.35f, 0.7f, 1f, 1f);
	public Color TextWarning_Color = new Color(1f, 0.35f, 0.2f, 1f);

	/// <summary>
	/// _text in rich-text colour tags.
	/// </summary>
	public string SetColor(Color _color, string _text)
	{
		return string.Format("<color=#{0:X2}{1:X2}{2:X2}{3:X2}>{4}</color>", ToByte(_color.r), ToByte(_color.g), ToByte(_color.b), ToByte(_color.a), _text);
	}

	static int ToByte(float _channel)
	{
		return (int)(Mathf.Clamp01(_channel) * 255f + 0.5f);
	}

	static bool IsActiveConsumable(TypeInfoScript.ConsumableType _type)
	{
		return _type == TypeInfoScript.ConsumableType.LA_MISSILESTRIKE || _type == TypeInfoScript.ConsumableType.HA_AIRSTRIKE;
	}

	public static Color GetColorForConusmableType(TypeInfoScript.ConsumableType _type)
	{
		return IsActiveConsumable(_type) ? Get.Brown_Color : Get.Dark_Green;
	}

	public static Color GetColorForActiveConusmableType(TypeInfoScript.ConsumableType _type)
	{
		return IsActiveConsumable(_type) ? Get.Orange_Color : Get.Green_Color;
	}
}
