using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Ties the intro cinematic Animator to tutorial state. Its public methods are invoked as animation
/// events.
/// </summary>
public class CameraIntroHandler : MonoBehaviour {

    public GameObject ChopperAnimation1;
    public GameObject PlayerVehicleAnimation;
    public GameObject ChopperShotAnimation;
    public GameObject EnemiesToHide;
    
    //Data Structure to handle sound and GameObject in Animations
    //For Animation Events Adding Sound/Objects.
    [SerializeField]
    public List<InGameAnimationHandler> InGameAnimations;
	// Use this for initialization
    
    void Awake()
    {
        //Init Event registration
        MessageManagerScript.TutorialProgressionEventList += OnTutorialProgression;
        // Both subscriptions are removed in OnDestroy; keep them paired so a destroyed handler
        // stops receiving events.
        MessageManagerScript.SkipIntroEventList += SkipCinematic;
    }

    //On State Start Check for Animation Objects need to set active
    void CinematicAnimationCheck()
    {
        // Only entries whose state matches the current tutorial state apply their m_Enable flag to
        // all of their objects. Other entries are left untouched.
        for (int i = 0; i < InGameAnimations.Count; i++)
        {
            if (InGameAnimations[i].m_SelectedState.Equals(SingletonManager<TutorialManager>.Get.CurrentState()))
            {
                for (int j = 0; j < InGameAnimations[i].GameObjectList.Count; j++)
                {
                    InGameAnimations[i].GameObjectList[j].SetActive(InGameAnimations[i].m_Enable);
                }
            }   
        }      
    }


    /// <summary>
    /// Runs on each tutorial progression event and again from CameraAnimationComplete.
    /// </summary>
    void OnTutorialProgression()
    {
        CinematicAnimationCheck();

        // CINE_COMMANDCENTER_DESC_1 is the only state that triggers the animator here.
        switch (SingletonManager<TutorialManager>.Get.CurrentState())
        {
            case TutorialManager.TutorialState.PVP_LEVEL_1:
                
                
                break;
            case TutorialManager.TutorialState.CINE_START:

                break;

            case TutorialManager.TutorialState.CINE_CARRIER:

                break;
            case TutorialManager.TutorialState.CINE_ATTACK_ALERT:

                break;
            case TutorialManager.TutorialState.CINE_ATTACK_DESC:

                break;
            case TutorialManager.TutorialState.CINE_ASSIST_MSG:

                break;
            case TutorialManager.TutorialState.VICTORY_1:

                break;
            case TutorialManager.TutorialState.CINE_ENABLE_SHIELD:

                break;
            case TutorialManager.TutorialState.LOCATE_EMITTER:

                break;

            case TutorialManager.TutorialState.ATTACK_MSG:

                break;

            case TutorialManager.TutorialState.TAP_ON_MISSILE:

                break;
            case TutorialManager.TutorialState.VICTORY_2:

                break;

            case TutorialManager.TutorialState.SHIP_RETAKEN:

                break;
            case TutorialManager.TutorialState.CINE_COMMANDCENTER_DESC_1:

                //Shot of the commandCenter Chopper
                this.GetComponent<Animator>().SetTrigger("StartCinematic");

                break;
            case TutorialManager.TutorialState.CINE_COMMANDCENTER_DESC_2:

                break;
            case TutorialManager.TutorialState.TUTORIAL_COMPLETED:

                break;

        }

    }


    //On Click Skip, called for skip scenarios only. Handles what content was required before and should progress to next state.
    public void SkipCinematic(TutorialManager.TutorialState toState)
    {
        // Per-target preparation happens before the state change, so the animator and scene are
        // ready when the state delegates fire.
        switch (toState)
        {
            case TutorialManager.TutorialState.CINE_SHOW_INDICATORS:

                //Setting State to parent to reset looping "Trigger" 
                this.GetComponent<Animator>().SetTrigger("SkipIntroTrigger");
                // DontRequireReceiver means children that have no OnSuicide method raise no error.
                EnemiesToHide.BroadcastMessage("OnSuicide", SendMessageOptions.DontRequireReceiver);

                break;

            case TutorialManager.TutorialState.VICTORY_2:

                break;

            case TutorialManager.TutorialState.CINE_COMMANDCENTER_DESC_1:

                //For Duel fight State,

                break;
        
        }

        //To set the state right before this set, so delegates would triger 
        SingletonManager<TutorialManager>.Get.GoToState(toState, true, false);

    }


    //Carrier Briefing first state 
    public void CarrierBreifStage1()
    {
        //Progressing Tutorial State
        SingletonManager<TutorialManager>.Get.SetNextState();

    }


    /// <summary>
    /// Animation event that advances the tutorial by one state.
    /// </summary>
    public void AnimClipChangesState()
    {
        // At VICTORY_2 the clip does not advance the tutorial.
        if (SingletonManager<TutorialManager>.Get.CurrentState() != TutorialManager.TutorialState.VICTORY_2)
        {
            //Progressing Tutorial State
            SingletonManager<TutorialManager>.Get.SetNextState();
        }
    }

    /// <summary>
    /// Every position helper moves the grandparent transform, so this object needs both a parent
    /// and a grandparent. The vectors are fixed offsets for each shot.
    /// </summary>
    public void ResetParentPosition()
    {
        //To Compesate for Missing HealthBar and HUD Giving Back control to player
        //Only for Duel level1 Cinematic

        base.transform.parent.parent.localPosition = new Vector3(0,0f, 0.0f);
        PlayerVehicleAnimation.transform.localPosition = new Vector3(4.0f, 6.5f, 0.2f);

    }

    //Last broadcast from Animator to trigger State
    public void CameraAnimationComplete()
    {
        //Progressing Tutorial State
        OnTutorialProgression();

    }

    public void CinematicComplete()
    {
    }

    public void StartChopperShotAnimation()
    {
        //To Compesate for Missing HealthBar and HUD Giving Back control to player
        //Only for Duel level1 Cinematic

        base.transform.parent.parent.localPosition = new Vector3(-13.0f, -2f, -69.0f);
        // The rig is moved before the shot object is activated, so the shot starts in place.
        ChopperShotAnimation.SetActive(true);
    }

    public void PlayerVehicleEnters()
    {
        //To Compesate for Missing HealthBar and HUD Giving Back control to player
        //Only for Duel level1 Cinematic
        base.transform.parent.parent.localPosition = new Vector3(-107, -2f, -147);
        // The rig is moved first, then the vehicle animation is enabled at that spot.
        PlayerVehicleAnimation.SetActive(true);
    }

    public void SetParentPosition()
    {
        base.transform.parent.parent.localPosition = new Vector3(-18,0.0f, -95);
    }

    public void OffsetParent(int index)
    {
        // Only index 0 has an offset; any other index leaves the positions unchanged.
        if(index == 0)
        {
            base.transform.parent.parent.localPosition = new Vector3(0, 0f, -50);
            PlayerVehicleAnimation.transform.localPosition = new Vector3(0.6f, 8.9f, -53.13f);
        }

    }

    void OnDestroy()
    {
        //DeInit Event
        MessageManagerScript.TutorialProgressionEventList -= OnTutorialProgression;
        // Mirrors the subscriptions made in Awake.
        MessageManagerScript.SkipIntroEventList -= SkipCinematic;
    }
}
