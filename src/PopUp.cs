/*
 * Base class for popups. Its Unity lifecycle hooks are virtual and empty here, so subclasses
 * override them and call base. It carries callbacks and flags that other code sets. Close invokes
 * OnClosed once and clears both callbacks.
 */
using UnityEngine;
using System;

public class PopUp : MonoBehaviour
{
    public System.Action OnBackKey;
    public System.Action OnClosed;
    public System.Action<bool> SkipAction;

    [HideInInspector]
    public BoxCollider collider;

    public SlideFrom m_IntialSlideFrom;
    public bool m_bShowWallet;

    private string m_popUpId = string.Empty;
    public string PopUpID { get { return m_popUpId; } set { m_popUpId = value; } }

    private bool m_isIngamePause;
    public bool IsIngamePause { get { return m_isIngamePause; } set { m_isIngamePause = value; } }

    #region Monobehaviour Functions

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public void OnReset()
    {
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Ignores its argument and just calls Close.
    /// </summary>
    private void ClosePop(GameObject _ob = null)
    {
        Close();
    }
    #endregion

    public void SetClosPopUpOnTap()
    {
    }

    public void RemoveClosPopUpOnTap()
    {
    }

    /// <summary>
    /// OnClosed is nulled after running, so a second Close does not repeat it; OnBackKey is cleared
    /// without being called.
    /// </summary>
    public void Close()
    {
        if (OnClosed != null)
        {
            OnClosed();
            OnClosed = null;
        }

        if (OnBackKey != null)
        {
            OnBackKey = null;
        }
    }
} //End of PopUp Class
