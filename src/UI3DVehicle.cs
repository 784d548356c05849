/*
 * Turns off the shadow socket and both propeller shadows of a vehicle model shown in the UI, or
 * turns them back on.
 */
using UnityEngine;

public class UI3DVehicle : MonoBehaviour
{
    
    public GameObject m_leftPropellerShadow;
    public GameObject m_rightPropellerShadow;
    public GameObject m_ShadowSocket;
    // Use this for initialization
    void Start()
    {
       
    }
    /// <summary>
    /// The argument is inverted: true hides all three shadow objects and false shows them.
    /// </summary>
    public void HideShadow(bool visibility)
    {
        m_ShadowSocket.SetActive(!visibility);
        m_leftPropellerShadow.SetActive(!visibility);
        m_rightPropellerShadow.SetActive(!visibility);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
