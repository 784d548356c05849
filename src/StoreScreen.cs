/*
 * Tags IAP analytics with the Store entry point and clears the UI manager's store selection, so no
 * earlier category carries into this visit.
 */
using UnityEngine;

public class StoreScreen : BaseUIController
{
    public override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        SingletonManager<GlobalManager>.Get.EntryScreenforIapRGA = "Store";

        m_uiManagerRef.m_selectedIndex = -1;
        m_uiManagerRef.m_selectedKey = null;
        m_uiManagerRef.m_selectedConsumable = TypeInfoScript.ConsumableType.NONE;
        m_uiManagerRef.m_selectedVehicle = null;
        
        base.OnEnable();
    }

    public override void OnDisable()
    {
        // Clears the saved page again on leaving, then empties the prefab stack.
        m_uiManagerRef.m_selectedIndex = -1;
        
        EmptyPrefabStack();
        base.OnDisable();
    }
}
