using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The start, MainUI scene: the inbox and redeem screens.
public static partial class Program
{
	static void BuildInboxScreens(GameObject canvas, UIManager ui)
	{
		// The menu's inbox button (with its badge) and redeem button open their popups.
		GameObject inbox = Btn(Child(canvas, "m_InboxBtn"), null, null, "InboxClosedPopup");
		Add<NotificationBadgeHandler>(inbox, b => { b.m_badgeImage = Add<Image>(Child(inbox, "Badge")); b.m_itemTypeMask = NotificationManager.eNotItems.Inbox; });
		Btn(Child(canvas, "m_RedeemBtn"), null, null, "RedeemPopup");
	}

	// The inbox and redeem popups, with the controls that their classes fill and the buttons' calls.
	static void BuildInboxPopups(List<GameObject> popups)
	{
		GameObject closed = PrefabObject("InboxClosedPopup");
		EngineHost.Place<InboxScreenController>(closed, c =>
		{
			c.m_parentContentPanel = Child(closed, "Content");
			GameObject panel = Child(closed, "RewardPanel", false);
			c.m_rewardPanel = Add<RewardPanelData>(panel, p =>
			{
				p.m_leftText = Label(panel, "m_leftText");
				p.m_time = Label(panel, "m_time");
				p.m_rewardNameText = Label(panel, "m_rewardNameText");
				p.m_centreText = Label(panel, "m_centreText");
				p.m_claimButton = LabelButton(panel, "m_claimButton", p, "OnClaimButtonClicked");
			});
			c.m_noNewMessagesPanel = Child(closed, "NoNewMessages", false);
			Label(c.m_noNewMessagesPanel, "Text", "No new messages");
			LabelButton(closed, "m_doneButton", c, "CloseInboxClosedPopup", "Done");
			c.m_parentOpenRewardScreen = Child(closed, "OpenRewardScreen", false);
			c.m_openRewardScreen = Add<RewardOpenScreenState>(c.m_parentOpenRewardScreen);
		});
		popups.Add(closed);

		GameObject open = PrefabObject("InboxOpenPopup");
		EngineHost.Place<PopUp>(open);
		EngineHost.Place<RewardOpenScreenState>(open, s =>
		{
			foreach (string name in new[] { "m_sender", "m_sentTime", "m_rewardName", "m_itemDescription", "m_itemName", "m_itemThreat", "m_messageCount", "m_totMessageCount" })
			{
				typeof(RewardOpenScreenState).GetField(name).SetValue(s, Label(open, name));
			}
			s.m_itemIcon1 = Icon(open, "m_itemIcon1");
			s.m_icon1Count = s.m_itemIcon1.GetComponentInChildren<Text>(true);
			s.m_itemIcon2 = Icon(open, "m_itemIcon2");
			s.m_itemIcon3 = Icon(open, "m_itemIcon3");
			s.m_claimButton = LabelButton(open, "m_claimButton", s, "OnClaimButtonClicked");
			s.m_prevMessageButton = Btn(Child(open, "m_prevMessageButton"), s, "OnPrevMessageClicked").GetComponent<Button>();
			s.m_nextMessageButton = Btn(Child(open, "m_nextMessageButton"), s, "OnNextMessageClicked").GetComponent<Button>();
			LabelButton(open, "m_doneButton", s, "OnDoneClicked", "Done");
		});
		popups.Add(open);

		GameObject redeem = PrefabObject("RedeemPopup");
		EngineHost.Place<RedeemController>(redeem, r =>
		{
			r.m_gameURL = Label(redeem, "m_gameURL");
			r.m_textInput = Add<InputField>(Child(redeem, "m_textInput"));
			r.m_redeemButton = LabelButton(redeem, "m_redeemButton", r, "RedeemButtonClick", "Redeem");
			LabelButton(redeem, "m_closeButton", r, "CloseRedeemPopUp", "Close");
		});
		popups.Add(redeem);

		GameObject redeemed = PrefabObject("RedeemedPopUp");
		EngineHost.Place<RedeemedPopupController>(redeemed, r =>
		{
			r.m_reward = Icon(redeemed, "m_reward");
			r.m_centreText = Label(redeemed, "m_centreText", "Code redeemed");
			r.m_count = Label(redeemed, "m_count");
			r.m_name = Label(redeemed, "m_name");
			r.m_threat = Label(redeemed, "m_threat");
			r.m_doneButton = LabelButton(redeemed, "m_doneButton", r, "OnDoneButtonClicked", "Done");
		});
		popups.Add(redeemed);
		BuildTutorialPopups(popups);
	}

	static Text Label(GameObject parent, string name, string text = "")
	{
		return Add<Text>(Child(parent, name), t => t.text = text);
	}

	// A button with its label, calling target's method.
	static Button LabelButton(GameObject parent, string name, Component target, string method, string text = "")
	{
		GameObject button = Child(parent, name);
		Label(button, "Text", text);
		return Btn(button, target, method).GetComponent<Button>();
	}

	// An item icon: an image with its count or name under it.
	static GameObject Icon(GameObject parent, string name)
	{
		GameObject icon = Child(parent, name);
		Add<Image>(icon);
		Label(icon, "Text");
		return icon;
	}
}

