/*
 * Serializable settings for one template button: label text, image, Button reference and a click
 * callback that takes a string.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using System;

[System.Serializable]
public class TemplateBtnDynamicElements {
	public string m_btnChildText;
	public Sprite m_btnChildImage;
	public Button m_btnRef;

	public System.Action <string>  buttonClickMethod;
}
