/*
 * Shows one vehicle full screen. On enable it looks up the vehicle by the key held by the UI
 * manager and replaces any previous model under the anchor. It then loads the new model
 * asynchronously and fills the information panel and description. The parent canvas is not
 * interactive while the model loads; once spawned, the model is posed, handed to the swipe rotator
 * and has its shadow hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VehicleFullScreenController : StoreUIController 
{
	public Text m_vehicleName;

	public Text m_threatRatingMax;

	public Text m_vehicleDesc;

	public Image m_laImage;

	public Image m_haImage;

	public Text m_halaLabel;

	public SwipeAndRotate m_swipeRotate;

	public InformationPanel iPanel;
	VehicleData m_selectedVehicle;

	public override void OnEnable ()
	{
		base.OnEnable ();
		SetupScreen();
	}

	public override void OnDisable ()
	{
		// Both altitude images are set back to active when the screen closes.
		m_haImage.gameObject.SetActive(true);
		m_laImage.gameObject.SetActive(true);
		base.OnDisable ();
	}

	public override void OnDone ()
	{
		base.OnDone ();
	}

	void SetupScreen()
	{
		string _vehicleKey = ParentManager.m_uiManagerRef.m_selectedVehicle;
		// With no selected key nothing is rebuilt and the previous content stays.
		if(_vehicleKey != null)
		{
			m_selectedVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_vehicleKey);
			if(m_selectedVehicle != null)
			{
				if(m_modelAnchor.transform.childCount>0)
				{
					Destroy(m_modelAnchor.transform.GetChild(0).gameObject);
					Resources.UnloadUnusedAssets();
				}
				
			
				if(m_selectedVehicle.ModelName != null && string.Empty!= m_selectedVehicle.ModelName)
				{
					StartCoroutine(LoadMesh());
				}

				if(iPanel){
					string _minalt = m_selectedVehicle.MyType == eVehicleType.HIGHALTITUDE ? "HIGH ALTITUDE" : "LOW ALTITUDE";
					iPanel.SetText("Altitude",_minalt);
					iPanel.SetText("Title",I2.Loc.ScriptLocalization.Get("key_vehicles"));
					iPanel.SetText("Name", I2.Loc.ScriptLocalization.Get(m_selectedVehicle.Name));
					// Unlike the weapon screen, power shows no maximum, and the max text is
					// cleared below.
					iPanel.SetText("Power",SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color,"Power "+m_selectedVehicle.ThreatRating ));
				}
				
			
				m_vehicleDesc.text = I2.Loc.ScriptLocalization.Get(m_selectedVehicle.VehicleDesc);

				m_threatRatingMax.text = string.Empty;

			}
		}
	}

	IEnumerator LoadMesh()
	{
		// Blocks input on the parent UI until the asynchronous load finishes.
		ParentManager.GetComponent<CanvasGroup>().interactable = false;
		string _path = "Prefabs/GameObjects/UI/Vehicles/"+m_selectedVehicle.ModelName;
		ResourceRequest _req = Utils.UtilityClass.LoadAsync(_path, typeof(GameObject));
		yield return _req;

		ParentManager.GetComponent<CanvasGroup>().interactable = true;
		GameObject _3d = (GameObject)Instantiate(_req.asset);
		
		_3d.transform.SetParent(m_modelAnchor.transform, false);
		// Fixed local pose relative to the anchor; SetParent with false keeps the prefab's local
		// values until these overwrite them.
		_3d.transform.localPosition = new Vector3(0,-1,20);
		_3d.transform.localEulerAngles = new Vector3(20,215,12);
		_3d.SetActive(true);


		if(null != m_swipeRotate)
		{
			m_swipeRotate.m_3DGOToRotate = _3d;
		}
		// Expects a UI3DVehicle component on the model prefab.
		_3d.GetComponent<UI3DVehicle>().HideShadow(true);
	}

}
