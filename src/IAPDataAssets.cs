/*
 * Serializable pairing of an IAPDataType with its background and icon sprites.
 */
using UnityEngine;
[System.Serializable]
public class IAPDataAssets
{
	public IAPDataType type;
	public Sprite bgTexture;
	public Sprite iconTexture;
}
