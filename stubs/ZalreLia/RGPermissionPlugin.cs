// Stand-in for the RG Android permission plug-in: the permission is granted at once, then the scene it names loads.
using UnityEngine;

public class RGPermissionPlugin : MonoBehaviour
{
	public string m_SceneToLoad = "bootstrap";

	public void StartToLoadScene()
	{
		Debug.Log("Permissions granted, loading " + m_SceneToLoad);
		Application.LoadLevel(m_SceneToLoad);
	}
}
