/*
 * Tests the GameChanger screens reached from the main menu: the leaderboard button and the
 * GCEngage promo page leading to its login page. Each test drives a Play session and reads its
 * results from the drawn screen, the scene, GCManager.Calls, the analytics events and play.Errors.
 * Fill finds a text field by the hint label it draws, taps the field's centre and types the value.
 */
using System;
using System.Linq;
using com;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class GameChangerTests
{
	/// <summary>Taps the test page's field that shows this hint and types the text into it.</summary>
	internal static void Fill(Play play, string hint, string text)
	{
		// Only the most recent frame is searched, and its last matching label is taken. Last
		// throws when no label with that hint was drawn, which fails the test.
		Rect r = Drawn.LastFrame.Last(d => d.Kind == "Label" && d.Text == hint).Rect;
		play.Do("tap " + r.center.x + " " + r.center.y, "type " + text);
	}

	/// <summary>From the main menu through GsEngage and the promo page to the Login page.</summary>
	static Play ToLoginPage()
	{
		Play play = new Play();
		play.ToMainMenu();
		play.Do("tapobject GCEngage", "frames 2");
		Assert.Equal("GCManager", play.Scene);
		play.Do("tapbutton Engage_off", "frames 1");
		return play;
	}

	[Fact]
	public void GameChanger_button_opens_the_leaderboard_at_once_and_online_the_menu_answers_after_the_back_key()
	{
		Play play = new Play();
		// Online is set before the session reaches the menu, and the store purchase below runs the
		// connection check with it.
		GCManager.Online = true;
		play.ToMainMenu();
		// A soul pack's Buy in the store runs the connection check.
		play.OpenStore();
		play.Tap("Soul_bg_btn_off");
		play.Tap("Buy_off");
		play.Tap("Close_off");
		play.Do("tapobject GameChanger", "frames 2");
		Assert.Equal("GCManager", play.Scene);
		Assert.Contains("VistedLeaderBoard", FlurryAgent.Instance.Events);
		Assert.Contains("Server Responce : \n{\"status\":\"OK\",\"leaders\":[]}", play.Screen());
		play.Do("press Escape", "frames 2", "tapobject Play", "frames 2");
		Assert.NotNull(GameObject.Find("PlayGamePrefab(Clone)"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Sign_in_from_the_promo_page_then_each_call_shows_its_reply_and_back_hides_GCEngage()
	{
		Play play = ToLoginPage();
		Fill(play, "name", "bob");
		Fill(play, "password", "pw");
		play.Do("tapbutton Login");
		Assert.Contains("{\"status\":\"OK\",\"user\":\"bob\"}", play.Screen());
		Fill(play, "Tally Score", "100");
		Fill(play, "minutes", "3");
		Fill(play, "$ spent", "2");
		play.Do("tapbutton tally");
		Assert.Contains("GC PTS :105", play.Screen());
		Fill(play, "Score", "500");
		Fill(play, "Currency", "40");
		play.Do("tapbutton submit", "tapbutton add");
		// The spend field starts as one space, so it shows no hint: its middle is tapped.
		play.Do("tap 550 555", "type \\b15", "tapbutton spend");
		// The 40 added before, less the 15 typed into the spend field, leaves the asserted 25.
		Assert.Contains("{\"status\":\"OK\",\"currency\":25}", play.Screen());
		play.Do("tapbutton Rewards", "tapbutton Leaderboard");
		Assert.Contains("{\"user\":\"bob\",\"score\":500}", play.Screen());
		play.Do("press Escape", "frames 2");
		Assert.Equal("Mainmenu", play.Scene);
		Assert.False(GameObject.Find("GCEngage").renderer.enabled);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Empty_or_non_numeric_fields_fail_that_press_only_and_skip_returns_signed_out()
	{
		Play play = ToLoginPage();
		Fill(play, "name", "bob");
		// Only the name is filled, so sign-in fails. The empty tally and spend fields each throw
		// one FormatException, and neither reaches GCManager, whose only recorded call is
		// LoginUser.
		play.Do("tapbutton Login", "tapbutton tally", "tapbutton spend");
		Assert.False(GCUserDetails.GetInstance().isLoggedIn);
		Assert.Equal(2, play.Errors.Count(e => e is FormatException));
		Assert.Equal(new[] { "LoginUser" }, GCManager.Calls);
		play.Do("tapbutton List Of Games");
		Assert.Contains("{\"status\":\"OK\",\"games\":[]}", play.Screen());
		// After backing out, reopening GCEngage and choosing "Not now" returns to the menu with
		// its renderer still enabled, unlike after a sign-in.
		play.Do("press Escape", "frames 2", "tapobject GCEngage", "frames 2", "tapbutton Not now_off", "frames 2");
		Assert.Equal("Mainmenu", play.Scene);
		Assert.True(GameObject.Find("GCEngage").renderer.enabled);
	}
}
