/*
 * An empty UI controller whose Awake override never calls base.Awake.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using Utils;

public class MapSelectionController : BaseUIController
{
	public MapSelectionController ()
	{
	}
	
	public override void Awake()
	{
		
	}
}
