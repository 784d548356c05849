/*
 * Holds the image and text references for one objective row on the result screen; its Start and
 * Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class ResultScreenObjectiveTemplate : MonoBehaviour {

    public Image m_ObjectiveStatusCrossImg,m_ObjectiveStatusTickImg;
    public Image m_ObjectiveStatus_Img;
    public Image m_ObjectiveIcon;
    public Text m_ObjectiveProgress;
    public Text m_ObjectiveDescText;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
