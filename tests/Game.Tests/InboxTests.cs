using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// H1, H2: the inbox and redeem codes, driven as the program is.
	public class InboxTests
	{
		const string List = "Canvas/Viewport/InboxClosedPopup(Clone)/Content/";
		const string Open = "Canvas/Viewport/InboxOpenPopup(Clone)/";
		const string Redeem = "Canvas/Viewport/RedeemPopup(Clone)/";
		static readonly (string, string) Skip = ("GAME_SKIP_FTUE", "1");

		[Fact]
		public void H1_Inbox_lists_the_server_messages_claims_one_and_moves_between_them()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("click Canvas/m_InboxBtn\nwait 1\nclick " + List + "Supply drop/m_claimButton\nwait 1\nclick " + List
					+ "New league season/m_claimButton\nwait 1\nshow\nclick " + Open + "m_prevMessageButton\nwait 1\nshow\nquit\n", Skip);
				Assert.Contains("m_rewardNameText \"Welcome aboard, Commander\"", output);
				Assert.Contains("m_titleForPopup \"Reward claimed\"", output);
				Assert.Contains("m_rewardName \"New league season\"", output);
				Assert.Contains("m_messageCount \"3/\"", output);
				Assert.Contains("m_rewardName \"Supply drop\"", output);
				Assert.Contains("m_messageCount \"2/\"", output);
				Assert.Equal(1500, game.Int("Player1GrindCurrency"));
			}
		}

		[Fact]
		public void H1_A_reward_is_claimed_once_and_leaves_the_inbox()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("click Canvas/m_InboxBtn\nwait 1\nclick " + List + "Welcome aboard, Commander/m_claimButton\nwait 1\nclick "
					+ List + "Welcome aboard, Commander/m_claimButton\nquit\n", Skip);
				Assert.Contains("not interactable: " + List + "Welcome aboard, Commander/m_claimButton", output);
				Assert.Equal(55, game.Int("Player1PremiumCurrency"));
				output = game.Run("click Canvas/m_InboxBtn\nwait 1\nshow\nquit\n", Skip);
				Assert.DoesNotContain("Welcome aboard, Commander", output);
				Assert.Contains("m_rewardNameText \"Supply drop\"", output);
			}
		}

		[Fact]
		public void H2_Redeem_a_code_adds_its_reward_and_refuses_empty_and_unknown_codes()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("click Canvas/m_RedeemBtn\nwait 1\nclick " + Redeem + "m_redeemButton\ntype " + Redeem + "m_textInput nope\nclick "
					+ Redeem + "m_redeemButton\nwait 1\nshow\ntype " + Redeem + "m_textInput welcome100\nclick " + Redeem + "m_redeemButton\nwait 1\nshow\nquit\n", Skip);
				Assert.Contains("not interactable: " + Redeem + "m_redeemButton", output);
				Assert.Contains("m_contentForPopup \"Incorrect Redeem code / Invalid Key.\"", output);
				Assert.Contains("RedeemedPopUp(Clone)\n      m_reward\n        Text \"\"\n      m_centreText \"Code redeemed\"\n      m_count \"100\"", output);
				Assert.Equal(105, game.Int("Player1PremiumCurrency"));
			}
		}

		[Fact]
		public void H2_A_used_code_is_refused_after_a_restart()
		{
			using (GameProcess game = new GameProcess())
			{
				string redeem = "click Canvas/m_RedeemBtn\nwait 1\ntype " + Redeem + "m_textInput GRIND500\nclick " + Redeem + "m_redeemButton\nwait 1\nshow\nquit\n";
				Assert.Contains("m_count \"500\"", game.Run(redeem, Skip));
				string output = game.Run(redeem, Skip);
				Assert.Contains("m_titleForPopup \"Invalid Key\"", output);
				Assert.DoesNotContain("RedeemedPopUp", output);
			}
		}
	}
}
