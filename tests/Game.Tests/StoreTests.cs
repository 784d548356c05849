using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
	// The store (jobs G1-G7), driven as the program is: from the home screen's store button.
	public class StoreTests
	{
		const string Store = "Canvas/UIGUIStoreScreen/";
		const string Open = "wait 2\nclick Canvas/UGUIHomeScreenPanel/m_StoreBtn\n";

		// A first start saves the new profile; the wallet is then set as a richer save would hold it.
		static void Seed(GameProcess game, int grind, int premium)
		{
			game.Seed(("Player1GrindCurrency", grind), ("Player1PremiumCurrency", premium));
		}

		static string Run(GameProcess game, string commands)
		{
			return game.Run(Open + commands + "quit\n", ("GAME_SKIP_FTUE", "1"));
		}

		[Fact]
		public void G1_Browse_tiles_open_their_state_and_back_returns_home()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, "show\nclick " + Store + "StoreDefaultScreen/BottomBar/Content/key_store_vehicles\nshow\n"
					+ "click " + Store + "StoreNavigationScreen/Done\nclick " + Store + "StoreDefaultScreen/Done\nshow\n");
				string[] shows = output.Split("AudioController\n");
				Assert.Contains("key_store_weapons [button]", shows[1]);
				Assert.Contains("m_offerText \"20% OFF\"", shows[1]);
				Assert.Contains("StoreNavigationScreen", shows[2]);
				Assert.Contains("veh_high2 [button]", shows[2]);
				Assert.DoesNotContain("UIGUIStoreScreen", shows[3]);
				Assert.Contains("UGUIHomeScreenPanel", shows[3]);
			}
		}

		[Fact]
		public void G2_Buy_a_vehicle_then_it_is_equipped_and_not_sold_again()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, 1000, 200);
				string vehicles = "click " + Store + "StoreDefaultScreen/BottomBar/Content/key_store_vehicles\nclick " + Store + "StoreNavigationScreen/BottomBar/Content/veh_high2\n";
				// A minute of play (the intel generator) marks the bought vehicle as a change the server has not had yet.
				string output = Run(game, vehicles + "show\nclick " + Store + "VehicleScreen/BuyButton/Buybtn\nshow\nwait 61\n");
				Assert.Contains("m_newPrice \"60\"", output);
				Assert.Equal(140, game.Int("Player1PremiumCurrency"));
				Assert.Equal(3, game.Int("Player1VehicleCount"));
				output = Run(game, vehicles + "show\n");
				Assert.DoesNotContain("Buybtn", output);
				Assert.Contains("m_originalPrice \"Equipped\"", output);
				Assert.Equal(140, game.Int("Player1PremiumCurrency"));
				Assert.Contains("m_playerEquipedVehicleName \"High-altitude drone Mk II\"", game.Run("wait 2\nshow\nquit\n", ("GAME_SKIP_FTUE", "1")));
			}
		}

		[Fact]
		public void G3_Buy_a_weapon_and_open_its_upgrades()
		{
			using (GameProcess game = new GameProcess())
			{
				// A weapon with an upgrade (its row shows a star for it) at the level that it needs; one on sale costs the sale price.
				game.Seed(("Player1GrindCurrency", 5000), ("Player1PremiumCurrency", 5), ("Player1Level", 2), ("Player1XP", 100));
				string output = Run(game, "click " + Store + "StoreDefaultScreen/BottomBar/Content/key_store_weapons\nclick " + Store + "StoreNavigationScreen/BottomBar/Content/AMR\nwait 1\n"
					+ "click " + Store + "WeaponScreen/BuyButton/Buybtn\nshow\nclick " + Store + "WeaponScreen/m_doneButton\nclick " + Store + "StoreNavigationScreen/BottomBar/Content/Machinegun\n"
					+ "click " + Store + "WeaponScreen/BottomBar/Content/mg_2_normal\nclick " + Store + "WeaponScreen/BuyButton/Discntbtn\nclick " + Store + "WeaponScreen/BuyButton/TextBtn\nshow\n");
				Assert.Equal(5000 - 800 - 960, game.Int("Player1GrindCurrency"));
				Assert.Equal(6, game.Int("Player1WeaponCount"));
				Assert.Contains("amr_1_normal [button]\n            m_stars0\n", output);
				Assert.Contains("[audio \"levelup\" playing 1]", output);
				Assert.Contains("m_upgradeName \"Damage\"", output);
				Assert.Contains("m_nextUValue \" 18\"", output);
			}
		}

		[Fact]
		public void G6_Starter_pack_from_the_map_opens_in_the_store_and_unpaid_grants_nothing()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 3\nclick Canvas/UGUIHomeScreenPanel/m_GlobeBtn\nwait 3\nclick Canvas/Viewport/TierUnlockedPopUp_2(Clone)/m_tapToClose\nwait 1\n"
					+ "click Canvas/UGUIMapScreen/TierPanel/m_pvpStartedPack\nwait 1\nshow\nclick Canvas/Viewport/PackPopup(Clone)/BuyBtn\nwait 2\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("PackPopup(Clone)\n      m_currency \"Get\"\n      m_discount \"20%\"", output);
				Assert.Contains("\n  UIGUIStoreScreen\n", output);
				Assert.Equal(4, game.Int("Player1WeaponCount"));
				Assert.Equal(1000, game.Int("Player1GrindCurrency"));
			}
		}

		[Fact]
		public void G4_Gacha_pays_spins_stops_and_claims_an_item_of_the_pack()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, 1000, 200);
				string gacha = Store + "GatchaScreen/";
				string output = Run(game, "click " + Store + "StoreDefaultScreen/BottomBar/Content/key_store_gacha\nclick " + Store + "StoreNavigationScreen/BottomBar/Content/gatcha_1\n"
					+ "click " + gacha + "BuyButton/Buybtn\nwait 3\nclick " + gacha + "m_stopButton\nwait 3\nshow\nclick " + gacha + "m_claimButton\nwait 2\n");
				Assert.Equal(180, game.Int("Player1PremiumCurrency"));
				Assert.Contains("m_claimButton [button]", output);
				JObject ints = (JObject)game.Prefs()["ints"];
				bool grind = (int)ints["Player1GrindCurrency"] == 2000, weapon = (int)ints["Player1WeaponCount"] == 5;
				Assert.True(grind || weapon || (int)ints["Player1TotalConsumables"] > 0, ints.ToString());
			}
		}

		[Fact]
		public void G5_Premium_slots_listed_an_unpaid_purchase_grants_nothing_and_a_free_slot_pays()
		{
			using (GameProcess game = new GameProcess())
			{
				string iap = "Canvas/Viewport/SmartIAPPopup(Clone)/scrollcontainer/";
				string output = Run(game, "click " + Store + "StoreDefaultScreen/BottomBar/Content/key_premium\nshow\n"
					+ "click " + iap + "com.rg.shadowstrike2.gold_1/btnBuy\nwait 1\n");
				Assert.Contains("txtValue \"120\"", output);
				Assert.Equal(5, game.Int("Player1PremiumCurrency"));
				Run(game, "click " + Store + "StoreDefaultScreen/BottomBar/Content/key_premium\nclick " + iap + "TWITTER/btnBuy\nwait 1\n");
				Assert.Equal(8, game.Int("Player1PremiumCurrency"));
			}
		}

		[Fact]
		public void G7_Short_of_grind_the_conversion_popup_converts_then_buys()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, 1000, 200);
				string output = Run(game, "click " + Store + "StoreDefaultScreen/BottomBar/Content/key_store_weapons\nclick " + Store + "StoreNavigationScreen/BottomBar/Content/Bomb\n"
					+ "click " + Store + "WeaponScreen/BuyButton/Buybtn\nshow\nclick Canvas/Viewport/ConvertGrindCurrencyPopup(Clone)/ConvertBtn\n");
				Assert.Contains("m_txtMissingAmount \"1000\"", output);
				Assert.Contains("m_txtPremiumCost \"7\"", output);
				Assert.Equal(0, game.Int("Player1GrindCurrency"));
				Assert.Equal(193, game.Int("Player1PremiumCurrency"));
				Assert.Equal(5, game.Int("Player1WeaponCount"));
			}
		}

		[Fact]
		public void G7_Short_of_premium_for_the_conversion_the_premium_popup_opens()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, "click " + Store + "StoreDefaultScreen/BottomBar/Content/key_store_weapons\nclick " + Store + "StoreNavigationScreen/BottomBar/Content/Bomb\n"
					+ "click " + Store + "WeaponScreen/BuyButton/Buybtn\nclick Canvas/Viewport/ConvertGrindCurrencyPopup(Clone)/ConvertBtn\nshow\n");
				Assert.Contains("SmartIAPPopup(Clone)", output);
				Assert.Equal(1000, game.Int("Player1GrindCurrency"));
				Assert.Equal(4, game.Int("Player1WeaponCount"));
			}
		}
	}
}
