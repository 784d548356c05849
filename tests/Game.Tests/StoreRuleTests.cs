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

		// Paid purchases (the test's own call to billing; the unpaid ones are G5 and G6 in StoreTests). The purchase event is
		// shared by every product: the pack is given only for a receipt that names it (one naming another product gives
		// nothing); the gold slot gives its premium currency.
		[Fact]
		public void G6_Pack_granted_only_for_a_paid_receipt_naming_it_and_gacha_draws_only_pack_items()
		{
			Boot();
			PlayerProfile profile = GlobalManager.Get.m_playerProfile;
			PackPopUp pack = (PackPopUp)PopupController.Instance.ActivatePopup("PackPopup");
			PurchasableItem starter = UnibillIAPManager.Instance.GetItemForKey("com.rg.shadowstrike2.starter_pack");
			typeof(PackPopUp).GetMethod("OnPurchaseSuccessful", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pack,
				new object[] { new Unibill.PurchaseEvent(starter, "{\"productId\":\"com.rg.shadowstrike2.gold_1\",\"orderId\":\"order.9\"}") });
			Assert.False(profile.IsWeaponBought("mg_2_normal"));
			Unibiller.SucceedNextPurchaseForTest();
			pack.BuyButton();
			EngineHost.Step();
			Assert.True(profile.IsWeaponBought("mg_2_normal"));
			Assert.True(profile.GetConsumableCount(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE) > 0);
			EngineHost.RunFor(1f);

			int premium = profile.Wallet.PremiumCurrecny;
			SmartIAPPopup iap = (SmartIAPPopup)PopupController.Instance.ActivatePopup("SmartIAPPopup");
			iap.SetPopupInfo();
			Unibiller.SucceedNextPurchaseForTest();
			iap.scrollcontainer.Find("com.rg.shadowstrike2.gold_1").GetComponent<SmartIAPSlot>().BuyButton();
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
