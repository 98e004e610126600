/*
 * Plays past the menus to check pause, death and revive, game over, missions, saved progress, a
 * signed-in profile's merge and the ad strip. Die and NextLevel are built from Game's Begin,
 * BreakJars and Until. Each asserts its own end condition, so a test fails at the step that
 * stalled. Several tests open a second Play on the first one's prefs file to check what was
 * written.
 */
using System;
using System.IO;
using com;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

/// <summary>Steps the screen tests share: a death, the portal to the next level, a shown texture.</summary>
static class Screens
{
	/// <summary>Into the enemies of the level until health runs out, and on until the screen it brings has opened.</summary>
	public static void Die(this Play play)
	{
		play.Begin();
		// Sixty frames of walking right bring the player into the enemies' territory, where it
		// then stands still.
		play.Do("hold D 60");
		// The test stops here if the player is still alive after 600 frames.
		Assert.True(play.Until(() => GlobalVariables._instance.IsGameOver, 600));
		// Forty frames let the screen that death brings open before anything taps it.
		play.Frames(40);
	}

	/// <summary>Breaks the level's jars and goes through the portal, until the next level's banner has gone and play runs.</summary>
	public static void NextLevel(this Play play)
	{
		play.Begin();
		play.BreakJars();
		Assert.True(play.Until(() => GameObject.Find("PortalPref(Clone)") != null, 90));
		play.Do("tapobject PortalPref(Clone)", "frames 40");
		// The next level's banner keeps the game on hold, so play is running once this clears.
		Assert.True(play.Until(() => !GlobalVariables._instance.IsGameOnHold, 200));
		play.Frames(1);
	}

	/// <summary>
	/// The name of the object's material texture, such as "Tick" or "Cross" on a mission check box.
	/// </summary>
	public static string Texture(string name) { return GameObject.Find(name).renderer.material.mainTexture.name; }
}

/// <summary>Pause, death, revive, game over, missions, saved progress and ads (jobs 31-35).</summary>
public class ScreensTests
{
	[Fact]
	public void Finishing_a_level_completes_the_last_active_mission_and_the_next_three_follow()
	{
		// Missions 1 and 2 are saved as done, so finishing level 1 completes mission 3, and the
		// three missions shown from then on start at mission 4.
		Play play = Game.Start(0, "Mission1=true", "Mission2=true");
		play.NextLevel();
		Assert.Equal(4, PlayerPrefs.GetInt("StartingMission"));
		Assert.Equal("true", PlayerPrefs.GetString("Mission3"));
		play.Do("press Escape", "frames 40");
		string screen = play.Screen();
		Assert.Contains("TextMesh Mission1Text \"Kill 80 enemies in one game\"", screen);
		Assert.Contains("TextMesh Mission3Text \"Go to level 5\"", screen);
		Assert.Equal("Cross", Screens.Texture("CheckBox1"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Reaching_level_four_with_only_the_bat_completes_mission_fifteen_and_the_next_three_follow()
	{
		// Continue resumes level 4 with the bat. Missions 13 and 14 are done, so mission 15
		// completes within a frame of play starting and the starting mission moves to 16.
		Play play = Game.Start(0, "StartingMission=13", "Mission13=true", "Mission14=true", "HighestLevelPlayed=4", "SoulsCollected=250");
		play.Begin();
		play.Frames(1);
		Assert.Equal(16, PlayerPrefs.GetInt("StartingMission"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Mission_sixteens_kills_add_up_over_games()
	{
		Play play = Game.Start(0, "StartingMission=16");
		play.Begin();
		play.Do("hold D 60");
		// Shoots at most 60 times, 15 frames apart, until mission 16 counts its first kill.
		for (int i = 0; i < 60 && MissionManager._instance._m16EnemiesKilledAtGame == 0; i++)
			play.Do("press F", "frames 15");
		play.Do("press Escape", "frames 40", "tapobject PauseRestart", "frames 2");
		// After the restart the count is still 1, so it is carried across games rather than reset.
		Assert.Equal(1, MissionManager._instance._m16EnemiesKilledAtGame);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Pause_shows_missions_and_souls_and_resumes_opens_the_store_restarts_and_leaves_through_the_dialog()
	{
		Play play = Game.Start(0, "HighestLevelPlayed=3", "SoulsCollected=400", "Mission2=true");
		play.Begin();
		play.Do("tapbutton Pause", "frames 40");
		string screen = play.Screen();
		Assert.Contains("TextMesh Mission1Text \"Kill 30 enemies\"", screen);
		Assert.Contains("TextMesh Mission3Text \"Finish one level\"", screen);
		// 150 of the 400 saved souls are left, as 250 went on Continue into level 3.
		Assert.Contains("TextMesh SoulCount \"150\"", screen);
		Assert.Equal("Tick", Screens.Texture("CheckBox2"));
		// The pause holds time at scale 0, and resuming sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		play.Do("tapobject PauseResume", "frames 1");
		Assert.False(GlobalVariables._instance.IsGamePaused);
		Assert.Null(GameObject.Find("PauseScreenPref(Clone)"));
		Assert.Equal(1, Time.timeScale);
		// Escape pauses too; the store opened from the pause screen closes onto it, still paused.
		play.Do("press Escape", "frames 40", "tapobject PauseStore", "frames 40", "tapbutton No_off", "frames 1");
		// The store opened from the pause screen has its own sign-in prompt, which No_off closes.
		Assert.True(GlobalVariables._instance.IsStoreActive);
		play.Tap("Close_off");
		Assert.True(GlobalVariables._instance.IsGamePaused);
		Assert.NotNull(GameObject.Find("PauseScreenPref(Clone)"));
		// Main menu asks first: No keeps the pause, Yes leaves for the menu.
		play.Do("tapobject MainMenu", "frames 40", "tapobject QuitNo", "frames 1");
		Assert.Null(GameObject.Find("QuitToMenuScreenPref(Clone)"));
		Assert.Equal("game", play.Scene);
		// Closed within its first second, the dialog leaves no freeze to fire after it.
		play.Do("tapobject MainMenu", "frames 2", "tapobject QuitNo", "frames 40");
		Assert.Equal(1, Time.timeScale);
		play.Do("tapobject PauseRestart", "frames 2");
		// Restart begins again at level 1, although level 3 was the one resumed.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelPlayed"));
		play.Begin();
		Assert.NotNull(GameObject.Find("Level_1(Clone)"));
		play.Do("press Escape", "frames 40", "tapobject MainMenu", "frames 40", "tapobject QuitYes", "frames 2");
		Assert.Equal("Mainmenu", play.Scene);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Death_offers_a_revive_for_250_souls_at_the_same_level_and_skip_shows_game_over_and_the_sign_in_prompt()
	{
		Play play = Game.Start(0, "HighestLevelPlayed=15", "SoulsCollected=500", "GameHighScore=900");
		play.Die();
		Assert.Contains("TextMesh Buy \"Revive for 250 souls\"", play.Screen());
		play.Do("tapobject Revive", "frames 2");
		// 500 souls less 250 for Continue and 250 for this revive leaves 0. The revive keeps level
		// 15 and restores health to the full 70.
		Assert.Equal(0, PlayerPrefs.GetInt("SoulsCollected"));
		Assert.Equal(15, PlayerPrefs.GetInt("LevelPlayed"));
		play.Begin();
		Assert.NotNull(GameObject.Find("Level_15(Clone)"));
		Assert.Equal(70f, GlobalVariables._instance._playerHealth);
		play.Die();
		play.Do("tapobject Revive", "frames 2");
		// With 0 souls a second revive only shows the not-enough message.
		Assert.Contains("TextMesh empty_Text \"Not enough souls\"", play.Screen());
		play.Do("tapobject ReviveSkip", "frames 40");
		string screen = play.Screen();
		// The saved high score of 900 is shown with its spacing as drawn, and GCPoints stays empty
		// while not signed in.
		Assert.Contains("TextMesh HighestLevel_Text \"    High  Score   900\"", screen);
		Assert.Contains("TextMesh CurrentLevel_Text \"15\"", screen);
		Assert.Contains("TextMesh Souls_Text \"0\"", screen);
		Assert.Contains("TextMesh GCPoints_Text \"\"", screen);
		Assert.Contains("PointOfDefeat {LevelReached=15}", FlurryAgent.Instance.Events);
		Assert.Contains("InGameCurrencyCollected {Souls=0}", FlurryAgent.Instance.Events);
		Assert.Contains("SessionLength ended", FlurryAgent.Instance.Events);
		// Not signed in: the sign-in prompt; Yes goes to GameChanger.
		play.Do("tapbutton Yes_off", "frames 2");
		Assert.Equal("GCManager", play.Scene);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Game_over_opens_the_store_asks_before_the_main_menu_and_restarts_at_level_one()
	{
		Play play = Game.Start(0, "HighestLevelPlayed=15", "SoulsCollected=250");
		play.Die();
		// Skipping the revive brings the game over screen and a sign-in prompt. No_off closes that
		// prompt, and the store opened from game over has a prompt of its own.
		play.Do("tapobject ReviveSkip", "frames 40", "tapbutton No_off", "frames 1");
		play.Do("tapobject GOStore", "frames 40", "tapbutton No_off", "frames 1");
		Assert.True(GlobalVariables._instance.IsStoreActive);
		play.Tap("Close_off");
		play.Do("tapobject MainMenu", "frames 40");
		Assert.NotNull(GameObject.Find("QuitToMenuScreenPref(Clone)"));
		// No keeps the game over screen, and its Restart begins at level 1 rather than the level
		// 15 resumed.
		play.Do("tapobject QuitNo", "frames 1", "tapobject GORestart", "frames 2");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelPlayed"));
		play.Begin();
		Assert.NotNull(GameObject.Find("Level_1(Clone)"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Progress_is_saved_and_read_back_at_the_next_start()
	{
		Play play = Game.Start(0, "SoulsCollected=400");
		// Started at level 1 without Continue, the three jars add 75 souls: 400 + 75 = 475, read
		// back below.
		play.NextLevel();
		// The pause screen's music button changes the saved status, then the run quits without any
		// dialog.
		play.Do("press Escape", "frames 40", "tapobject Music", "quit");
		new Play(play.PrefsFile).ToMainMenu();
		Assert.Equal(475, StatsManager._instance._soulsCollectedTotal);
		Assert.Equal(2, StatsManager._instance._highestLevelPlayed);
		Assert.Equal(2, GlobalVariables._instance._currentLevel);
		Assert.True(GlobalVariables._instance.GetSavedMusicStatus());
		Assert.True(MissionManager._instance.IsMissionCompleted_D[3]);
	}

	[Fact]
	public void A_signed_in_accounts_submitted_profile_is_merged_into_a_new_installs_progress_at_its_start()
	{
		Environment.SetEnvironmentVariable("GAMECHANGER_STATE", Path.GetTempFileName());
		Play play = Menus.Start("SoulsCollected=900", "HighestLevelPlayed=4");
		play.Do("tapobject GCEngage", "frames 2", "tapbutton Engage_off", "frames 1");
		GameChangerTests.Fill(play, "name", "bob");
		GameChangerTests.Fill(play, "password", "pw");
		play.Do("tapbutton Login", "press Escape", "frames 2", "quit");
		// The second Play has no prefs file, as on a new install, and is created before the
		// variable is cleared, so it starts with the same state file.
		play = new Play();
		Environment.SetEnvironmentVariable("GAMECHANGER_STATE", null);
		play.ToMainMenu();
		play.Do("tapobject Play", "frames 40");
		Assert.Contains("Label \"900\"", play.Screen());
		Assert.Equal("bob", PlayerPrefs.GetString("UserName"));
		Assert.Equal(900, StatsManager._instance._soulsCollectedTotal);
		Assert.Equal(900, PlayerPrefs.GetInt("SoulsCollected"));
		Assert.Equal(4, StatsManager._instance._highestLevelPlayed);
	}

	[Fact]
	public void The_game_camera_takes_the_screen_above_the_ad_strip_or_all_of_it_once_ads_are_removed()
	{
		// Each case gives the saved IsAdsActive string, the screen height and the ad strip's
		// height in pixels.
		foreach ((string ads, int height, float strip) in new[] { ("false", 800, 50f), ("false", 1024, 90f), ("true", 800, 0f) })
		{
			Play play = Menus.Start("IsAdsActive=" + ads);
			Runtime.SetScreen(1280, height);
			play.Choose(0, false);
			// At 800 high with ads the strip is 50, so the game camera starts at 50 / 800 = 0.0625
			// of the screen and is 0.9375 high. With ads removed it fills the screen.
			Assert.Equal(new Rect(0, strip / height, 1, 1 - strip / height), Camera.main.rect);
			// The ad camera covers only the strip, and it is 0 wide when there is no strip.
			Assert.Equal(new Rect(0, 0, strip == 0 ? 0 : 1, strip / height), GameObject.Find("AdsCamera").camera.rect);
		}
	}
}
