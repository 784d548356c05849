/*
 * Builds and drives the inbox popup: it requests the player's reward messages, shows one cloned
 * list panel per message, and opens a detail screen for any one of them. Start subscribes
 * SetupInboxRewards to the inbox-initialised event and then calls GetInbox, which shows a loading
 * popup and asks the inbox manager for rewards. When the event fires, the handler unsubscribes
 * itself, clears the loading popup and builds the panels from the manager's
 * m_rewardsContainerList. That list also sets the order and the "n/total" position used by the
 * detail screen's previous and next buttons. Claiming grants each item to the player profile or
 * global manager, marks the container collected and sends analytics events.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using ZalreLia.InboxSystem;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class InboxScreenController : PopUp {

    /// <summary>
    /// Fetched from the global manager in Start; its m_rewardsContainerList is read by panel
    /// building, the detail screen and prev/next navigation, so all of them see the same order.
    /// </summary>
    private InboxSystemManager m_inboxSystemMgr;
    public GameObject m_parentContentPanel;
    /// <summary>
    /// Template panel that is cloned once per container; its RectTransform scale and local position
    /// are copied onto every clone, and ResetRewardsUI never destroys it.
    /// </summary>
    public RewardPanelData m_rewardPanel;
    /// <summary>
    /// Prefab appended after the message panels; ResetRewardsUI leaves it alone only if it is
    /// itself a child of the content panel.
    /// </summary>
    public GameObject m_noNewMessagesPanel;
    public GameObject m_parentOpenRewardScreen;
    public RewardOpenScreenState m_openRewardScreen;

    public override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// The handler is subscribed before GetInbox runs, so a result raised during that call still
    /// reaches SetupInboxRewards.
    /// </summary>
    public override void Start() {
        base.Start();
        MakeTestJson();
        Debug.Log("START INBOX CONTROLLER");
        m_inboxSystemMgr = SingletonManager<GlobalManager>.Get.m_inboxSystemMgr;
        MessageManagerScript.InboxInitialisedEventList += SetupInboxRewards;
        GetInbox();
    }
    private void Update() {
    }

    /// <summary>
    /// Builds a three-item consumable container in memory and only logs its JSON form; the
    /// container is never stored or shown.
    /// </summary>
    private void MakeTestJson() {
        RewardsContainer m_rewardsContainer = new RewardsContainer();
        m_rewardsContainer.m_rewardItemList = new List<RewardItem>();
        m_rewardsContainer.m_rewardItemList.Add(new RewardItem(TypeInfoScript.eItemType.Consumable, "HA_MISSILEDAMAGE_0", 1));
        m_rewardsContainer.m_rewardItemList.Add(new RewardItem(TypeInfoScript.eItemType.Consumable, "HA_MISSILESTRIKE_0", 1));
        m_rewardsContainer.m_rewardItemList.Add(new RewardItem(TypeInfoScript.eItemType.Consumable, "HA_RAPIDCANNON_0", 1));

        Debug.Log("TEST JSON STRING" + DataSaveUtility.Instance.ToJson(m_rewardsContainer));
    }
    /// <summary>
    /// The loading popup opened here is the one that SetupInboxRewards deactivates once the inbox
    /// event arrives.
    /// </summary>
    private void GetInbox() {
        PopupController.Instance.ActivatePopup("RevengeLoading");
        m_inboxSystemMgr.GetRewards();
    }
    /// <summary>
    /// Called once per inbox result. With a null list it adds only the no-messages panel; otherwise
    /// it adds one panel per container in list order, then the same no-messages panel after them.
    /// </summary>
    private void SetupInboxRewards() {
        // Unsubscribing first means a later firing of the event does not add a second set of
        // panels; ResetRewardsUI subscribes again before it requests a new inbox.
        MessageManagerScript.InboxInitialisedEventList -= SetupInboxRewards;
        PopupController.Instance.DeactivatePopup();
        if (m_inboxSystemMgr.m_rewardsContainerList != null) {
            for (int i = 0; i < m_inboxSystemMgr.m_rewardsContainerList.Count; i++) {
                RewardPanelData m_instRewardController = Instantiate(m_rewardPanel);
                // Scale and position are copied from the template before parenting, and SetParent
                // with worldPositionStays false keeps those local values under the content panel.
                m_instRewardController.GetComponent<RectTransform>().localScale = m_rewardPanel.GetComponent<RectTransform>().localScale;
                m_instRewardController.GetComponent<RectTransform>().localPosition = m_rewardPanel.GetComponent<RectTransform>().localPosition;
                m_instRewardController.gameObject.SetActive(true);
                m_instRewardController.transform.SetParent(m_parentContentPanel.transform, false);

                // Each clone gets a back-reference to this controller and its container, so its
                // buttons can call ClaimReward, OpenReward and the other public methods with that
                // container.
                PopulateRewardPanel(m_instRewardController, m_inboxSystemMgr.m_rewardsContainerList[i]);
            }
            // Added even when containers exist, so the list always ends with this panel.
            NoNewMessagesPanel();
        }
        else {
            NoNewMessagesPanel();
        }
    }
    private void NoNewMessagesPanel() {
        GameObject m_instRewardController = Instantiate(m_noNewMessagesPanel);
        // Scale and position come from the reward template, not from this prefab, so both kinds of
        // panel line up the same way.
        m_instRewardController.GetComponent<RectTransform>().localScale = m_rewardPanel.GetComponent<RectTransform>().localScale;
        m_instRewardController.GetComponent<RectTransform>().localPosition = m_rewardPanel.GetComponent<RectTransform>().localPosition;
        m_instRewardController.gameObject.SetActive(true);
        m_instRewardController.transform.SetParent(m_parentContentPanel.transform, false);
    }

    private void PopulateRewardPanel(RewardPanelData a_panel, RewardsContainer a_container) {
        a_panel.m_screenController = this;
        a_panel.m_rewardContainer = a_container;
        a_panel.m_leftText.text = a_container.m_Sender; //Sent By
        // Shows today's date from the device clock; the container's m_sentTime only goes into the
        // object name.
        a_panel.m_time.text = System.DateTime.Now.ToString("MMMM dd,yyyy");
        a_panel.m_rewardNameText.text = a_container.m_rewardMessage; //Message body

        a_panel.m_centreText.text = a_container.m_rewardDescription; //Reward description
        // The object name joins sent time and message, which helps tell clones apart in the
        // hierarchy.
        a_panel.name = a_container.m_sentTime + string.Empty + a_container.m_rewardMessage;

        // Only the first item's type decides the button label, so the list must hold at least one
        // item; a Message first item gives "open", anything else gives "claim".
        if (a_container.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Message) {
            a_panel.m_claimButton.GetComponentInChildren<Text>().text = ScriptLocalization.Get("KEY_open");
        }
        else {
            a_panel.m_claimButton.GetComponentInChildren<Text>().text = ScriptLocalization.Get("key_claim");
        }
    }
    /// <summary>
    /// Marks the container's reward as collected and, once the inbox reports no new rewards left
    /// (count zero or below), removes the inbox entry from the notification manager.
    /// </summary>
    public void DeleteReward(RewardsContainer a_container) {
        a_container.m_reward.SetIsRewardCollected(true);
        if (InboxSystem.GetNewRewardCount() <= 0) {
            SingletonManager<GlobalManager>.Get.m_notificationManager.RemoveFromOfferList(NotificationManager.eNotItems.Inbox);
        }
    }
    /// <summary>
    /// Grants every item of the container, then marks it collected, shows the claimed popup and
    /// runs DeleteReward to update the notification state.
    /// </summary>
    public void ClaimReward(RewardsContainer a_container) {

        // Set before granting; the detail screen reads m_isClaimed to grey out and disable its
        // claim button.
        a_container.m_isClaimed = true;
        PlayerProfile m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        {
            foreach (RewardItem item in a_container.m_rewardItemList)
            {
                // The analytics event is sent before the item is granted, so the currency balance
                // it records is the one from before this item is added.
                SendRGARewardClaimEvent(item);
                switch (item.ItemType)
                {
                    case TypeInfoScript.eItemType.Consumable:
                        // The consumable record is looked up by the item key, and its MyType is
                        // what is added, ItemCount times.
                        m_playerProfile.AddConsumables(
                            SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager
                                .GetConsumableForKey(item.ItemKey).MyType, item.ItemCount);
                        break;

                    case TypeInfoScript.eItemType.Currency:
                        // The key is turned into a typed currency amount by GetCurrencyItem, which
                        // ignores case.
                        SingletonManager<GlobalManager>.Get.AddCurrencyItem(GetCurrencyItem(item.ItemKey, item.ItemCount));
                        break;

                    // Taunt cards are accepted but grant nothing here.
                    case TypeInfoScript.eItemType.TauntCard:
                        break;

                    case TypeInfoScript.eItemType.Vehicle:
                        m_playerProfile.AddVehicleToInventory(SingletonManager<GlobalManager>.Get.m_dataWarehouse
                            .VehicleDataManager.GetVehicleForKey(item.ItemKey));
                        break;

                    case TypeInfoScript.eItemType.Weapon:
                        m_playerProfile.AddWeaponToInventory(SingletonManager<GlobalManager>.Get.m_dataWarehouse
                            .WeaponDataManager.GetWeaponForKey(item.ItemKey));
                        break;


                    // Any other type, including Message, is only logged, and the loop goes on to
                    // the next item.
                    default:
                        Debug.LogError("Invalid Item Found : " + item.ItemKey);
                        break;
                }

            }
        }
        // DeleteReward sets this flag again and also checks the new-reward count, so the
        // notification can be cleared.
        a_container.m_reward.SetIsRewardCollected(true);
        ClaimRewardPopup();
        DeleteReward(a_container);
    }
    /// <summary>
    /// Matches the key without regard to case, so "Premium", "PREMIUM" and "premium" all give
    /// PREMIUM with value _count; any other key returns the CurrencyItem exactly as new left it.
    /// </summary>
    public CurrencyItem GetCurrencyItem(string _key, int _count) {
        CurrencyItem m_currencyItem = new CurrencyItem();
        if (_key.ToLower() == "premium") {
            m_currencyItem.type = eCurrencyType.PREMIUM;
            m_currencyItem.value = _count;
        }
        else if (_key.ToLower() == "grind") {
            m_currencyItem.type = eCurrencyType.GRIND;
            m_currencyItem.value = _count;
        }
        else if (_key.ToLower() == "intel") {
            m_currencyItem.type = eCurrencyType.INTEL;
            m_currencyItem.value = _count;
        }

        return m_currencyItem;
    }
    /// <summary>
    /// Opens the shared DoneButtonPopup and fills its title and body from localisation keys;
    /// OnClickDoneButton closes it.
    /// </summary>
    public void ClaimRewardPopup() {
        PopUp m_popUp = PopupController.Instance.ActivatePopup("DoneButtonPopup");
        m_popUp.GetComponent<DoneButtonPopup>().m_titleForPopup.text = ScriptLocalization.Get("key_inbox_claimedpopup_head");
        m_popUp.GetComponent<DoneButtonPopup>().m_contentForPopup.text = ScriptLocalization.Get("key_inbox_claimedpopup_body");


    }
    /// <summary>
    /// Sends an "Open" menu event and fills the detail popup for this container; the panel argument
    /// is not used.
    /// </summary>
    public void OpenReward(RewardsContainer a_container, RewardPanelData a_panel) {
        SendRGAInboxMenuEvent(1);
        PopulateRewardOpenScreen(a_container);
    }

    /// <summary>
    /// A Message first item opens the detail screen, while any other type is claimed at once from
    /// the list. On the Message path an "Open" event is sent here and OpenReward sends another.
    /// </summary>
    public void OnClickOpenClaimButton(RewardsContainer a_container, RewardPanelData a_panel) {
        if (a_container.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Message) {
            SendRGAInboxMenuEvent(1);
            OpenReward(a_container, a_panel);
        }
        else {
            SendRGAInboxMenuEvent(0);
            ClaimReward(a_container);
        }
    }

    //================inbox_open_screen
    private void PopulateRewardOpenScreen(RewardsContainer a_container) {
        // Unity names an instantiated prefab with "(Clone)" appended, so the popup just activated
        // is located by that name to reach its RewardOpenScreenState.
        PopUp m_popUp = PopupController.Instance.ActivatePopup("InboxOpenPopup");
        GameObject m_instance = GameObject.Find ("InboxOpenPopup(Clone)");
        RewardOpenScreenState m_screen = m_instance.GetComponent<RewardOpenScreenState>();
        m_screen.gameObject.SetActive(true);
        m_screen.m_rewardContainer = a_container;
        m_screen.m_screenController = this;
        // Reference equality finds the container's place in the manager's list. For index 2 of 5
        // the counter reads "3/" and "5"; index 0 hides the previous button and index 4 hides the
        // next button, which keeps OpenPrevMessage and OpenNextMessage inside the list.
        for (int i =0;i< m_inboxSystemMgr.m_rewardsContainerList.Count;i++){
            if (a_container == m_inboxSystemMgr.m_rewardsContainerList[i]){
                m_screen.m_messageCount.text = (i + 1) + "/";
                m_screen.m_totMessageCount.text = string.Empty + m_inboxSystemMgr.m_rewardsContainerList.Count;

                if(i==0){
                    m_screen.m_prevMessageButton.gameObject.SetActive(false);
                }
                if(i==m_inboxSystemMgr.m_rewardsContainerList.Count-1){
                    m_screen.m_nextMessageButton.gameObject.SetActive(false);
                }
            }
        }
        
       
    // For a claimed container the call-to-action tween is paused and the claim button is greyed
    // out and disabled; the unclaimed case is left as the popup was set up.
    if (a_container.m_isClaimed){
        m_screen.m_openCTA.DOPause();
    m_screen.m_claimButton.GetComponentInChildren<Text>().color=Color.grey;
    m_screen.m_claimButton.interactable=false;
    }
        m_screen.m_sender.text = a_container.m_Sender;
        m_screen.m_sentTime.text = System.DateTime.Now.ToString("MMMM dd,yyyy");
        m_screen.m_itemDescription.text = a_container.m_rewardDescription;
        m_screen.m_rewardName.text = a_container.m_rewardMessage;
        // Message containers have nothing to claim, so the claim button is hidden and no item
        // icons are set up.
        if (a_container.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Message) {
            m_screen.m_claimButton.gameObject.SetActive(false);
        }
        else {
            m_screen.m_claimButton.GetComponentInChildren<Text>().text = ScriptLocalization.Get("key_claim");
            // Three items fill all three icons: item 0 goes to the middle slot (icon 2), item 1 to
            // icon 1 and item 2 to icon 3, and the name and threat labels are hidden.
            if (a_container.m_rewardItemList.Count == 3) {
                m_screen.m_itemName.gameObject.SetActive(false);
                m_screen.m_itemThreat.gameObject.SetActive(false);
                
                m_screen.m_itemIcon2.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemIcon2.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[0]);

                m_screen.m_itemIcon1.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[1]);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[1]);

                m_screen.m_itemIcon3.GetComponentInChildren<Image>().sprite =SetItemImages(a_container.m_rewardItemList[2]);
                m_screen.m_itemIcon3.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[2]);
              }
            else if(a_container.m_rewardItemList.Count == 2) {
                // Two items use icons 2 and 3 for items 0 and 1 and hide icon 1.
                m_screen.m_itemIcon1.gameObject.SetActive(false);
                m_screen.m_itemName.gameObject.SetActive(false);
                m_screen.m_itemThreat.gameObject.SetActive(false);
                
                m_screen.m_itemIcon2.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemIcon2.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[0]);

                m_screen.m_itemIcon3.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[1]);
                m_screen.m_itemIcon3.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[1]);

            }
            else if ((a_container.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Weapon)||
             (a_container.m_rewardItemList[0].ItemType ==TypeInfoScript.eItemType.Vehicle)) {
                // Reached for any count other than 2 or 3 whose first item is a weapon or vehicle;
                // only that item is shown, in icon 1 without its count text, with the name and
                // power labels filled instead.
                m_screen.m_itemIcon2.gameObject.SetActive(false);
                m_screen.m_itemIcon3.gameObject.SetActive(false);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().gameObject.SetActive(false);
                m_screen.m_itemIcon1.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemName.text=SetThreatAndCount(a_container.m_rewardItemList[0]);
                m_screen.m_itemThreat.text=SetThreatOnly(a_container.m_rewardItemList[0]);

            }
            else {
                // Any other single-slot case shows item 0 in icon 1 with its count text turned
                // back on.
                m_screen.m_itemIcon2.gameObject.SetActive(false);
                m_screen.m_itemIcon3.gameObject.SetActive(false);
                m_screen.m_itemName.gameObject.SetActive(false);
                m_screen.m_itemThreat.gameObject.SetActive(false);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().gameObject.SetActive(true);
                m_screen.m_itemIcon1.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[0]);
            }
        }
    }
      //================inbox_open_screen
    private void RefreshRewardOpenScreen(RewardsContainer a_container) {
        // Reuses the detail popup already on screen for prev/next navigation, so it looks it up by
        // name without activating a new popup.
        GameObject m_instance = GameObject.Find ("InboxOpenPopup(Clone)");
        RewardOpenScreenState m_screen = m_instance.GetComponent<RewardOpenScreenState>();
        m_screen.gameObject.SetActive(true);
        m_screen.m_rewardContainer = a_container;
        m_screen.m_screenController = this;
        
        //Activate items
        m_screen.m_itemIcon1.SetActive(true);
        // Every element is turned back on first because the previous message's layout may have
        // hidden some; the branches below then hide what this container does not use.
        m_screen.m_icon1Count.gameObject.SetActive(true);
        m_screen.m_itemIcon2.SetActive(true);
        m_screen.m_itemIcon3.SetActive(true);
        m_screen.m_claimButton.gameObject.SetActive(true);
        m_screen.m_prevMessageButton.gameObject.SetActive(true);
        m_screen.m_nextMessageButton.gameObject.SetActive(true);
        m_screen.m_itemName.gameObject.SetActive(true);
        m_screen.m_itemThreat.gameObject.SetActive(true);

        // Recomputes the position counter and end-of-list buttons exactly as when the screen was
        // first filled.
        for (int i =0;i< m_inboxSystemMgr.m_rewardsContainerList.Count;i++){
            if (a_container == m_inboxSystemMgr.m_rewardsContainerList[i]){
                m_screen.m_messageCount.text = (i + 1) + "/";
                m_screen.m_totMessageCount.text = string.Empty + m_inboxSystemMgr.m_rewardsContainerList.Count;

                if(i==0){
                    m_screen.m_prevMessageButton.gameObject.SetActive(false);
                }
                if(i==m_inboxSystemMgr.m_rewardsContainerList.Count-1){
                    m_screen.m_nextMessageButton.gameObject.SetActive(false);
                }
            }
        }
        
       
        // Unlike the first fill, both states are set here, since the screen may have shown a
        // claimed message just before.
        if (a_container.m_isClaimed){
            m_screen.m_openCTA.DOPause();
                    m_screen.m_claimButton.GetComponentInChildren<Text>().color=Color.grey;
                    m_screen.m_claimButton.interactable=false;
        }
        else{
            // An unclaimed container restarts the tween and puts back the orange label and an
            // interactive button.
            m_screen.m_openCTA.DOPlay();
            m_screen.m_claimButton.GetComponentInChildren<Text>().color=SingletonManager<ColorManager>.Get.Orange_Color;
            m_screen.m_claimButton.interactable=true;
        }
        m_screen.m_sender.text = a_container.m_Sender;
        m_screen.m_sentTime.text = System.DateTime.Now.ToString("MMMM dd,yyyy");
        m_screen.m_itemDescription.text = a_container.m_rewardDescription;
        m_screen.m_rewardName.text = a_container.m_rewardMessage;
        if (a_container.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Message) {
            m_screen.m_claimButton.gameObject.SetActive(false);
        }
        else {
            // The label is the fixed English word here, while the first fill uses the localised
            // "key_claim" text.
            m_screen.m_claimButton.GetComponentInChildren<Text>().text = "Claim";
            // The layout branches match those in PopulateRewardOpenScreen: 3 items use icons 2, 1,
            // 3; 2 items use icons 2 and 3; otherwise a single slot.
            if (a_container.m_rewardItemList.Count == 3) {
                m_screen.m_itemName.gameObject.SetActive(false);
                m_screen.m_itemThreat.gameObject.SetActive(false);
                m_screen.m_itemIcon2.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemIcon2.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[0]);

                m_screen.m_itemIcon1.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[1]);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[1]);

                m_screen.m_itemIcon3.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[2]);
                m_screen.m_itemIcon3.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[2]);

            }
            else if(a_container.m_rewardItemList.Count == 2) {
                m_screen.m_itemIcon1.gameObject.SetActive(false);
                m_screen.m_itemName.gameObject.SetActive(false);
                m_screen.m_itemThreat.gameObject.SetActive(false);
                
                m_screen.m_itemIcon2.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemIcon2.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[0]);

                m_screen.m_itemIcon3.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[1]);
                m_screen.m_itemIcon3.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[1]);
                
            }
            else if ((a_container.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Weapon)||
             (a_container.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Vehicle)) {
                m_screen.m_itemIcon2.gameObject.SetActive(false);
                m_screen.m_itemIcon3.gameObject.SetActive(false);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().gameObject.SetActive(false);
                m_screen.m_itemIcon1.GetComponentInChildren<Image>().sprite = SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemName.text=SetThreatAndCount(a_container.m_rewardItemList[0]);
                m_screen.m_itemThreat.text=SetThreatOnly(a_container.m_rewardItemList[0]);
            }
            else {
                m_screen.m_itemIcon2.gameObject.SetActive(false);
                m_screen.m_itemIcon3.gameObject.SetActive(false);
                m_screen.m_itemName.gameObject.SetActive(false);
                m_screen.m_itemThreat.gameObject.SetActive(false);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().gameObject.SetActive(true);
                m_screen.m_itemIcon1.GetComponentInChildren<Image>().sprite =SetItemImages(a_container.m_rewardItemList[0]);
                m_screen.m_itemIcon1.GetComponentInChildren<Text>().text = SetThreatAndCount(a_container.m_rewardItemList[0]);
            }
        }
    }
    /// <summary>
    /// Gives the text under an item icon: the count for consumables and currency, or the localised
    /// name for vehicles and weapons; other types log an error and return the "No count found"
    /// text.
    /// </summary>
    public string SetThreatAndCount(RewardItem _item) {
        switch (_item.ItemType) {
            case TypeInfoScript.eItemType.Consumable:
                return string.Empty + _item.ItemCount;

            case TypeInfoScript.eItemType.Currency:
                return string.Empty +  _item.ItemCount;

            case TypeInfoScript.eItemType.Vehicle:
                return string.Empty + ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse
                    .VehicleDataManager.GetVehicleForKey(_item.ItemKey).Name);

            case TypeInfoScript.eItemType.Weapon:
                return string.Empty + ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse
                    .WeaponDataManager.GetWeaponForKey(_item.ItemKey).Name);


            default:
                Debug.LogError("Invalid Item Found : " + _item.ItemKey);
                return "No count found";
        }
    }
    /// <summary>
    /// Gives the power label for a weapon or vehicle; consumables and currency just return their
    /// count.
    /// </summary>
    public string SetThreatOnly(RewardItem _item) {
        switch (_item.ItemType) {
            
            case TypeInfoScript.eItemType.Consumable:
                return string.Empty + _item.ItemCount;

            case TypeInfoScript.eItemType.Currency:
                return string.Empty +  _item.ItemCount;

           


            case TypeInfoScript.eItemType.Vehicle:
                return  ScriptLocalization.Get("key_power") + ": " + SingletonManager<GlobalManager>.Get.m_dataWarehouse
                    .VehicleDataManager.GetVehicleForKey(_item.ItemKey).ThreatRating.ToString();

           

            // Weapons show their own threat rating, then a slash and the total rating from
            // GetTotalThreatRatingForWeapon inside a coloured rich-text tag.
            case TypeInfoScript.eItemType.Weapon:
                return  ScriptLocalization.Get("key_power") + ": " + SingletonManager<GlobalManager>.Get.m_dataWarehouse
                    .WeaponDataManager.GetWeaponForKey(_item.ItemKey).ThreatRating.ToString() + "/<color=#F36946FF>"+SingletonManager<GlobalManager>.Get.m_dataWarehouse
                    .WeaponDataManager.GetWeaponForKey(_item.ItemKey).GetTotalThreatRatingForWeapon().ToString()+"</color>";
               


            default:
                Debug.LogError("Invalid Item Found : " + _item.ItemKey);
                return "No count found";
        }
    }
    
    /// <summary>
    /// A container with a null item list is ignored; otherwise it claims just as the list button
    /// does.
    /// </summary>
    public void OnClickClaimButton(RewardsContainer a_container) {
        if (a_container.m_rewardItemList == null) {
        }
        else {
            ClaimReward(a_container);
        }
    }

    public void OnClickDoneButton() {
        PopupController.Instance.DeactivatePopup();
    }

    /// <summary>
    /// Picks the sprite loader by item type; unknown types log an error and fall back to the
    /// consumable lookup.
    /// </summary>
    private Sprite SetItemImages(RewardItem _item) {
        Debug.Log("setting an image as per type");
        switch (_item.ItemType) {
            case TypeInfoScript.eItemType.Consumable:
                return SetupConsumable(_item);

            case TypeInfoScript.eItemType.Currency:
                return SetupCurrency(_item);

            case TypeInfoScript.eItemType.Vehicle:
                return SetupVehicle(_item);

            case TypeInfoScript.eItemType.Weapon:
                return SetUpWeapon(_item);


            default:
                Debug.LogError("Invalid Item Found : " + _item.ItemKey);
                return SetupConsumable(_item);
        }
    }
    public Sprite SetupConsumable(PackItem _item) {
        // The consumable's IconName is lower-cased before being appended to the resource path.
        return Utils.UtilityClass.Load<Sprite>("UIIcons/ConsumableIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).IconName.ToString().ToLower());
    }
    public Sprite SetupCurrency(PackItem _item) {
        // Needs a scene object named "UIManager"; the item key is parsed into eCurrencyType
        // ignoring case, so a key that names no currency throws.
        UIManager m_uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        return m_uiManager.GetCurrencyIcon((eCurrencyType)Enum.Parse(typeof(eCurrencyType), _item.ItemKey, true));
    }
    public Sprite SetupVehicle(PackItem _item) {
        return Utils.UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).IconName);
    }
    public Sprite SetUpWeapon(PackItem _item) {
        // Weapon icons use the sideways folder and the "_Sideways" suffix on the icon name.
        return UtilityClass.Load<Sprite>("UIIcons/WeaponsIconSideways/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).IconName + "_Sideways");
    }
    public void CloseInboxClosedPopup() {
        // Sends the "Done" menu event (any index other than 0 or 1) and closes the current popup.
        SendRGAInboxMenuEvent(2);
        PopupController.Instance.DeactivatePopup();
    }
    /// <summary>
    /// Destroys every generated child of the content panel except the template, and except the
    /// no-messages prefab if it is itself a child, then asks for the inbox again.
    /// </summary>
    public void ResetRewardsUI() {
        foreach (Transform child in m_parentContentPanel.transform) {
            if (child != m_rewardPanel.transform && child.gameObject != m_noNewMessagesPanel) {
                Destroy(child.gameObject);
            }
        }
        // Removing before adding means the handler is subscribed only once, whether or not an
        // earlier call had already unsubscribed it.
        MessageManagerScript.InboxInitialisedEventList -= SetupInboxRewards;
        MessageManagerScript.InboxInitialisedEventList += SetupInboxRewards;
        GetInbox();
    }
    /// <summary>
    /// The loop leaves _assignedIndex at the container's position, or at Count if it is not in the
    /// list; the message before it is then shown. The previous button is hidden at index 0.
    /// </summary>
    public void OpenPrevMessage(RewardsContainer a_container){
        int _assignedIndex = 0;
        for (_assignedIndex = 0; _assignedIndex < m_inboxSystemMgr.m_rewardsContainerList.Count; _assignedIndex++){
            if (m_inboxSystemMgr.m_rewardsContainerList[_assignedIndex]==a_container)
            {
                break;
            }
        }
        RefreshRewardOpenScreen(m_inboxSystemMgr.m_rewardsContainerList[_assignedIndex - 1]);

    }
    /// <summary>
    /// Same search as OpenPrevMessage, then shows the following message; the next button is hidden
    /// on the last index.
    /// </summary>
    public void OpenNextMessage(RewardsContainer a_container){
        int _assignedIndex = 0;
        for (_assignedIndex = 0; _assignedIndex < m_inboxSystemMgr.m_rewardsContainerList.Count; _assignedIndex++) {
            if (m_inboxSystemMgr.m_rewardsContainerList[_assignedIndex] == a_container) {
                break;
            }

        }
        RefreshRewardOpenScreen(m_inboxSystemMgr.m_rewardsContainerList[_assignedIndex + 1]);
    }


    //===============================RGA Events===============================================

    private void SendRGAInboxMenuEvent(int a_index) {
        // Index 0 sends "Claim", 1 sends "Open", and any other value sends "Done".
        RGAEvent Ev = new RGAEvent();
        Ev.EventName = "Inbox_Menu";
        if (a_index == 0) {
            Ev.Param_0 = "Claim";
        } else if (a_index == 1) {
            Ev.Param_0 = "Open";
        } else {
            Ev.Param_0 = "Done";
        }

        Ev.SendEvent();
    }

    /// <summary>
    /// Each pass of the loop overwrites both parameters, so the last item's type decides "Message"
    /// or "Reward", and an empty list sends the event with neither set.
    /// </summary>
    public void SendRGAMessageMenuEvent(int a_index, RewardsContainer a_container) {
        RGAEvent Ev = new RGAEvent();
        Ev.EventName = "Message_Menu";

        foreach (RewardItem item in a_container.m_rewardItemList) {

            if (item.ItemType == TypeInfoScript.eItemType.Message) {
                Ev.Param_0 = "Message";
            }
            else {
                Ev.Param_0 = "Reward";
            }
            if (a_index == 0) {
                Ev.Param_1 = "Delete";
            }
            else if (a_index == 1) {
                Ev.Param_1 = "Claim";
            }
            else {
                Ev.Param_1 = "Done";
            }
        }
       
            Ev.SendEvent();
    }

    private void SendRGARewardClaimEvent(RewardItem _item) {
        // One event is sent per claimed item, with its type, key, count and the player's last
        // mission, result, boss and winning mission.
        RGAEvent Ev = new RGAEvent();
        Ev.EventName = "Inbox_Reward_Claim";
        Ev.Param_0 = _item.ItemType.ToString();
        Ev.Param_1 = _item.ItemKey.ToString();
        Ev.Param_2 = _item.ItemCount.ToString();
        Ev.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        Ev.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        Ev.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        Ev.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        // Currency items also carry an id, amount and wallet balance, but only the exact
        // upper-case keys GRIND, INTEL and PREMIUM fill them; any other spelling leaves those
        // fields unset.
        if (_item.ItemType == TypeInfoScript.eItemType.Currency) {
            Ev.Param_10 = "Source";
            switch (_item.ItemKey) {
                case "GRIND":
                    Ev.currencyID = "1";
                    Ev.currencyAmount = string.Empty + _item.ItemCount;
                    Ev.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
                    break;

                case "INTEL":
                    Ev.currencyID = "2";
                    Ev.currencyAmount = string.Empty + _item.ItemCount;
                    Ev.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                    break;

                case "PREMIUM":
                    Ev.currencyID = "3";
                    Ev.currencyAmount = string.Empty + _item.ItemCount;
                    Ev.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
                    break;
            }
        }

        Ev.SendEvent();
    }
}
