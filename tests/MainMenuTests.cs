/*
 * Drives the main menu through Play runs and checks what it shows and saves: the story and intro,
 * the music and sound buttons with their saved strings and icons, the more-games panel, three
 * overlays, the social posts and the quit dialog. Each test makes its own Play. The last test
 * opens a second Play on the first one's prefs file to read back what quitting stored.
 */
using System.IO;
using System.Linq;
using com;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Names the texture on the object's material, which is how an icon's on or off state is told
	/// apart; the object must exist in the scene.
	/// </summary>
	static string Texture(string obj) { return GameObject.Find(obj).renderer.material.mainTexture.name; }

	static AudioSource Music { get { return GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>(); } }

	[Fact]
	public void Opens_with_its_intro_menu_music_the_saved_sound_icons_and_built_in_prices()
	{
		string prefs = Path.GetTempFileName();
		// A saved MusicStatus of "true" is the muted state, so the menu must start with its music
		// at volume 0 and the off icon.
		File.WriteAllText(prefs, "MusicStatus\tstring\ttrue\n");
		Play play = new Play(prefs);
		play.Frames(1);
		// Taps on one page a frame until the scene changes, however many story pages there are.
		while (play.Scene == "Story")
			play.Do("tapbutton Story_Arrow", "frames 1");
		play.Frames(1);
		Assert.True(GameObject.Find("Mainmenu/CameraMgr").animation.IsPlaying("Mainmenu_introAnim"));
		play.Frames(4 * 30);
		Assert.Equal("menubg_1", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.Equal(0f, Music.volume);
		Assert.Equal("Menu_Music_off", Texture("MenuMusic"));
		Assert.Equal("Menu_SFX_on", Texture("MenuSFX"));
		Assert.Equal(new[] { "0.99$", "1.99$", "2.99$", "4.99$", "1.99$" }, MainmenuManager.inAppCost);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Music_and_SFX_buttons_flip_their_saved_status_volume_and_icon()
	{
		Play play = new Play();
		play.ToMainMenu();
		// From the default settings both taps flip their saved strings to "true", the muted state,
		// so the music volume drops to 0 and both icons turn off.
		play.Do("tapobject MenuMusic", "tapobject MenuSFX", "frames 1");
		Assert.Equal("true", PlayerPrefs.GetString("MusicStatus"));
		Assert.Equal("true", PlayerPrefs.GetString("SFXStatus"));
		Assert.Equal(0f, Music.volume);
		Assert.Equal("Menu_Music_off", Texture("MenuMusic"));
		Assert.Equal("Menu_SFX_off", Texture("MenuSFX"));
		play.Do("tapobject MenuSFX", "frames 1");
		Assert.Equal("false", PlayerPrefs.GetString("SFXStatus"));
		Assert.Equal("Menu_SFX_on", Texture("MenuSFX"));
		// The button's own click sound plays at the volume the last toggle set.
		Assert.All(UnityEngine.Hosting.Runtime.ComponentsOf(GameObject.FindGameObjectWithTag("SoundHandler")).OfType<AudioSource>(), s => Assert.Equal(1f, s.volume));
	}

	[Fact]
	public void More_games_panel_opens_and_a_second_tap_plays_it_closed_and_removes_it()
	{
		Play play = new Play();
		play.ToMainMenu();
		play.Do("tapobject MoreBtn", "frames 1");
		Assert.NotNull(GameObject.Find("MenuMoreBtnsPref(Clone)"));
		// The second tap starts the panel closing: two frames later it still exists, and only
		// after 40 more is it removed.
		play.Do("frames 40", "tapobject MoreBtn", "frames 2");
		Assert.NotNull(GameObject.Find("MenuMoreBtnsPref(Clone)"));
		play.Do("frames 40");
		Assert.Null(GameObject.Find("MenuMoreBtnsPref(Clone)"));
	}

	[Fact]
	public void Achievements_credits_and_help_overlays_open_over_a_quiet_menu_and_close()
	{
		Play play = new Play();
		play.ToMainMenu();
		foreach ((string button, string overlay) in new[] { ("Achivements", "AchievementPrefab"), ("Credits", "Credits"), ("MenuHelp", "TutorialGamePrefab") })
		{
			// A Play tap two frames after an overlay opens must not reach the menu beneath it, so
			// no loading texture is drawn and no play panel appears.
			play.Do("tapobject " + button, "frames 2", "tapobject Play", "frames 2");
			Assert.NotNull(GameObject.Find(overlay + "(Clone)"));
			Assert.DoesNotContain("[Loading]", play.Screen());
			Assert.Null(GameObject.Find("PlayGamePrefab(Clone)"));
			play.Do("tapbutton Close_off", "frames 2");
			Assert.Null(GameObject.Find(overlay + "(Clone)"));
		}
		Assert.Contains("AchievementPageVisited", FlurryAgent.Instance.Events);
		// With every overlay closed the same tap opens the play panel, so the earlier taps were
		// held back by the overlays.
		play.Do("tapobject Play", "frames 2");
		Assert.NotNull(GameObject.Find("PlayGamePrefab(Clone)"));
	}

	[Fact]
	public void Facebook_and_Twitter_post_through_the_social_plug_in()
	{
		Play play = new Play();
		play.ToMainMenu();
		play.Do("tapobject Facebook", "tapobject Twitter");
		Assert.Equal(new[] { "Facebook", "Twitter" }, SocialInteractionManager.Posts);
		Assert.Contains("PostedOnWall", FlurryAgent.Instance.Events);
	}

	[Fact]
	public void Escape_opens_the_quit_dialog_No_or_Escape_close_it_and_Yes_quits_with_everything_saved()
	{
		Play play = new Play();
		play.ToMainMenu();
		play.Do("press Escape", "frames 30");
		Assert.NotNull(GameObject.Find("QuitTheGameScreenPref(Clone)"));
		play.Do("tapobject QuitNo", "frames 1");
		Assert.Null(GameObject.Find("QuitTheGameScreenPref(Clone)"));
		play.Do("press Escape", "frames 30", "press Escape", "frames 1");
		Assert.Null(GameObject.Find("QuitTheGameScreenPref(Clone)"));
		// Tapping MenuMusic before Yes flips MusicStatus to "true", so the next run can tell a
		// saved value from the default.
		play.Do("tapobject MenuMusic", "press Escape", "frames 30", "tapobject QuitYes");
		Assert.True(play.Host.HasQuit);

		// A second Play on the same prefs file reads back what Yes saved, with LevelPlayed and
		// StartingMission at 1.
		Play next = new Play(play.PrefsFile);
		Assert.Equal("true", PlayerPrefs.GetString("MusicStatus"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelPlayed"));
		Assert.Equal(1, PlayerPrefs.GetInt("StartingMission"));
	}
}
