using UnityEngine;
using UnityEngine.ControlSystem;
/// <summary>
/// Ad reward popup holds the reference to Rewarder and MapScreenUIController class and is used to trigger the reward and load a add.
/// </summary>
public class ADRewardPopup : PopUp
{
    /// <summary>
    /// Class wich holds the OnClaim.
    /// </summary>
    public ReferenceObject rewarderObject;

    /// <summary>
    /// This class holds the Reward vauleand checks for interstitual AD.
    /// </summary>
    public ReferenceObject mapScreenUIController;

    public void CloseCurrentPopup()
    {
        PopupController.Instance.DeactivatePopup();
    }
    /// <summary>
    /// This function trigger the update of Reward text Value.
    /// </summary>
    /// <param name="state">Value passed on to the rewarder's claim.</param>
    public void OnWatchVideo(bool state)
    {
        // Both references must resolve before anything runs. If either is invalid, neither the
        // claim nor the video click happens.
        if (rewarderObject.isValid && mapScreenUIController.isValid)
        {
            //Get the reference to the componets md add buttton.
            Rewarder rewarder = ((GameObject)rewarderObject.UnityObject).GetComponent<Rewarder>();
            MapScreenUIController _mapScreenUIController = ((GameObject)mapScreenUIController.UnityObject).GetComponent<MapScreenUIController>();

            //Trigger the Rewarder Claim and onVideoClick functions.
            if (rewarder && _mapScreenUIController)
            {
                // Claim runs before OnVideoClick, and both run only when both components were
                // found.
                rewarder.Claim(state);
                _mapScreenUIController.OnVideoClick();
            }
        }
    }
    /// <summary>
    /// Unlike OnWatchVideo, this claims through the Rewarder alone and does not need the map screen
    /// controller.
    /// </summary>
    public void OnLater(bool state)
    {
        if (rewarderObject.isValid)
        {
            Rewarder _rewarder = ((GameObject)rewarderObject.UnityObject).GetComponent<Rewarder>();

            if (_rewarder)
            {
                _rewarder.Claim(state);
            }
        }
    }
}
