/*
 * Pages through a list of help images and keeps a pip indicator on the same page; each opening
 * starts again at the first image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;


public class HelpPopUp : DoneButtonPopup {

	private int m_currentImageIndex;
	public List<Sprite> m_helpSectionImages;
	public PipController m_pipController;
	public Image m_helpPopUpImageRef;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		m_currentImageIndex = 0;
		// The list needs at least one sprite, or this index is out of range.
		m_helpPopUpImageRef.sprite = m_helpSectionImages [m_currentImageIndex];

		m_pipController.SetUpPips (m_helpSectionImages.Count);
		m_pipController.SetCurrentIndex (m_currentImageIndex);
	}

	/// <summary>
	/// Stays on the last image at the end, re-setting the same sprite and pip.
	/// </summary>
	public void LoadNextImage() {
		if (m_currentImageIndex < m_helpSectionImages.Count - 1) {
			m_currentImageIndex ++;
		}
		m_helpPopUpImageRef.sprite = m_helpSectionImages [m_currentImageIndex];

		m_pipController.SetCurrentIndex (m_currentImageIndex);
	}

	/// <summary>
	/// Stays on the first image at index zero.
	/// </summary>
	public void LoadPreviousImage() {

		if (m_currentImageIndex > 0) {
			m_currentImageIndex --;
		}
		m_helpPopUpImageRef.sprite = m_helpSectionImages [m_currentImageIndex];

		m_pipController.SetCurrentIndex (m_currentImageIndex);
	}

}
