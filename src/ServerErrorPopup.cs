/*
 * Offers quit or retry after a server error; the retry action given to SetPopUpInformation runs
 * with the loading object shown, and nothing happens if none was set.
 */
using UnityEngine;
using System;

public class ServerErrorPopup : PopUp
{
    public GameObject loadingObj;
    private Action retryResponse;

    public void QuitBtnClick()
    {
        Application.Quit();
    }

    public void RetryBtnClick()
    {
        if (retryResponse != null)
        {
            loadingObj.SetActive(true);
            retryResponse();
        }
    }
    public void SetPopUpInformation(Action retry)
    {
        retryResponse = retry;
    }
}
