using UnityEngine;

/// <summary>
/// Handles the campaign specific UI information
/// </summary>
public class CampaignScreenUIController : BaseUIController
{
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Sets all information for the campaign specific UI that will be static regardless of planes
    /// </summary>
    public override void SetAllUIInfo()
    {
        // This screen adds nothing beyond the shared base UI information.
        base.SetAllUIInfo();
    }
}
