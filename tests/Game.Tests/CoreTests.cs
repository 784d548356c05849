using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The boot and the saved profile (A1), the catalogue (K1), and the rules under them.
	public class CoreTests
	{
		// A saved number of playerprefs.json, by its key.
		internal static string Pref(GameProcess game, string key)
		{
			Match m = Regex.Match(File.ReadAllText(Path.Combine(game.DataDir, "playerprefs.json")), "\"" + Regex.Escape(key) + "\": \"?([^\",\\n]*)");
			return m.Success ? m.Groups[1].Value : null;
		}

		[Fact]
		public void A1_first_start_saves_the_default_profile_and_the_second_loads_what_changed()
		{
			using (GameProcess game = new GameProcess())
			{
				string first = game.Run("wait 3\nshow\nclick Canvas/UGUIHomeScreenPanel/m_collectBtn\nwait 1\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_playerEquipedVehicleName \"High-altitude drone Mk I\"", first);
				Assert.Contains("m_playerIntel \"0\"", first);
				Assert.Equal("no", Pref(game, "IsFirstGame"));
				Assert.Equal("2", Pref(game, "Player1VehicleCount"));
				Assert.Equal("1000", Pref(game, "Player1GrindCurrency"));
				Assert.Equal("5", Pref(game, "Player1PremiumCurrency"));
				Assert.Equal("200", Pref(game, "Player1IntelCurrency"));

				string second = game.Run("wait 3\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_playerIntel \"200\"", second);
				Assert.Contains("m_playerIntelVal \"0\"", second);
				Assert.Contains("m_playerGrindCurrency \"1K\"", second);
			}
		}
	}

	[Collection("engine")]
	public class CoreRuleTests
	{
		[Fact]
		public void K1_catalogue_lookups_and_a_price_from_the_pricing_tool()
		{
			MenuRuleTests.Reset();
			WarehouseData data = (WarehouseData)Resources.Load("GameData/DataWarehouse_GM", typeof(WarehouseData));
			data.WeaponDataManager.RefreshWeaponData();
			Assert.Equal(TypeInfoScript.WeaponGroup.Machinegun, data.WeaponDataManager.GetWeaponForKey("mg_1_normal").MyType);
			Assert.Equal(20, data.VehicleDataManager.GetVehicleForKey("veh_high1").ThreatRating);
			Assert.True(data.MissionDataManager.GetMissionsForTier(1).Count >= 3);
			Assert.Equal(300, data.ConsumableDataManager.GetConsumableForKey("ha_airstrike_1").Cost.GrindCurrency);
			Assert.Equal(100, data.PlayerDataManager.GetXPForLevel(1));
			Assert.NotNull(data.GatchaDataManager.GetGatchaForKey("gatcha_1"));
			Assert.NotNull(data.PacksDataManager.GetPackForKey("com.rg.shadowstrike2.starter_pack"));
			Assert.All(data.WeaponDataManager.AllWeapons, w => Assert.NotEmpty(w.GetAllPropertyTypesForWeapon()));

			WeaponData mg2 = data.WeaponDataManager.GetWeaponForKey("mg_2_normal");
			GlobalManager.ItemCollection = null;
			Assert.Equal(1500, mg2.Cost.GrindCurrency);
			ZalreLia.PricingTool.PricingTool.Initialize(items => GlobalManager.ItemCollection = items);
			Assert.Equal(1200, mg2.Cost.GrindCurrency);
			Assert.Equal(10, mg2.Cost.PremiumCurrecny);
			Assert.Equal(20f, mg2.GetDiscountForItem());
			GlobalManager.ItemCollection = null;
		}

		[Fact]
		public void Spending_more_than_the_wallet_holds_is_refused()
		{
			MenuRuleTests.Reset();
			PlayerProfile profile = new PlayerProfile();
			profile.Wallet.GrindCurrency = 100;
			CurrencyItem price = new CurrencyItem(eCurrencyType.GRIND, 60);
			Assert.True(profile.CanBuy(price));
			profile.OnSuccessfulPurchase(price);
			Assert.Equal(40, profile.Wallet.GrindCurrency);
			Assert.False(profile.CanBuy(price));
			profile.OnSuccessfulPurchase(price);
			Assert.Equal(40, profile.Wallet.GrindCurrency);
			profile.Wallet.AddCurrency(new CurrencyHolder { GrindCurrency = 10, IntelCurrency = 5 });
			Assert.Equal(50, profile.Wallet.GrindCurrency);
			Assert.Equal(5, profile.Wallet.IntelCurrency);
		}

		[Fact]
		public void A_timer_saved_and_restored_runs_out_on_time_and_calls_its_new_owner()
		{
			MenuRuleTests.Reset();
			DateTime start = new DateTime(2026, 1, 1, 12, 0, 0);
			TimerManager timers = new TimerManager(start);
			timers.RegisterTimeEvent("upgrade", () => { }, TimerManager.eUnitType.MINUTES, 2f);
			EngineHost.RunFor(30f);
			timers.SaveData(timers);

			TimerManager restored = new TimerManager(start);
			restored.Init();
			int calls = 0;
			restored.RegisterTimeEvent("upgrade", () => calls++, TimerManager.eUnitType.MINUTES, 2f);
			Assert.InRange(restored.GetTimeRemainingInSeconds("upgrade"), 89f, 90.1f);
			EngineHost.RunFor(80f);
			restored.Update();
			Assert.Equal(0, calls);
			EngineHost.RunFor(11f);
			restored.Update();
			Assert.Equal(1, calls);
			string key = "upgrade";
			Assert.False(restored.IsKeyExist(ref key));
		}
	}
}
