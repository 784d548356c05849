using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The rules under the store's jobs, on the game booted in this process (one boot: the start's templates are made once).
	[Collection("engine")]
	public class StoreRuleTests
	{
		static void Boot()
		{
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
			PlayerPrefs.SetInt("LegalInfoPopUpAccepted", 1);
			// Past the tutorial, which a new player's first start begins with its battle: the store's rules are the menu's.
			Environment.SetEnvironmentVariable("GAME_SKIP_FTUE", "1");
			typeof(Program).GetMethod("RegisterScenes", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			EngineHost.LoadScene("bootstrap");
			EngineHost.RunFor(5f);
			Environment.SetEnvironmentVariable("GAME_SKIP_FTUE", null);
		}

		[Fact]
		public void G6_Pack_and_gold_granted_only_when_billing_answers_paid_and_gacha_draws_only_pack_items()
		{
			Boot();
			PlayerProfile profile = GlobalManager.Get.m_playerProfile;
			int grind = profile.Wallet.GrindCurrency;
			PackPopUp pack = (PackPopUp)PopupController.Instance.ActivatePopup("PackPopup");
			pack.BuyButton();
			EngineHost.Step();
			Assert.False(profile.IsWeaponBought("mg_2_normal"));
			Assert.Equal(grind, profile.Wallet.GrindCurrency);
			Unibiller.SucceedNextPurchaseForTest();
			pack.BuyButton();
			EngineHost.Step();
			Assert.True(profile.IsWeaponBought("mg_2_normal"));
			Assert.True(profile.GetConsumableCount(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE) > 0);
			EngineHost.RunFor(1f);

			// Gold: unpaid, nothing; paid (the test's own call to billing), the slot's premium currency.
			int premium = profile.Wallet.PremiumCurrecny;
			SmartIAPPopup iap = (SmartIAPPopup)PopupController.Instance.ActivatePopup("SmartIAPPopup");
			iap.SetPopupInfo();
			SmartIAPSlot gold = iap.scrollcontainer.Find("com.rg.shadowstrike2.gold_1").GetComponent<SmartIAPSlot>();
			gold.BuyButton();
			EngineHost.Step();
			Assert.Equal(premium, profile.Wallet.PremiumCurrecny);
			Unibiller.SucceedNextPurchaseForTest();
			gold.BuyButton();
			EngineHost.Step();
			Assert.Equal(premium + 50, profile.Wallet.PremiumCurrecny);

			// A draw of the gacha wheel is always one of the pack's items.
			GatchaDataPack crate = GlobalManager.Get.m_dataWarehouse.GatchaDataManager.GetGatchaForKey("gatcha_1");
			GatchaScreenController screen = new GameObject("gacha").AddComponent<GatchaScreenController>();
			foreach (GatchaItem item in screen.CreateFullGatcha(screen.RemoveOwenedItems(crate.GatchaItemList)))
			{
				Assert.Contains(crate.GatchaItemList, i => i.ItemKey == item.ItemKey);
			}
		}
	}
}
