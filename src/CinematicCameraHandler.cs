/*
 * Turns on the assigned cinematic camera at the end of the first frame. Animation events use it to
 * fade the screen to black or to end a cinematic through the controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CinematicCameraHandler : MonoBehaviour {

    public GameObject m_CinematicCamera;

    public CinematicController m_CinemactiController;

	// Use this for initialization
	void Start () {

        if (m_CinematicCamera != null) StartCoroutine(EnableCamera());
	
	}

    IEnumerator EnableCamera()
    {
        // Waiting here means the camera is activated only after the current frame has rendered.
        yield return new WaitForEndOfFrame();
        m_CinematicCamera.SetActive(true);
    }
	
    public void EndCinematic(int id)
    {
        m_CinemactiController.EndCinematic(id);

    }

    public void Fade()
    {
        CameraFade.StartAlphaFade(Color.black, false, 1f);
    }
}
