using UnityEngine;

/// <summary>
/// Its Start and Update do not call the PopUp base versions.
/// </summary>
public class RevengeLoadingPopUp : PopUp
{

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


}
