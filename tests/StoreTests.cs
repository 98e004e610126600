/*
 * Menus holds the steps the menu and store tests share, and StoreTests drives the store opened
 * from the main menu. Start turns "Key=Value" strings into a prefs file and takes a Play on it to
 * the main menu. Tap clicks a button found by texture among what the last frame drew, so each Tap
 * needs the frame before it to have drawn that button. Pref reads a saved value back as text for
 * the asserts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

/// <summary>Steps the menu tests share: a start with saved prefs, a tap on a drawn button, a saved value.</summary>
static class Menus
{
	/// <summary>A start whose earlier run saved these ints or strings ("Key=Value"), taken to the main menu.</summary>
	public static Play Start(params string[] ints)
	{
		string file = Path.GetTempFileName();
		// An int-parsing value is saved as int and any other as string: "SoulsCollected=400" gives
		// SoulsCollected, int, 400, while "Mission1=true" gives Mission1, string, true. Each entry
		// needs an "=".
		File.WriteAllLines(file, ints.Select(s => s.Split('=')).Select(p => p[0] + (int.TryParse(p[1], out _) ? "\tint\t" : "\tstring\t") + p[1]));
		Play play = new Play(file);
		play.ToMainMenu();
		return play;
	}

	/// <summary>Taps the n-th button of the last frame drawn with this texture.</summary>
	public static void Tap(this Play play, string texture, int n = 0)
	{
		// Buttons are counted in draw order, and ElementAt throws when the last frame drew fewer
		// than n + 1 of them.
		Rect r = Drawn.LastFrame.Where(d => d.Kind == "Button" && d.Texture == texture).ElementAt(n).Rect;
		// Clicks the button's centre and runs a frame so the click is handled before the next Tap
		// or Screen.
		play.Do("click " + r.center.x + " " + r.center.y, "frames 1");
	}

	public static string Pref(string key) { return PlayerPrefs.All[key].ToString(); }

	/// <summary>The store from the main menu's 3D button, past its sign-in prompt.</summary>
	public static void OpenStore(this Play play)
	{
		// Forty frames let the store open, and No_off declines the sign-in prompt it shows while
		// not signed in.
		play.Do("tapobject store", "frames 40", "tapbutton No_off", "frames 1");
	}
}

public class StoreTests
{
	[Fact]
	public void Pages_turn_with_the_arrows_and_the_soul_counter_jumps_to_the_soul_packs()
	{
		Play play = Menus.Start();
		play.OpenStore();
		Assert.Contains("[Title_Skills]", play.Screen());
		play.Tap("ArrowR_off");
		Assert.Contains("[Title_Items]", play.Screen());
		play.Tap("ArrowR_off");
		// The pages run Skills, Items, weapons, Souls. Two more right arrows reach Souls, and two
		// left arrows from there go back to Items.
		play.Tap("ArrowR_off");
		Assert.Contains("[Title_Souls]", play.Screen());
		play.Tap("Arrow_off");
		play.Tap("Arrow_off");
		Assert.Contains("[Title_Items]", play.Screen());
		play.Tap("Soul_bg_btn_off");
		Assert.Contains("[Title_Souls]", play.Screen());
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Dragging_the_weapons_page_scrolls_it_and_it_slides_on_after_the_finger_lifts()
	{
		Play play = Menus.Start();
		play.OpenStore();
		play.Tap("ArrowR_off");
		play.Tap("ArrowR_off");
		float top = Drawn.LastFrame.First(d => d.Texture == "Description").Rect.y;
		// Drags 40 pixels up over 2 frames and lifts, and the description row has moved up with
		// the finger.
		play.Do("drag 600 650 600 610 2");
		float lifted = Drawn.LastFrame.First(d => d.Texture == "Description").Rect.y;
		Assert.True(lifted < top);
		play.Frames(3);
		// Three frames with no touch move it further, so the scroll keeps going after the release.
		Assert.True(Drawn.LastFrame.First(d => d.Texture == "Description").Rect.y < lifted);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Skill_cooldown_and_power_are_upgraded_with_souls_at_their_own_prices()
	{
		Play play = Menus.Start("SoulsCollected=1000");
		play.OpenStore();
		// Index 0 is the cooldown row's upgrade and index 1 the power row's, as the two prefs
		// show.
		play.Tap("Upgrade_btn_off", 0);
		play.Tap("Upgrade_btn_off", 1);
		Assert.Equal("1", Menus.Pref("SplCoolDown"));
		Assert.Equal("1", Menus.Pref("SplGeneric"));
		Assert.Equal(new[] { "PowerUpUpgraded {SkillNo0=1}", "PowerUpUpgraded {SkillNo1=1}" }, com.FlurryAgent.Instance.Events.Where(e => e.StartsWith("PowerUp")));
		// 100 for the first cooldown level, 200 for the first power level (the power table, not the health one).
		Assert.Equal("700", Menus.Pref("SoulsCollected"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Too_few_souls_for_an_upgrade_shows_the_pop_up_spends_nothing_and_its_yes_goes_to_the_soul_packs()
	{
		Play play = Menus.Start("SoulsCollected=50");
		play.OpenStore();
		// 50 souls are below the 100 that the first cooldown level costs.
		play.Tap("Upgrade_btn_off", 0);
		Assert.Contains("Not enough souls", play.Screen());
		Assert.Equal("50", Menus.Pref("SoulsCollected"));
		Assert.False(PlayerPrefs.HasKey("SplCoolDown"));
		play.Tap("Yes_off");
		Assert.DoesNotContain("Not enough souls", play.Screen());
		Assert.Contains("[Title_Souls]", play.Screen());
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_skill_at_its_last_level_shows_max_and_takes_no_more_souls()
	{
		// Cooldown level 5 is the last, so its button shows Max and a tap changes neither pref.
		Play play = Menus.Start("SoulsCollected=5000", "SplCoolDown=5");
		play.OpenStore();
		Assert.Contains("Label \"Max\"", play.Screen());
		play.Tap("Upgrade_btn_off", 0);
		Assert.Equal("5", Menus.Pref("SplCoolDown"));
		Assert.Equal("5000", Menus.Pref("SoulsCollected"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Max_health_is_upgraded_and_a_health_potion_bought()
	{
		Play play = Menus.Start("SoulsCollected=1000");
		play.OpenStore();
		play.Tap("ArrowR_off");
		// On the Items page the health upgrade and one potion together cost 400 of the 1000 souls.
		play.Tap("Upgrade_btn_off");
		play.Tap("Buy_off");
		Assert.Equal("1", Menus.Pref("PlayerHealth"));
		Assert.Equal("1", Menus.Pref("HealthPotion"));
		Assert.Equal("600", Menus.Pref("SoulsCollected"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_weapon_is_bought_upgraded_and_selected_and_closing_equips_it()
	{
		Play play = Menus.Start("SoulsCollected=1500");
		play.OpenStore();
		play.Tap("ArrowR_off");
		play.Tap("ArrowR_off");
		play.Tap("WeaponItem2");
		// The sword and its first upgrade together cost 1200 of the 1500 souls, which leaves 300.
		play.Tap("Purchase_off", 0);
		Assert.Equal("true", Menus.Pref("IsSwordAcquired"));
		Assert.Contains("Label \"More sword damage\"", play.Screen());
		play.Tap("Select_off");
		// The bat's Select lies over its closed row's hidden Upgrade: only the Select answers.
		play.Tap("Select_off");
		Assert.Equal(StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT, StatsManager._instance._playerMeleeWeapon);
		Assert.False(PlayerPrefs.HasKey("BatUpgrade"));
		play.Tap("Select_off");
		play.Tap("Upgrade_btn_off", 1);
		Assert.Equal("1", Menus.Pref("SwordUpgrade"));
		Assert.Equal("300", Menus.Pref("SoulsCollected"));
		play.Tap("Close_off");
		// Closing clears the menu screen and equips the selected sword, whose first upgrade level
		// gives a damage of 185.
		Assert.Null(GlobalVariables._instance._menuScreen);
		Assert.Equal(StatsManager.E_MELEEWEAPONSTATE.e_SWORD, StatsManager._instance._playerMeleeWeapon);
		Assert.Equal(185, StatsManager._instance._meleeWeaponDamage_D[0]);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_soul_pack_offline_asks_to_check_the_internet_and_adds_no_souls()
	{
		Play play = Menus.Start("SoulsCollected=10");
		play.OpenStore();
		play.Tap("Soul_bg_btn_off");
		play.Tap("Buy_off");
		Assert.Contains("Check your internet connection", play.Screen());
		// Offline, no purchase request reaches the billing plug-in, and Yes only closes the
		// message.
		Assert.Empty(GoogleIAB.PurchaseRequests);
		play.Tap("Yes_off");
		Assert.DoesNotContain("Check your internet connection", play.Screen());
		Assert.Equal("10", Menus.Pref("SoulsCollected"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_soul_pack_online_is_asked_of_the_billing_plug_in_which_answers_unpaid()
	{
		Play play = new Play();
		// Online, with all five products listed, the store asks the plug-in instead of showing the
		// internet message.
		GCManager.Online = true;
		foreach (string sku in new[] { "soulspack_70000", "soulspack_35000", "soulspack_15000", "soulspack_100000", "adspack" })
			GoogleIAB.Products.Add(new GoogleSkuInfo { productId = sku, price = "1$" });
		play.ToMainMenu();
		play.OpenStore();
		play.Tap("Soul_bg_btn_off");
		// The second Buy button asks for soulspack_35000. The plug-in answers unpaid, so the soul
		// total stays 0.
		play.Tap("Buy_off", 1);
		play.Frames(5);
		Assert.Equal(new[] { "soulspack_35000" }, GoogleIAB.PurchaseRequests);
		Assert.DoesNotContain("internet", play.Screen());
		Assert.Equal(0, StatsManager._instance.GetTotalSoulsCollected());
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Escape_closes_the_store_applying_upgrades_checking_missions_and_submitting_the_profile()
	{
		Play play = Menus.Start("SoulsCollected=1000", "StartingMission=19", "SplCoolDown=4");
		play.OpenStore();
		play.Tap("Upgrade_btn_off", 0);
		play.Do("press Escape");
		Assert.Null(GlobalVariables._instance._menuScreen);
		Assert.False(GlobalVariables._instance.IsStoreActive);
		// Escape applies cooldown level 5, bought for 500 souls, to the spike skill's values, and
		// mission 19 is then found complete.
		Assert.Equal(50, StatsManager._instance._splSkillSpikeProperties_D[1]);
		Assert.True(MissionManager._instance.IsMissionCompleted_D[19]);
		Assert.Equal("5", GCManager.Profiles[""]["SplCoolDown"]);
		Assert.Equal("500", GCManager.Profiles[""]["SoulsCollected"]);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Not_signed_in_the_store_asks_to_sign_in_and_yes_loads_the_game_changer_scene()
	{
		Play play = Menus.Start();
		// Without No_off the sign-in prompt stays, and Yes leaves for the GameChanger scene with
		// the store never opened.
		play.Do("tapobject store", "frames 40");
		Assert.Contains("Login now?", play.Screen());
		play.Do("tapbutton Yes_off", "frames 1");
		Assert.Equal("GCManager", play.Scene);
		Assert.False(GlobalVariables._instance.IsStoreActive);
		Assert.Empty(play.Errors);
	}
}
