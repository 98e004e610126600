/*
 * Drives the main menu's character select through a scripted Play session and checks what it
 * leaves on screen, in stored prefs, in the current scene and in the game's singletons. Each test
 * starts a fresh session with Menus.Start, seeded with prefs given as "key=value" strings where a
 * case needs them, and enters character select with Open. It then taps buttons by name and runs
 * frames so that animations settle before Shown looks for the label at the centre.
 */
using UnityEngine;
using Xunit;

public class CharacterSelectTests
{
	/// <summary>Character select from the main menu's 3D button, past its one-second wait.</summary>
	static void Open(Play play) { play.Do("tapobject Play", "frames 40"); }

	/// <summary>Is this character's name in the middle of the frame (its slot at rest)?</summary>
	static bool Shown(Play play, string name) { return play.Screen().Contains("Label \"" + name + "\" (x:464,"); }

	[Fact]
	public void Characters_are_browsed_with_the_arrows_and_with_a_swipe()
	{
		Play play = Menus.Start();
		Open(play);
		Assert.True(Shown(play, "Brooks"));
		// The 30 frames let the next slot come to rest, since Shown only matches the name drawn at
		// x 464.
		play.Tap("Arrow_rght_off");
		play.Frames(30);
		Assert.True(Shown(play, "Alex"));
		// A right-to-left drag steps forward as the right arrow does; the reverse drag at the next
		// step returns to Alex before the left arrow goes back to Brooks.
		play.Do("drag 1000 400 500 400", "frames 30");
		Assert.True(Shown(play, "Jermy"));
		play.Do("drag 500 400 1000 400", "frames 30");
		play.Tap("Arrow_off");
		play.Frames(30);
		Assert.True(Shown(play, "Brooks"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_locked_character_is_unlocked_with_souls_and_refused_with_too_few()
	{
		// With 1500 souls, unlocking the second character leaves the asserted 500, so it took
		// 1000. The 500 left are then too few for the third, whose lock and soul count stay
		// unchanged.
		Play play = Menus.Start("SoulsCollected=1500");
		Open(play);
		play.Tap("Arrow_rght_off");
		play.Frames(30);
		play.Tap("Unlock_off");
		Assert.Equal("false", Menus.Pref("IsPlayer2Locked"));
		Assert.Equal("500", Menus.Pref("SoulsCollected"));
		// Once unlocked, the slot offers Play_off in place of the unlock button.
		Assert.Contains("[Play_off]", play.Screen());
		play.Tap("Arrow_rght_off");
		play.Frames(30);
		play.Tap("Unlock_off");
		Assert.Contains("Not enough souls", play.Screen());
		Assert.Equal("true", Menus.Pref("IsPlayer3Locked"));
		Assert.Equal("500", Menus.Pref("SoulsCollected"));
		play.Tap("No_off");
		Assert.DoesNotContain("Not enough souls", play.Screen());
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Play_starts_the_game_at_level_one_with_the_chosen_character()
	{
		Play play = Menus.Start();
		Open(play);
		play.Tap("Play_off");
		// One frame lets the scene change to "game" take effect.
		play.Frames(1);
		Assert.Equal("game", play.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelPlayed"));
		Assert.Equal(StatsManager.E_SELECTED_PLAYER.e_PLAYER_ONE, StatsManager._instance._selectedPlayer);
		Assert.Contains("SessionLength", com.FlurryAgent.Instance.Events);
	}

	[Fact]
	public void With_progress_continue_costs_250_souls_and_resumes_the_highest_level()
	{
		// Continue deducts 250 of the 1000 souls, leaving 750, resumes at level 3 and records
		// exactly one CurrencySpender call for that amount.
		Play play = Menus.Start("SoulsCollected=1000", "HighestLevelPlayed=3");
		Open(play);
		play.Tap("Play_off");
		Assert.Contains("Do you want to continue?", play.Screen());
		play.Tap("Continue");
		play.Frames(1);
		Assert.Equal("game", play.Scene);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelPlayed"));
		Assert.Equal(750, PlayerPrefs.GetInt("SoulsCollected"));
		Assert.Single(GCManager.Calls, "CurrencySpender 250");
	}

	[Fact]
	public void Start_over_plays_level_one_and_continue_with_too_few_souls_asks_to_buy_more()
	{
		// 100 souls is below the 250 that continue costs, so the refusal appears and the scene
		// stays Mainmenu. Starting over afterwards keeps all 100 souls.
		Play play = Menus.Start("SoulsCollected=100", "HighestLevelPlayed=3");
		Open(play);
		play.Tap("Play_off");
		play.Tap("Continue");
		Assert.Contains("Not enough souls", play.Screen());
		Assert.Equal("Mainmenu", play.Scene);
		play.Tap("No_off");
		play.Tap("Start ");
		play.Frames(1);
		Assert.Equal("game", play.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelPlayed"));
		Assert.Equal(100, PlayerPrefs.GetInt("SoulsCollected"));
	}

	[Fact]
	public void The_soul_button_asks_and_opens_the_store_and_close_leaves_character_select()
	{
		Play play = Menus.Start();
		Open(play);
		play.Tap("Soul_bg_btn_off");
		Assert.Contains("Do you want to go to the store?", play.Screen());
		play.Tap("Yes_off");
		play.Frames(1);
		Assert.NotNull(((GameObject)GlobalVariables._instance._menuScreen).GetComponent<StoreScreen>());
		Assert.True(GlobalVariables._instance.IsStoreActive);

		// A second session tests Close from a freshly opened character select, unaffected by the
		// store visit above.
		play = Menus.Start();
		Open(play);
		play.Tap("Close_off");
		play.Frames(1);
		Assert.Null(GlobalVariables._instance._menuScreen);
		Assert.True(GlobalVariables._instance.IsCameraEnabled);
		Assert.Empty(play.Errors);
	}
}
