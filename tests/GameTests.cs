using System;
using System.Linq;
using com;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

/// <summary>Steps the game tests share: a start into the game scene, the player, waits and counts.</summary>
static class Game
{
	/// <summary>
	/// A start whose earlier run saved these ints ("Key=Value"), through the main menu and character select
	/// into the game with a character (0 Brooks .. 4 Derek, unlocked there with the saved souls); with a
	/// highest level saved, Continue resumes it.
	/// </summary>
	public static Play Start(int character = 0, params string[] ints)
	{
		Play play = Menus.Start(ints);
		play.Choose(character, ints.Any(s => s.StartsWith("HighestLevelPlayed=")));
		return play;
	}

	/// <summary>From the main menu: Play, the character, then Play (and Continue).</summary>
	public static void Choose(this Play play, int character, bool resume)
	{
		play.Do("tapobject Play", "frames 40");
		for (int i = 0; i < character; i++)
		{
			play.Tap("Arrow_rght_off");
			play.Frames(30);
		}
		if (character > 0)
			play.Tap("Unlock_off");
		play.Tap("Play_off");
		if (resume)
			play.Tap("Continue");
		play.Frames(2);
	}

	/// <summary>Back to the main menu through the pause screen and its confirm dialog, and on into the game again.</summary>
	public static void Replay(this Play play)
	{
		play.Begin();
		play.Do("press Escape", "frames 40", "tapobject MainMenu", "frames 40", "tapobject QuitYes", "frames 2");
		play.Choose(0, true);
	}

	/// <summary>Past the level banner, once play is unfrozen and the player stands on the ground.</summary>
	public static void Begin(this Play play)
	{
		play.Until(() => !GlobalVariables._instance.IsInGameFreeze && Manager.playerController.isGrounded, 200);
	}

	/// <summary>Runs frames until the condition holds, at most max of them; false if it never did.</summary>
	public static bool Until(this Play play, Func<bool> condition, int max)
	{
		for (int i = 0; i < max && !condition(); i++)
			play.Frames(1);
		return condition();
	}

	/// <summary>Runs left from the spawn point with the bat swinging, through the soul jars' points.</summary>
	public static void BreakJars(this Play play) { play.Do("keydown A", "frames 8", "keydown G", "frames 40", "keyup A", "keyup G"); }

	public static GameObject Player { get { return GlobalVariables._instance.GetPlayerReference(); } }

	public static PlayerManager Manager { get { return Player.GetComponent<PlayerManager>(); } }

	public static int Count(string name) { return Runtime.LiveObjects.Count(g => g.name == name && g.active); }

	/// <summary>Was this sound effect played (an AudioSource of the SoundHandler with that clip)?</summary>
	public static bool Played(string clip)
	{
		return Runtime.ComponentsOf(GameObject.FindGameObjectWithTag("SoundHandler")).OfType<AudioSource>().Any(s => s.clip.name == clip);
	}
}

public class GameTests
{
	static float X { get { return Game.Player.transform.position.x; } }

	static float Y { get { return Game.Player.transform.position.y; } }

	[Fact]
	public void Level_start_loads_the_stage_spawns_the_player_shows_the_objective_and_unfreezes_after_three_seconds()
	{
		Play play = Game.Start();
		Assert.Equal("game", play.Scene);
		Assert.NotNull(GameObject.Find("Level_BG_1(Clone)"));
		Assert.NotNull(GameObject.Find("Enemy_Level_1(Clone)"));
		Assert.Equal(3, Game.Count("SoulsJarPref(Clone)"));
		Assert.Equal(GameObject.Find("Level_1(Clone)/PlayerSpawnPos").transform.position, Game.Player.transform.position);
		Assert.Contains("TextMesh LevelObjDispt_Text \"Find and break 3 Soul Jars\"", play.Screen());
		Assert.Contains("TextMesh LevelNo_Text \"Level 1\"", play.Screen());
		play.Do("hold D 75");
		Assert.Equal(10f, X);
		play.Frames(20);
		Assert.Null(GameObject.Find("LevelChangeScreenPref(Clone)"));
		play.Do("hold D 10");
		Assert.True(X > 10.5f);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_level_past_fifteen_plays_the_stage_it_wraps_to_also_at_an_exact_multiple()
	{
		Play play = Game.Start(0, "HighestLevelPlayed=30", "SoulsCollected=1000");
		Assert.NotNull(GameObject.Find("Level_15(Clone)"));
		Assert.NotNull(GameObject.Find("Enemy_Level_15(Clone)"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Keys_and_the_touch_pad_move_the_player_who_jumps_double_jumps_and_lands_on_the_ground()
	{
		Play play = Game.Start();
		play.Begin();
		play.Do("hold A 10");
		Assert.True(X < 9.5f);
		Assert.False(Game.Manager.IsPlayerRightFaced);
		float x = X;
		play.Do("drag 280 690 280 690 10");
		Assert.True(X > x + 0.5f);
		Assert.True(Game.Manager.IsPlayerRightFaced);
		float ground = Y, top = Y;
		play.Do("press W");
		for (int i = 0; i < 20; i++) { play.Frames(1); top = Math.Max(top, Y); }
		// A jump rises 2.2: launch speed 6 against gravity 9.8, the move scaled by 1.2.
		Assert.InRange(top - ground, 2f, 2.3f);
		play.Until(() => Game.Manager.playerController.isGrounded, 60);
		Assert.InRange(Y - ground, -0.01f, 0.01f);
		play.Do("press W", "frames 10", "press W");
		for (int i = 0; i < 40; i++) { play.Frames(1); top = Math.Max(top, Y); }
		Assert.True(top - ground > 3f);
		Assert.True(play.Until(() => Game.Manager.playerController.isGrounded, 90));
		Assert.InRange(Y - ground, -0.01f, 0.01f);
		// Standing, the fall speed keeps growing against the ground, which still holds the player.
		play.Frames(450);
		Assert.InRange(Y - ground, -0.01f, 0.01f);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void G_swings_the_bat_and_F_fires_the_pistol_whose_bullets_hurt_an_enemy()
	{
		Play play = Game.Start();
		play.Begin();
		play.Do("keydown G", "frames 2");
		Assert.Equal(PlayerManager.E_PLAYERSTATE.e_MEELATTACK, Game.Manager.curState);
		Assert.True(GameObject.Find("Baseball_bat").GetComponent<TrailRenderer>().enabled);
		Assert.True(Game.Played("baseballswoosh_1"));
		play.Do("keyup G", "frames 20");
		Assert.False(GameObject.Find("Baseball_bat").GetComponent<TrailRenderer>().enabled);
		// Into the enemies' territory; the ranged enemy stands to shoot, 3 units ahead.
		play.Do("hold D 60");
		AIManager ranged = GameObject.Find("Range_1").GetComponent<AIManager>();
		play.Do("press F");
		Assert.True(play.Until(() => Game.Count("BulletPref(Clone)") == 1, 20));
		Assert.True(Game.Played("pistol_shot"));
		Assert.True(play.Until(() => ranged._aiHealth < 30, 30));
		Assert.Equal(0, Game.Count("BulletPref(Clone)"));
		Assert.Empty(play.Errors);
	}

	[Theory]
	[InlineData(0, "SpikeWavePref(Clone)", "SpikeWave")]
	[InlineData(1, "FreezePref(Clone)", "Freeze")]
	[InlineData(2, "MetorShowerPref(Clone)", "Storm")]
	[InlineData(3, "LifeStealPref(Clone)", "LifeSteal")]
	[InlineData(4, "SheildPref(Clone)", "Sheild")]
	public void R_casts_the_characters_special_skill_which_then_cools_down(int character, string skill, string power)
	{
		Play play = Game.Start(character, "SoulsCollected=4000");
		play.Begin();
		play.Do("press R", "frames 1");
		Assert.Equal(1, Game.Count(skill));
		Assert.False(Game.Manager.IsSplSkillBtnActive);
		Assert.Contains("Label \"120\" [effects_deactive]", play.Screen());
		play.Do("frames 60", "press R", "frames 1");
		Assert.Contains("Label \"118\" [effects_deactive]", play.Screen());
		Assert.Equal(new[] { "PowerUpCollected {PowerUsed=" + power + "}" }, FlurryAgent.Instance.Events.Where(e => e.StartsWith("PowerUp")));
		Assert.DoesNotContain("Button [Skill]", play.Screen());
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Melee_ranged_and_bloated_enemies_spawn_in_their_territory_attack_and_die_for_souls_and_score()
	{
		Play play = Game.Start();
		play.Begin();
		Assert.Null(GameObject.Find("Melee_0"));
		play.Do("hold D 60");
		foreach (string enemy in new[] { "Melee_0", "Range_1", "Bloat_2" })
			Assert.InRange(GameObject.Find(enemy).transform.position.x, 18f, 30f);
		Assert.True(play.Until(() => Game.Count("FireBallPref(Clone)") == 1, 60));
		Assert.True(play.Until(() => GlobalVariables._instance._playerHealth < 70, 30));
		Action<int> shootUntilKilled = kills => { for (int i = 0; i < 60 && StatsManager._instance._enemiesKilledAtLevel < kills; i++) play.Do("press F", "frames 15"); };
		shootUntilKilled(1);
		// Standing in its reach, the melee enemy hits the player again and again (2 a hit).
		float health = GlobalVariables._instance._playerHealth;
		play.Do("hold D 30");
		Assert.True(play.Until(() => GlobalVariables._instance._playerHealth <= health - 10, 300));
		// Shot from outside the territory, the melee enemy dies; the bloated one is turned round at the gates.
		play.Do("hold A 60", "press D");
		shootUntilKilled(2);
		Transform bloated = GameObject.Find("Bloat_2").transform;
		Assert.False(play.Until(() => bloated.position.x < 18f || bloated.position.x > 30f, 300));
		// Each death gave its kill and its souls (2 each) once.
		Assert.Equal(2, StatsManager._instance._enemiesKilledAtLevel);
		Assert.True(StatsManager._instance._scoreAtGame >= 10);
		Assert.Equal(4, PlayerPrefs.GetInt("SoulsCollected"));
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Skulls_of_later_levels_are_walked_into_and_soul_jars_broken_by_melee_let_out_souls()
	{
		Play play = Game.Start(0, "HighestLevelPlayed=15", "SoulsCollected=20000");
		// From level 7 a skull may take one of the jars' points, less often for each skull held.
		int picked = 0;
		for (int loads = 0; picked < 3 && loads < 60; loads++, play.Replay())
		{
			if (GameObject.Find("SkullPref(Clone)") == null)
				continue;
			play.Begin();
			play.Do("hold A 50");
			Assert.Equal(++picked, StatsManager._instance._skullsCollected);
			Assert.NotNull(GameObject.Find("SkullPopUpScreenPref(Clone)"));
			play.Frames(100);
		}
		// The third skull adds 10 to full health once its pop-up closes, and the count starts again.
		Assert.Equal(3, picked);
		Assert.Equal(0, StatsManager._instance._skullsCollected);
		Assert.Equal(10, GlobalVariables._instance._playerAddedHealth);
		// Level 15's five jars hold 50 souls each (on a load without a skull, whose pop-up would stop the run).
		do
			play.Replay();
		while (GameObject.Find("SkullPref(Clone)") != null);
		play.Begin();
		int souls = PlayerPrefs.GetInt("SoulsCollected");
		play.BreakJars();
		Assert.Equal(5, StatsManager._instance._JarsCollectedAtLevel);
		Assert.Equal(500, StatsManager._instance._scoreAtGame);
		Assert.True(play.Until(() => PlayerPrefs.GetInt("SoulsCollected") == souls + 250, 90));
		Assert.Equal(250, StatsManager._instance._soulsCollectedAtLevel);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_health_potion_is_drunk_by_itself_below_thirty_percent_health()
	{
		Play play = Game.Start(0, "HealthPotion=1", "HighestLevelPlayed=15", "SoulsCollected=250");
		play.Begin();
		play.Do("hold D 60");
		// Level 15's fireballs take 42 each: the second leaves the player below 30 % of 70.
		Assert.True(play.Until(() => PlayerPrefs.GetInt("HealthPotion") == 0, 300));
		Assert.True(GlobalVariables._instance._playerHealth > 21);
		Assert.True(UIManager._instance.IsPlayerHealthGlowActive);
		Assert.False(GlobalVariables._instance.IsGameOver);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void The_met_objective_opens_a_portal_which_tapped_loads_the_next_level()
	{
		Play play = Game.Start();
		play.Begin();
		play.BreakJars();
		Assert.True(play.Until(() => GameObject.Find("PortalPref(Clone)") != null, 90));
		play.Do("tapobject PortalPref(Clone)");
		Assert.Equal(2, PlayerPrefs.GetInt("LevelPlayed"));
		Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelPlayed"));
		Assert.Equal(1300, StatsManager._instance._scoreAtGame);
		play.Frames(40);
		Assert.Null(GameObject.Find("Level_1(Clone)"));
		Assert.NotNull(GameObject.Find("Level_2(Clone)"));
		Assert.Equal(GameObject.Find("Level_2(Clone)/PlayerSpawnPos").transform.position, Game.Player.transform.position);
		Assert.Contains("TextMesh LevelNo_Text \"Level 2\"", play.Screen());
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void The_HUD_shows_health_souls_the_objective_left_potions_and_the_pause_button()
	{
		Play play = Game.Start(0, "HealthPotion=2");
		play.Begin();
		string screen = play.Screen();
		Assert.Contains("Texture [Health_bar_wthout_glow] (x:486.7, y:53.8, width:333.3,", screen);
		Assert.Contains("Label \"x 0\" (x:133.3,", screen);
		Assert.Contains("Texture [Jar]", screen);
		Assert.Contains("Label \"3\" (x:1066.7,", screen);
		Assert.Contains("Label \"x 2\" (x:600,", screen);
		Assert.Contains("Button [Pause]", screen);
		play.BreakJars();
		play.Frames(60);
		screen = play.Screen();
		Assert.Contains("Label \"0\" (x:1066.7,", screen);
		Assert.Contains("Label \"x 75\" (x:133.3,", screen);
		Assert.Empty(play.Errors);
	}

	[Theory]
	[InlineData("Sword/Sword_fx", "Woosh", false)]
	[InlineData("Baseball_bat", "baseballswoosh_1", true)]
	public void The_equipped_melee_weapon_trails_only_while_swinging_and_hurts_an_enemy_in_reach_each_swing_and_held_F_fires_on_with_the_rifle(string trail, string sound, bool rifle)
	{
		Play play = Menus.Start("SoulsCollected=2000", "StartingMission=4");
		// The sword, or the assault rifle at the foot of the page, bought on its opened row and selected in the store.
		play.OpenStore();
		play.Tap("ArrowR_off");
		play.Tap("ArrowR_off");
		if (rifle)
			play.Do("drag 600 700 600 500 5", "frames 60");
		play.Tap(rifle ? "WeaponItem4" : "WeaponItem2");
		play.Tap("Purchase_off", rifle ? 1 : 0);
		play.Tap("Select_off");
		play.Tap("Close_off");
		play.Choose(0, false);
		play.Begin();
		TrailRenderer fx = Game.Player.transform.Find(trail).GetComponent<TrailRenderer>();
		Assert.False(fx.enabled);
		play.Do("press G", "frames 1");
		Assert.True(fx.enabled);
		Assert.True(Game.Played(sound));
		play.Frames(20);
		Assert.False(fx.enabled);
		// Held, F keeps the assault rifle firing; the pistol fires once a press.
		play.Do("keydown F", "frames 60");
		Assert.Equal(rifle, Game.Count("BulletPref(Clone)") > 0);
		// Into the enemies: the melee enemy in reach is hurt by each swing until it dies.
		play.Do("keyup F", "keydown D", "frames 60");
		MeleeAIManager melee = GameObject.Find("Melee_0").GetComponent<MeleeAIManager>();
		for (int i = 0; i < 10 && melee.IsAlive; i++)
			play.Do("press G", "frames 20");
		Assert.False(melee.IsAlive);
		// Mission 4 counts each enemy killed in melee once as a kill and once as a melee kill.
		Assert.True(MissionManager._instance._m4EnemiesKilledAtGame >= 1);
		Assert.Equal(MissionManager._instance._m4EnemiesKilledAtGame, MissionManager._instance._m5EnemiesKillWithMeleeAtGame);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void A_sword_selected_in_the_store_during_play_swings_with_its_trail()
	{
		Play play = Game.Start(0, "SoulsCollected=1500");
		play.Begin();
		play.Do("press Escape", "frames 40", "tapobject PauseStore", "frames 40", "tapbutton No_off", "frames 1");
		play.Tap("ArrowR_off");
		play.Tap("ArrowR_off");
		play.Tap("WeaponItem2");
		play.Tap("Purchase_off");
		play.Tap("Select_off");
		play.Tap("Close_off");
		play.Do("tapobject PauseResume", "frames 1", "press G", "frames 1");
		Assert.True(Game.Player.transform.Find("Sword/Sword_fx").GetComponent<TrailRenderer>().enabled);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Brooks_spikes_rise_along_the_ground_inside_an_enemy_territory_and_kill_the_enemy_they_meet()
	{
		Play play = Game.Start();
		play.Begin();
		play.Do("hold D 60", "press R");
		Assert.True(play.Until(() => Game.Count("SpecialSkillSpikesPref(Clone)") > 0, 30));
		Assert.True(play.Until(() => StatsManager._instance._enemiesKilledAtLevel > 0, 60));
		Assert.True(play.Until(() => GameObject.Find("SpikeWavePref(Clone)") == null, 90));
		Assert.False(Game.Manager.IsPlayerSpikesActive);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Brooks_spikes_cast_at_the_ground_s_end_with_no_ground_ahead_end_their_wave()
	{
		Play play = Game.Start();
		play.Begin();
		// To the left end of the ground (x -10), where each step of the wave lies past it.
		play.Do("hold A 128", "press R");
		Assert.True(play.Until(() => GameObject.Find("SpikeWavePref(Clone)") == null, 60));
		Assert.Equal(0, StatsManager._instance._enemiesKilledAtLevel);
		Assert.False(Game.Manager.IsPlayerSpikesActive);
		Assert.Empty(play.Errors);
	}
}
