/*
 * Holds the game's balance tables and the player's saved progress in one singleton that is created
 * on first use. The private constructor fills fixed tables keyed by level (1 to 15, some up to 16)
 * or by upgrade tier (0 to 5), then calls Start, which runs Init. Init resets session fields,
 * takes the received server data from GCUserDetails, settles the user names and calls OnLoad.
 * OnLoad reads each saved value from PlayerPrefs, merges it once with the server data, then writes
 * flags back through InitSave. Each Save method writes PlayerPrefs and copies the value as a
 * string into _serverSaveData_D, which SaveData passes to GCManager. The Update and Upgrade
 * methods copy one table row into small public dictionaries for the current level or tier.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//@@ --- This class Initializes all the required variables and sets necessary parameters to game manager
public class StatsManager
{

    #region Singleton_Class

	//@@ --- Singleton class call back from static function GetInstance
	public static StatsManager _instance;

	//@@ --- Enum Sets default properties of all the upgradeable things in the game at different levels
	public enum E_SOULSJAR
	{
		/// <summary>
		/// Ordinals 0 and 1 match the keys that UpdatedSoulJarsAtLevel writes into _soulsJar_D. Key
		/// 0 holds the jar limit for the level and key 1 holds the souls-per-jar cap.
		/// </summary>
		e_JARSCOUNT,
		e_SOULS
	}
	
	/// <summary>
	/// Ordinal 0 (duration) and ordinal 1 (cooldown) match the keys that UpgradeSpecialSkillFreeze
	/// writes into _splSkillFreezeProperties_D.
	/// </summary>
	public enum E_SPECIALSKILL_FREEZE_PROPERTY
	{
		e_DURATION,
		e_COOLDOWN
	}
	
	/// <summary>
	/// Ordinal 0 (duration) and ordinal 1 (cooldown) match the keys that
	/// UpgradeSpecialSkillLifeSteal writes into _splSkillLifeStealProperties_D.
	/// </summary>
	public enum E_SPECIALSKILL_LIFESTEAL_PROPERTY
	{
		e_DURATION,
		e_COOLDOWN
	}
	
	/// <summary>
	/// Ordinal 0 (duration) and ordinal 1 (cooldown) match the keys that UpgradeSpecialSkillSheild
	/// writes into _splSkillSheildProperties_D.
	/// </summary>
	public enum E_SPECIALSKILL_SHEILD_PROPERTY
	{
		e_DURATION,
		e_COOLDOWN
	}
	
	/// <summary>
	/// Ordinal 0 (damage) and ordinal 1 (cooldown) match the keys that UpgradeSpecialSkillSpike
	/// writes into _splSkillSpikeProperties_D.
	/// </summary>
	public enum E_SPECIALSKILL_SPIKE_PROPERTY
	{
		e_DAMAGE,
		e_COOLDOWN
	}
	
	/// <summary>
	/// Ordinal 0 (damage) and ordinal 1 (cooldown) match the keys that UpgradeSpecialSkillThunder
	/// writes into _splSkillThunderProperties_D.
	/// </summary>
	public enum E_SPECIALSKILL_THUNDER_PROPERTY
	{
		e_DAMAGE,
		e_COOLDOWN
	}

	/// <summary>
	/// Ordinals match the keys of _meleeWeaponDamage_D. UpgradeMeleeWeaponDamages puts sword damage
	/// at key 0 and bat damage at key 1.
	/// </summary>
	public enum E_MELEEWEAPONSTATE
	{
		e_SWORD,
		e_BASEBALLBAT
	}

	/// <summary>
	/// Ordinals match the keys of _rangeWeaponDamage_D as UpgradeRangeWeaponDamages fills them:
	/// pistol 0, assault rifle 1, shotgun 2.
	/// </summary>
	public enum E_RANGEDWEAPONSTATE
	{
		e_PISTOL,
		e_ASSAULTRIFILE,
		e_SHORTGUN
	}

	/// <summary>
	/// Values are stored per level in _levelObjectiveAtLevel_D. GetLevelObjectiveAtLevel returns
	/// the one for the level currently reported by GlobalVariables.
	/// </summary>
	public enum E_GAME_LEVEL_OBJECTIVE
	{
		e_COLLECT_JARS,
		e_KILL_ENEMIES,
		e_COLLECT_SOULS
	}

	/// <summary>
	/// Five characters, each paired with one of the IsPlayerNLocked flags below. Init always resets
	/// the selection to e_PLAYER_ONE.
	/// </summary>
	public enum E_SELECTED_PLAYER
	{
		e_PLAYER_ONE,
		e_PLAYER_TWO,
		e_PLAYER_THREE,
		e_PLAYER_FOUR,
		e_PLAYER_FIVE
	}

	/// <summary>
	/// Ordinals match the keys of the three *_Stats_D dictionaries: 0 health, 1 damage, 2 souls.
	/// This is the order in which the Update...AtLevel methods write them.
	/// </summary>
	public enum E_AI_STATS
	{
		e_HEALTH,
		e_DAMAGE,
		e_SOULS
	}

	/// <summary>
	/// Init resets this to e_PLAYER_ONE. No method in this class saves or loads it.
	/// </summary>
	public E_SELECTED_PLAYER _selectedPlayer;

	public E_GAME_LEVEL_OBJECTIVE _currentLevelObjective;
	/// <summary>
	/// Maps level numbers 1 to 15 to an objective. Levels above 15 are folded back into this range
	/// by GetLevelInRange before the lookup, so the keys never need to go past 15.
	/// </summary>
	public Dictionary<int, E_GAME_LEVEL_OBJECTIVE> _levelObjectiveAtLevel_D;

	/// <summary>
	/// Per-level progress counters for the three objectives. ResetAtLevel sets all three back to
	/// zero.
	/// </summary>
	public int _enemiesKilledAtLevel;
	
	/// <summary>
	/// Kill target per level, read by GetLevelObjectiveEnemiesAtLevel. Beyond level 15, the target
	/// grows from the level-15 entry instead of reading a row.
	/// </summary>
	public Dictionary<int, int> _levelObjectiveKillEnemies_D;
	
	public int _JarsCollectedAtLevel;

	/// <summary>
	/// Jar target per level. From level 16 onwards, GetLevelObjectiveJarsAtLevel keeps returning
	/// the level-15 entry.
	/// </summary>
	public Dictionary<int, int> _levelObjectiveCollectJars_D;

	public int _soulsCollectedAtLevel;
	
	/// <summary>
	/// Soul target per level. Beyond level 15, GetLevelObjectiveSoulsAtLevel adds 25 per extra
	/// level to the level-15 entry.
	/// </summary>
	public Dictionary<int, int> _levelObjectiveCollectSouls_D;

    //@@ --- These dictionaries holds all the data about enemies on different level
	public Dictionary<int, int> _meleeAI_Stats_D; // used by gameplay manager updates state at current level
	
	/// <summary>
	/// Private per-level tables for the melee enemy: health, damage and souls. Health and damage
	/// are keyed 1 to 16, souls 1 to 15. UpdateMeleeAIStatsAtLevel copies one row from each into
	/// _meleeAI_Stats_D.
	/// </summary>
	private Dictionary<int, int> _meleeAIHealthAtLevel_D;

	private Dictionary<int, int> _meleeAIDamageAtLevel_D;

	private Dictionary<int, int> _meleeAISoulsAtLevel_D;


    /// <summary>
    /// Current-level values for the ranged enemy, keyed 0 health, 1 damage, 2 souls. It starts at
    /// 10, 1 and 1 until UpdateRangedAIStatsAtLevel overwrites it.
    /// </summary>
    public Dictionary<int, int> _rangedAI_Stats_D;  // used by gameplay manager updates state at current level

	/// <summary>
	/// Private per-level tables for the ranged enemy. UpdateRangedAIStatsAtLevel reads them
	/// directly for levels below 16 and reads only the level-15 row beyond that.
	/// </summary>
	private Dictionary<int, int> _rangedAIHealthAtLevel_D;

	private Dictionary<int, int> _rangedAIDamageAtLevel_D;

	private Dictionary<int, int> _rangedAISoulsAtLevel_D;


    /// <summary>
    /// Current-level values for the bloated enemy, keyed 0 health, 1 damage, 2 souls. It starts at
    /// 100, 15 and 5 until UpdatedBloatedAIStatsAtLevel overwrites it.
    /// </summary>
    public Dictionary<int, int> _bloatedAI_Stats_D; // used by gameplay manager updates state at current level

	/// <summary>
	/// Private per-level tables for the bloated enemy. UpdatedBloatedAIStatsAtLevel copies from
	/// these, and past level 15 it extrapolates from row 15.
	/// </summary>
	private Dictionary<int, int> _bloatedAIHealthAtLevel_D;

	private Dictionary<int, int> _bloatedAIDamageAtLevel_D;

	private Dictionary<int, int> _bloatedAISoulsAtLevel_D;

    /// <summary>
    /// Public per-level value keyed 1 to 15. It is 3 for levels 1 to 6 and 5 from level 7 onwards.
    /// </summary>
    public Dictionary<int, int> _bloatedAILimitAtLevel_D;


    /// <summary>
    /// Current-level jar values: key 0 starts at 1 and key 1 at 10. UpdatedSoulJarsAtLevel replaces
    /// them from the two tables below.
    /// </summary>
    public Dictionary<int, int> _soulsJar_D; // used by gameplay manager updates state at current level

	/// <summary>
	/// Both jar tables are read through GetLevelInRange, so they wrap around instead of
	/// extrapolating. Level 16 reads row 1 and level 30 reads row 15.
	/// </summary>
	private Dictionary<int, int> _SoulsJarLimitAtLevel_D;

	private Dictionary<int, int> _maxSoulsInJarAtLevel_D;

	/// <summary>
	/// Active melee damage, with key 0 for the sword and key 1 for the bat. It starts at 45 and
	/// 165, and UpgradeMeleeWeaponDamages rewrites it from the upgrade tables.
	/// </summary>
	public Dictionary<int, int> _meleeWeaponDamage_D;

	//@@ --- All the data members holding the properties of melee and ranged weapons
	public bool IsSwordAcquired;

	/// <summary>
	/// Tier index from 0 to 5 into _swordUpgrades_D. It is saved and loaded under the key
	/// "SwordUpgrade".
	/// </summary>
	public int _swordUpgradeValue;
	
	/// <summary>
	/// Maps tier to damage: 165 at tier 0 up to 300 at tier 5. Any index outside 0 to 5 makes the
	/// lookup in UpgradeMeleeWeaponDamages throw KeyNotFoundException.
	/// </summary>
	private Dictionary<int, int> _swordUpgrades_D;



	/// <summary>
	/// This flag has no save or load pair in this class. Init sets it to true on every start, so
	/// the bat is always owned.
	/// </summary>
	public bool IsBatAcquired;
	
	/// <summary>
	/// Tier index from 0 to 5 into _batUpgrades_D. It is saved and loaded under "BatUpgrade", and
	/// InitializeVariables resets it to zero.
	/// </summary>
	public int _batUpgradeValue;
	
	/// <summary>
	/// Maps tier to bat damage: 25 at tier 0 rising to 150 at tier 5.
	/// </summary>
	private Dictionary<int, int> _batUpgrades_D;



	/// <summary>
	/// Active ranged damage: key 0 pistol, key 1 assault rifle, key 2 shotgun. It starts at 50, 35
	/// and 150 until UpgradeRangeWeaponDamages rewrites it.
	/// </summary>
	public Dictionary<int, int> _rangeWeaponDamage_D;

	/// <summary>
	/// Like IsBatAcquired, this has no save or load pair here, and Init sets it to true on every
	/// start.
	/// </summary>
	public bool IsPistolAcquired;
	
	/// <summary>
	/// Tier index from 0 to 5 into _pistolUpgrades_D, persisted under "PistolUpgrade".
	/// </summary>
	public int _pistolUpgradeValue;
	
	private Dictionary<int, int> _pistolUpgrades_D;



	/// <summary>
	/// Stored as the string "true" or "false" under the key "IsAssaultRifileAcquired". When merged
	/// with server data, a server "true" wins.
	/// </summary>
	public bool IsAssaultRifileAcquired;
	
	/// <summary>
	/// Tier index from 0 to 5. It is persisted under "AssualtRifleUpgrade", and that key spelling
	/// must stay the same in both the save and the load methods.
	/// </summary>
	public int _assaultRifileUpgradeValue;
	
	private Dictionary<int, int> _assaultRifileUpgrades_D;

	/// <summary>
	/// Persisted as "true" or "false" under "IsShortGunAcquired". It is merged the same way as the
	/// other ownership flags.
	/// </summary>
	public bool IsShortGunAcquired;
	/// <summary>
	/// Tier index from 0 to 5 into _shotGunUpgrades_D, persisted under "ShortGunUpgrade".
	/// </summary>
	public int _shotGunUpgradeValue;
	/// <summary>
	/// Maps tier to shotgun damage: 150 at tier 0 up to 900 at tier 5.
	/// </summary>
	private Dictionary<int, int> _shotGunUpgrades_D;



    #region Special_Skills_Struct
	/// <summary>
	/// Current spike values: key 0 is damage and key 1 is cooldown. They start at 30 and 120 until
	/// UpgradeSpecialSkillSpike copies rows from the two tables below.
	/// </summary>
	public Dictionary<int, int> _splSkillSpikeProperties_D;
	//@@ --- This dictionary keeps the value of spike skill damage done.
	public int _splSkillSpikeDamageUpgradeValue;
	/// <summary>
	/// The tier index for this table is _splSkillGenericValue, not the spike-specific field above
	/// it. All five skill Upgrade methods read the two shared tiers, _splSkillGenericValue and
	/// _splSkillCoolDownValue.
	/// </summary>
	private Dictionary<int, int> _splSkillSpikeDamageUpgrades_D;

	//@@ --- Holds the value of spike skill cooldown.
	public int _splSkillSpikeCooldownValue;
	/// <summary>
	/// Cooldown by tier, falling from 120 at tier 0 to 50 at tier 5. It is indexed by the shared
	/// _splSkillCoolDownValue.
	/// </summary>
	private Dictionary<int, int> _splSkillSpikeCooldownUpgrades_D;

	//@@ --- This dictionary holds the thunder damage values
	public Dictionary<int, int> _splSkillThunderProperties_D;
	public int _splSkillThunderDamageUpgradeValue;
	/// <summary>
	/// Thunder damage by tier, with the same numbers as spike: 200 at tier 0 up to 1200 at tier 5.
	/// It is indexed by _splSkillGenericValue.
	/// </summary>
	private Dictionary<int, int> _splSkillThunderDamageUpgrades_D;
	
	public int _splSkillThunderCooldownValue;
	private Dictionary<int, int> _splSkillThunderCooldownUpgrades_D;

	//@@ --- This dictionary holds the sheild skilll duration and cool down values to upgrade
	public Dictionary<int, int> _splSkillSheildProperties_D;
	public int _splSkillSheildDurationUpgradeValue;
	/// <summary>
	/// Shield duration by tier, read with _splSkillGenericValue. It holds 10 at tier 0, and tier 3
	/// gives 25.
	/// </summary>
	private Dictionary<int, int> _splSkillSheildDurationUpgrades_D;
	
	public int _splSkillSheildCooldownValue;
	private Dictionary<int, int> _splSkillSheildCooldownUpgrades_D;

	//@@ --- This dictionary holds life steal properties value to be upgraded
	public Dictionary<int, int> _splSkillLifeStealProperties_D;
	public int _splSkillLifeStealDurationUpgradeValue;
	/// <summary>
	/// Life-steal duration by tier, indexed like the other skills by the shared generic tier. The
	/// table has the same six values as the shield and freeze tables.
	/// </summary>
	private Dictionary<int, int> _splSkillLifeStealDurationUpgrades_D;
	
	public int _splSkillLifeStealCooldownValue;
	private Dictionary<int, int> _splSkillLifeStealCooldownUpgrades_D;

	//@@ --- This dictionary holds the freeze skill properties values so tha they can be upgraded
	public Dictionary<int, int> _splSkillFreezeProperties_D;
	/// <summary>
	/// The freeze-specific tier fields are not read by UpgradeSpecialSkillFreeze, which uses the
	/// two shared skill tiers instead.
	/// </summary>
	public int _splSkillFreezeDurationUpgradeValue;
	private Dictionary<int, int> _splSkillFreezeDurationUpgrades_D;
	
	public int _splSkillFreezeCooldownValue;
	private Dictionary<int, int> _splSkillFreezeCooldownUpgrades_D;
	#endregion

	//@@ --- This dictionary has player health upgrades at different levels
	public int _playerHealthUpgradedValue;
	/// <summary>
	/// Maps tier to player health: 70 at tier 0 up to 1000 at tier 5. UpgradePlayerHealth applies
	/// it to GlobalVariables; UpdateUpgrades does not.
	/// </summary>
	public Dictionary<int, int> _playerHealthUpgrades_D;


	//@@ --- Cool down improvement values on difference level
	public int _splSkillCoolDownValue;

	//@@ ---  This is used to upgrade many generic values depending on the requirement
	public int _splSkillGenericValue;

	//@@ --- Holds the health potion count.
	public int _playerHealthPotion;

	//@@ --- These variables are set by respective even handlers on change weapons
	public E_MELEEWEAPONSTATE _playerMeleeWeapon;

	/// <summary>
	/// Init resets this to e_PISTOL. SetPlayerRangedWeapon changes it, and nothing in this class
	/// persists it.
	/// </summary>
	public E_RANGEDWEAPONSTATE _playerRangedWeapon;

	//@@ --- Keeps track of all the stats achieved at game play
	public int _soulsCollectedAtGame;
	
	/// <summary>
	/// Saved under "SoulsCollected". The one-time server merge keeps the larger of the local and
	/// server counts for the same user.
	/// </summary>
	public int _soulsCollectedTotal;
	
	public int _skullsCollected;
	
	/// <summary>
	/// Starts at 1 and is saved under "HighestLevelPlayed". The per-level tables are driven by
	/// GlobalVariables.GetSavedLevelPlayed, not by this field.
	/// </summary>
	public int _highestLevelPlayed;
	
	/// <summary>
	/// Player 1 keeps the default false while the constructor locks players 2 to 5. All five are
	/// persisted as "true"/"false" strings.
	/// </summary>
	public bool IsPlayer1Locked;
	public bool IsPlayer2Locked;
	public bool IsPlayer3Locked;
	public bool IsPlayer4Locked;
	public bool IsPlayer5Locked;
	/// <summary>
	/// When read from PlayerPrefs, this flag is mirrored into GCInfo.removeAds as 1 or 0.
	/// </summary>
	public bool IsAdsActive;

	/// <summary>
	/// Written by SaveGameHighScore and read by GetSavedGameHighScore. It is not part of the
	/// SaveData sequence.
	/// </summary>
	public int _gameHighScore;
	
	public int _scoreAtGame;

	// mobile related varibles.

	private Dictionary<string, string> _serverSaveData_D;
	/// <summary>
	/// Replaced in Init by the inAppDetails dictionary from GCUserDetails. It may be null, and
	/// every getter checks for null before reading it.
	/// </summary>
	private Dictionary<string, string> _serverReciveData_D;
	/// <summary>
	/// Init sets this to false and the end of OnLoad sets it to true. While it is false, each
	/// getter merges its key from _serverReciveData_D, so the server data is applied once per Init.
	/// </summary>
	private bool IsServerDataReceived;
	/// <summary>
	/// Holds the name last stored under the PlayerPrefs key "UserName". The getters trust local
	/// PlayerPrefs values only when this equals _userNameServer.
	/// </summary>
	public string _userNameLocal;
	/// <summary>
	/// Comes from the GCUserDetails login name when logged in; otherwise it falls back to
	/// _userNameLocal in LoadSavedUserName.
	/// </summary>
	public string _userNameServer;

	#endregion

	/// <summary>
	/// The constructor is private, so GetInstance is the only way to create the object. Each table
	/// is filled with Dictionary.Add, which would throw on a repeated key. The constructor ends by
	/// calling Start, so construction also runs Init, reads GCUserDetails and loads every saved
	/// value.
	/// </summary>
	private StatsManager ()
	{
        //@@ --- To host 15 playable levels
		
		_levelObjectiveAtLevel_D = new Dictionary<int, E_GAME_LEVEL_OBJECTIVE> ();
		_levelObjectiveAtLevel_D.Add (1, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS); //Collects Jars
		_levelObjectiveAtLevel_D.Add (2, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS); //Collects Jars
		_levelObjectiveAtLevel_D.Add (3, E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES); //Kill Enemies
		_levelObjectiveAtLevel_D.Add (4, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS); //Collects Jars
		_levelObjectiveAtLevel_D.Add (5, E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES); // Kill Enemies
		_levelObjectiveAtLevel_D.Add (6, E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES); // Kill Enemies
		_levelObjectiveAtLevel_D.Add (7, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS); // Collect Soul
		_levelObjectiveAtLevel_D.Add (8, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS); // Collect Soul
		_levelObjectiveAtLevel_D.Add (9, E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES); // kill Enemies
		_levelObjectiveAtLevel_D.Add (10, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS); //Collects Jars
		_levelObjectiveAtLevel_D.Add (11, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS); // Collect Soul
		_levelObjectiveAtLevel_D.Add (12, E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES); // kill Enemies
		_levelObjectiveAtLevel_D.Add (13, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS); // Collect Soul
		_levelObjectiveAtLevel_D.Add (14, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS); // Collect Soul
		_levelObjectiveAtLevel_D.Add (15, E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS); //Collects Jars
		
		_levelObjectiveKillEnemies_D = new Dictionary<int, int>();
		// Kill targets: 35 for levels 1 to 6 and 60 for levels 7 to 15.
		_levelObjectiveKillEnemies_D.Add(1,35);
		_levelObjectiveKillEnemies_D.Add (2, 35);
		_levelObjectiveKillEnemies_D.Add (3, 35);
		_levelObjectiveKillEnemies_D.Add (4, 35);
		_levelObjectiveKillEnemies_D.Add (5, 35);
		_levelObjectiveKillEnemies_D.Add (6, 35);
		_levelObjectiveKillEnemies_D.Add (7, 60);
		_levelObjectiveKillEnemies_D.Add (8, 60);
		_levelObjectiveKillEnemies_D.Add (9, 60);
		_levelObjectiveKillEnemies_D.Add (10, 60);
		_levelObjectiveKillEnemies_D.Add (11, 60);
		_levelObjectiveKillEnemies_D.Add (12, 60);
		_levelObjectiveKillEnemies_D.Add (13, 60);
		_levelObjectiveKillEnemies_D.Add (14, 60);
		_levelObjectiveKillEnemies_D.Add (15, 60);
		
		_levelObjectiveCollectJars_D = new Dictionary<int, int>();
		// Jar targets: 3 for levels 1 to 6 and 5 for levels 7 to 15.
		_levelObjectiveCollectJars_D.Add(1,3);
		_levelObjectiveCollectJars_D.Add (2, 3);
		_levelObjectiveCollectJars_D.Add (3, 3);
		_levelObjectiveCollectJars_D.Add (4, 3);
		_levelObjectiveCollectJars_D.Add (5, 3);
		_levelObjectiveCollectJars_D.Add (6, 3);
		_levelObjectiveCollectJars_D.Add (7, 5);
		_levelObjectiveCollectJars_D.Add (8, 5);
		_levelObjectiveCollectJars_D.Add (9, 5);
		_levelObjectiveCollectJars_D.Add (10, 5);
		_levelObjectiveCollectJars_D.Add (11, 5);
		_levelObjectiveCollectJars_D.Add (12, 5);
		_levelObjectiveCollectJars_D.Add (13, 5);
		_levelObjectiveCollectJars_D.Add (14, 5);
		_levelObjectiveCollectJars_D.Add (15, 5);
		
		_levelObjectiveCollectSouls_D = new Dictionary<int, int>();
		// Soul targets rise steadily from 60 at level 1 to 250 at level 15.
		_levelObjectiveCollectSouls_D.Add(1,60);
		_levelObjectiveCollectSouls_D.Add (2, 70);
		_levelObjectiveCollectSouls_D.Add (3, 80);
		_levelObjectiveCollectSouls_D.Add (4, 90);
		_levelObjectiveCollectSouls_D.Add (5, 100);
		_levelObjectiveCollectSouls_D.Add (6, 120);
		_levelObjectiveCollectSouls_D.Add (7, 135);
		_levelObjectiveCollectSouls_D.Add (8, 150);
		_levelObjectiveCollectSouls_D.Add (9, 165);
		_levelObjectiveCollectSouls_D.Add (10, 180);
		_levelObjectiveCollectSouls_D.Add (11, 200);
		_levelObjectiveCollectSouls_D.Add (12, 220);
		_levelObjectiveCollectSouls_D.Add (13, 230);
		_levelObjectiveCollectSouls_D.Add (14, 240);
		_levelObjectiveCollectSouls_D.Add (15, 250);

        _meleeAI_Stats_D = new Dictionary<int, int>();
		// Starting melee values before any level update: 12 health, 3 damage, 2 souls.
		_meleeAI_Stats_D.Add(0,12);
		_meleeAI_Stats_D.Add (1, 3);
		_meleeAI_Stats_D.Add (2, 2);
		
		_meleeAIHealthAtLevel_D = new Dictionary<int, int>();
		// Melee health per level, from 60 at level 1 to 900 at level 16.
		_meleeAIHealthAtLevel_D.Add(1,60);
		_meleeAIHealthAtLevel_D.Add (2, 80);
		_meleeAIHealthAtLevel_D.Add (3, 110);
		_meleeAIHealthAtLevel_D.Add (4, 140);
		_meleeAIHealthAtLevel_D.Add (5, 220);
		_meleeAIHealthAtLevel_D.Add (6, 300);
		_meleeAIHealthAtLevel_D.Add (7, 360);
		_meleeAIHealthAtLevel_D.Add (8, 430);
		_meleeAIHealthAtLevel_D.Add (9, 470);
		_meleeAIHealthAtLevel_D.Add (10, 510);
		_meleeAIHealthAtLevel_D.Add (11, 570);
		_meleeAIHealthAtLevel_D.Add (12, 600);
		_meleeAIHealthAtLevel_D.Add (13, 750);
		_meleeAIHealthAtLevel_D.Add (14, 800);
		_meleeAIHealthAtLevel_D.Add (15, 860);
		_meleeAIHealthAtLevel_D.Add (16, 900);
		
		
		_meleeAIDamageAtLevel_D = new Dictionary<int, int>();
		// Melee damage per level, from 2 at level 1 to 55 at level 16.
		_meleeAIDamageAtLevel_D.Add(1,2);
		_meleeAIDamageAtLevel_D.Add (2, 2);
		_meleeAIDamageAtLevel_D.Add (3, 10);
		_meleeAIDamageAtLevel_D.Add (4, 10);
		_meleeAIDamageAtLevel_D.Add (5, 10);
		_meleeAIDamageAtLevel_D.Add (6, 10);
		_meleeAIDamageAtLevel_D.Add (7, 16);
		_meleeAIDamageAtLevel_D.Add (8, 18);
		_meleeAIDamageAtLevel_D.Add (9, 20);
		_meleeAIDamageAtLevel_D.Add (10, 25);
		_meleeAIDamageAtLevel_D.Add (11, 25);
		_meleeAIDamageAtLevel_D.Add (12, 28);
		_meleeAIDamageAtLevel_D.Add (13, 40);
		_meleeAIDamageAtLevel_D.Add (14, 45);
		_meleeAIDamageAtLevel_D.Add (15, 49);
		_meleeAIDamageAtLevel_D.Add (16, 55);
		
		_meleeAISoulsAtLevel_D = new Dictionary<int, int>();
		// Melee souls per level, keyed 1 to 15, rising from 2 to 5.
		_meleeAISoulsAtLevel_D.Add(1,2);
		_meleeAISoulsAtLevel_D.Add (2, 3);
		_meleeAISoulsAtLevel_D.Add (3, 3);
		_meleeAISoulsAtLevel_D.Add (4, 4);
		_meleeAISoulsAtLevel_D.Add (5, 4);
		_meleeAISoulsAtLevel_D.Add (6, 4);
		_meleeAISoulsAtLevel_D.Add (7, 4);
		_meleeAISoulsAtLevel_D.Add (8, 4);
		_meleeAISoulsAtLevel_D.Add (9, 4);
		_meleeAISoulsAtLevel_D.Add (10, 4);
		_meleeAISoulsAtLevel_D.Add (11, 5);
		_meleeAISoulsAtLevel_D.Add (12, 5);
		_meleeAISoulsAtLevel_D.Add (13, 5);
		_meleeAISoulsAtLevel_D.Add (14, 5);
		_meleeAISoulsAtLevel_D.Add (15, 5);
		

        _rangedAI_Stats_D = new Dictionary<int, int>();
		// Starting ranged values before any level update: 10 health, 1 damage, 1 soul.
		_rangedAI_Stats_D.Add(0,10);
		_rangedAI_Stats_D.Add (1, 1);
		_rangedAI_Stats_D.Add (2, 1);

		_rangedAIHealthAtLevel_D = new Dictionary<int, int>();
		// Ranged health per level, from 30 at level 1 to 625 at level 16.
		_rangedAIHealthAtLevel_D.Add(1,30);
		_rangedAIHealthAtLevel_D.Add (2, 50);
		_rangedAIHealthAtLevel_D.Add (3, 100);
		_rangedAIHealthAtLevel_D.Add (4, 150);
		_rangedAIHealthAtLevel_D.Add (5, 175);
		_rangedAIHealthAtLevel_D.Add (6, 200);
		_rangedAIHealthAtLevel_D.Add (7, 250);
		_rangedAIHealthAtLevel_D.Add (8, 300);
		_rangedAIHealthAtLevel_D.Add (9, 325);
		_rangedAIHealthAtLevel_D.Add (10, 375);
		_rangedAIHealthAtLevel_D.Add (11, 400);
		_rangedAIHealthAtLevel_D.Add (12, 500);
		_rangedAIHealthAtLevel_D.Add (13, 550);
		_rangedAIHealthAtLevel_D.Add (14, 575);
		_rangedAIHealthAtLevel_D.Add (15, 600);
		_rangedAIHealthAtLevel_D.Add (16, 625);

		_rangedAIDamageAtLevel_D = new Dictionary<int, int>();
		// Ranged damage per level, from 4 at level 1 to 44 at level 16.
		_rangedAIDamageAtLevel_D.Add(1,4);
		_rangedAIDamageAtLevel_D.Add (2, 4);
		_rangedAIDamageAtLevel_D.Add (3, 7);
		_rangedAIDamageAtLevel_D.Add (4, 10);
		_rangedAIDamageAtLevel_D.Add (5, 12);
		_rangedAIDamageAtLevel_D.Add (6, 14);
		_rangedAIDamageAtLevel_D.Add (7, 18);
		_rangedAIDamageAtLevel_D.Add (8, 23);
		_rangedAIDamageAtLevel_D.Add (9, 26);
		_rangedAIDamageAtLevel_D.Add (10, 30);
		_rangedAIDamageAtLevel_D.Add (11, 31);
		_rangedAIDamageAtLevel_D.Add (12, 32);
		_rangedAIDamageAtLevel_D.Add (13, 34);
		_rangedAIDamageAtLevel_D.Add (14, 40);
		_rangedAIDamageAtLevel_D.Add (15, 42);
		_rangedAIDamageAtLevel_D.Add (16, 44);
		
		_rangedAISoulsAtLevel_D = new Dictionary<int, int>();
		// Ranged souls per level, keyed 1 to 15, rising from 2 to 4.
		_rangedAISoulsAtLevel_D.Add(1,2);
		_rangedAISoulsAtLevel_D.Add (2, 2);
		_rangedAISoulsAtLevel_D.Add (3, 2);
		_rangedAISoulsAtLevel_D.Add (4, 2);
		_rangedAISoulsAtLevel_D.Add (5, 3);
		_rangedAISoulsAtLevel_D.Add (6, 3);
		_rangedAISoulsAtLevel_D.Add (7, 3);
		_rangedAISoulsAtLevel_D.Add (8, 3);
		_rangedAISoulsAtLevel_D.Add (9, 3);
		_rangedAISoulsAtLevel_D.Add (10, 4);
     	_rangedAISoulsAtLevel_D.Add (11, 4);
		_rangedAISoulsAtLevel_D.Add (12, 4);
		_rangedAISoulsAtLevel_D.Add (13, 4);
		_rangedAISoulsAtLevel_D.Add (14, 4);
		_rangedAISoulsAtLevel_D.Add (15, 4);
		
        _bloatedAI_Stats_D = new Dictionary<int, int>();
		// Starting bloated values before any level update: 100 health, 15 damage, 5 souls.
		_bloatedAI_Stats_D.Add(0,100);
		_bloatedAI_Stats_D.Add (1, 15);
		_bloatedAI_Stats_D.Add (2, 5);

		_bloatedAIHealthAtLevel_D = new Dictionary<int, int>();
		// Bloated health per level, keyed 1 to 16, topping out at 500 from level 12.
		_bloatedAIHealthAtLevel_D.Add(1,100);
		_bloatedAIHealthAtLevel_D.Add (2, 100);
		_bloatedAIHealthAtLevel_D.Add (3, 250);
		_bloatedAIHealthAtLevel_D.Add (4, 225);
		_bloatedAIHealthAtLevel_D.Add (5, 250);
		_bloatedAIHealthAtLevel_D.Add (6, 275);
		_bloatedAIHealthAtLevel_D.Add (7, 300);
		_bloatedAIHealthAtLevel_D.Add (8, 325);
		_bloatedAIHealthAtLevel_D.Add (9, 350);
		_bloatedAIHealthAtLevel_D.Add (10, 400);
		_bloatedAIHealthAtLevel_D.Add (11, 450);
		_bloatedAIHealthAtLevel_D.Add (12, 500);
		_bloatedAIHealthAtLevel_D.Add (13, 500);
		_bloatedAIHealthAtLevel_D.Add (14, 500);
		_bloatedAIHealthAtLevel_D.Add (15, 500);
		_bloatedAIHealthAtLevel_D.Add (16, 500);
		
		_bloatedAIDamageAtLevel_D = new Dictionary<int, int>();
		// Bloated damage per level, keyed 1 to 15, from 10 up to 75.
		_bloatedAIDamageAtLevel_D.Add(1,10);
		_bloatedAIDamageAtLevel_D.Add (2, 15);
		_bloatedAIDamageAtLevel_D.Add (3, 20);
		_bloatedAIDamageAtLevel_D.Add (4, 22);
		_bloatedAIDamageAtLevel_D.Add (5, 25);
		_bloatedAIDamageAtLevel_D.Add (6, 30);
		_bloatedAIDamageAtLevel_D.Add (7, 35);
		_bloatedAIDamageAtLevel_D.Add (8, 40);
		_bloatedAIDamageAtLevel_D.Add (9, 45);
		_bloatedAIDamageAtLevel_D.Add (10, 50);
		_bloatedAIDamageAtLevel_D.Add (11, 55);
		_bloatedAIDamageAtLevel_D.Add (12, 60);
		_bloatedAIDamageAtLevel_D.Add (13, 65);
		_bloatedAIDamageAtLevel_D.Add (14, 70);
		_bloatedAIDamageAtLevel_D.Add (15, 75);
		
		_bloatedAISoulsAtLevel_D = new Dictionary<int, int>();
		// Bloated souls per level: 5 for levels 1 to 6, 7 for levels 7 to 10, and 10 for levels 11
		// to 15.
		_bloatedAISoulsAtLevel_D.Add(1,5);
		_bloatedAISoulsAtLevel_D.Add (2, 5);
		_bloatedAISoulsAtLevel_D.Add (3, 5);
		_bloatedAISoulsAtLevel_D.Add (4, 5);
		_bloatedAISoulsAtLevel_D.Add (5, 5);
		_bloatedAISoulsAtLevel_D.Add (6, 5);
		_bloatedAISoulsAtLevel_D.Add (7, 7);
		_bloatedAISoulsAtLevel_D.Add (8, 7);
		_bloatedAISoulsAtLevel_D.Add (9, 7);
		_bloatedAISoulsAtLevel_D.Add (10, 7);
		_bloatedAISoulsAtLevel_D.Add (11, 10);
		_bloatedAISoulsAtLevel_D.Add (12, 10);
		_bloatedAISoulsAtLevel_D.Add (13, 10);
		_bloatedAISoulsAtLevel_D.Add (14, 10);
		_bloatedAISoulsAtLevel_D.Add (15, 10);
		
		_bloatedAILimitAtLevel_D = new Dictionary<int, int>();
		// Values 3 for levels 1 to 6 and 5 for levels 7 to 15.
		_bloatedAILimitAtLevel_D.Add(1,3);
		_bloatedAILimitAtLevel_D.Add (2, 3);
		_bloatedAILimitAtLevel_D.Add (3, 3);
		_bloatedAILimitAtLevel_D.Add (4, 3);
		_bloatedAILimitAtLevel_D.Add (5, 3);
		_bloatedAILimitAtLevel_D.Add (6, 3);
		_bloatedAILimitAtLevel_D.Add (7, 5);
		_bloatedAILimitAtLevel_D.Add (8, 5);
		_bloatedAILimitAtLevel_D.Add (9, 5);
		_bloatedAILimitAtLevel_D.Add (10, 5);
		_bloatedAILimitAtLevel_D.Add (11, 5);
		_bloatedAILimitAtLevel_D.Add (12, 5);
		_bloatedAILimitAtLevel_D.Add (13, 5);
		_bloatedAILimitAtLevel_D.Add (14, 5);
		_bloatedAILimitAtLevel_D.Add (15, 5);
		
		_soulsJar_D = new Dictionary<int, int>();
		// Starting jar values before UpdatedSoulJarsAtLevel runs: 1 jar and 10 souls.
		_soulsJar_D.Add(0,1);
		_soulsJar_D.Add (1, 10);
		
		_SoulsJarLimitAtLevel_D = new Dictionary<int, int>();
		// Jar limit per level: 1 for levels 1 to 6 and 3 for levels 7 to 15.
		_SoulsJarLimitAtLevel_D.Add(1,1);
		_SoulsJarLimitAtLevel_D.Add (2, 1);
		_SoulsJarLimitAtLevel_D.Add (3, 1);
		_SoulsJarLimitAtLevel_D.Add (4, 1);
		_SoulsJarLimitAtLevel_D.Add (5, 1);
		_SoulsJarLimitAtLevel_D.Add (6, 1);
		_SoulsJarLimitAtLevel_D.Add (7, 3);
		_SoulsJarLimitAtLevel_D.Add (8, 3);
		_SoulsJarLimitAtLevel_D.Add (9, 3);
		_SoulsJarLimitAtLevel_D.Add (10, 3);
		_SoulsJarLimitAtLevel_D.Add (11, 3);
		_SoulsJarLimitAtLevel_D.Add (12, 3);
		_SoulsJarLimitAtLevel_D.Add (13, 3);
		_SoulsJarLimitAtLevel_D.Add (14, 3);
		_SoulsJarLimitAtLevel_D.Add (15, 3);
		
		_maxSoulsInJarAtLevel_D = new Dictionary<int, int>();
		// Souls-per-jar cap per level: 25 up to level 8, 40 for levels 9 to 11, and 50 for levels
		// 12 to 15.
		_maxSoulsInJarAtLevel_D.Add(1,25);
		_maxSoulsInJarAtLevel_D.Add (2, 25);
		_maxSoulsInJarAtLevel_D.Add (3, 25);
		_maxSoulsInJarAtLevel_D.Add (4, 25);
		_maxSoulsInJarAtLevel_D.Add (5, 25);
		_maxSoulsInJarAtLevel_D.Add (6, 25);
		_maxSoulsInJarAtLevel_D.Add (7, 25);
		_maxSoulsInJarAtLevel_D.Add (8, 25);
		_maxSoulsInJarAtLevel_D.Add (9, 40);
		_maxSoulsInJarAtLevel_D.Add (10, 40);
		_maxSoulsInJarAtLevel_D.Add (11, 40);
		_maxSoulsInJarAtLevel_D.Add (12, 50);
		_maxSoulsInJarAtLevel_D.Add (13, 50);
		_maxSoulsInJarAtLevel_D.Add (14, 50);
		_maxSoulsInJarAtLevel_D.Add (15, 50);
		
        _meleeWeaponDamage_D = new Dictionary<int, int>();
		// Starting melee damage (sword 45, bat 165) until UpgradeMeleeWeaponDamages replaces both
		// from the tier tables.
		_meleeWeaponDamage_D.Add(0,45);
       	_meleeWeaponDamage_D.Add (1, 165);
		
		_swordUpgrades_D = new Dictionary<int, int>();
		// Sword tiers 0 to 5. Tier 0 already matches the starting bat value of 165 at key 1, not
		// the sword value of 45.
		_swordUpgrades_D.Add(0,165);
		_swordUpgrades_D.Add (1, 185);
		_swordUpgrades_D.Add (2, 200);
		_swordUpgrades_D.Add (3, 225);
		_swordUpgrades_D.Add (4, 250);
		_swordUpgrades_D.Add (5, 300);
		
		_batUpgrades_D = new Dictionary<int, int>();
		_batUpgrades_D.Add(0,25);
		_batUpgrades_D.Add (1, 45);
		_batUpgrades_D.Add (2, 65);
		_batUpgrades_D.Add (3, 90);
		_batUpgrades_D.Add (4, 125);
		_batUpgrades_D.Add (5, 150);
		
        _rangeWeaponDamage_D = new Dictionary<int, int>();
		// Starting ranged damage (pistol 50, rifle 35, shotgun 150) until
		// UpgradeRangeWeaponDamages replaces them.
		_rangeWeaponDamage_D.Add(0,50);
		_rangeWeaponDamage_D.Add (1, 35);
		_rangeWeaponDamage_D.Add (2, 150);

		//--- default damage for pistol
        _pistolUpgrades_D = new Dictionary<int, int>();
		// Pistol damage by tier: 25 at tier 0 up to 105 at tier 5.
		_pistolUpgrades_D.Add(0,25);
		_pistolUpgrades_D.Add (1, 45);
		_pistolUpgrades_D.Add (2, 60);
		_pistolUpgrades_D.Add (3, 75);
		_pistolUpgrades_D.Add (4, 85);
		_pistolUpgrades_D.Add (5, 105);
		
		//--- default damage for ash rifle
        _assaultRifileUpgrades_D = new Dictionary<int, int>();

		// Assault rifle damage by tier: 30 at tier 0 up to 150 at tier 5.
		_assaultRifileUpgrades_D.Add(0,30);
		_assaultRifileUpgrades_D.Add (1, 50);
		_assaultRifileUpgrades_D.Add (2, 75);
		_assaultRifileUpgrades_D.Add (3, 100);
		_assaultRifileUpgrades_D.Add (4, 125);
		_assaultRifileUpgrades_D.Add (5, 150);
		
        _shotGunUpgrades_D = new Dictionary<int, int>(); 

		// Shotgun damage by tier, growing fastest of the three ranged weapons: 150 at tier 0 to
		// 900 at tier 5.
		_shotGunUpgrades_D.Add(0,150);
		_shotGunUpgrades_D.Add (1, 250);
		_shotGunUpgrades_D.Add (2, 350);
		_shotGunUpgrades_D.Add (3, 500);
		_shotGunUpgrades_D.Add (4, 750);
		_shotGunUpgrades_D.Add (5, 900);
		
		_splSkillSpikeProperties_D = new Dictionary<int, int>();
		// Starting spike values: 30 damage and 120 cooldown.
		_splSkillSpikeProperties_D.Add(0,30);
		_splSkillSpikeProperties_D.Add (1, 120);
		
		_splSkillSpikeDamageUpgrades_D = new Dictionary<int, int>();
		// Spike damage by generic tier. For example, tier 4 gives 1000.
		_splSkillSpikeDamageUpgrades_D.Add(0,200);
		_splSkillSpikeDamageUpgrades_D.Add (1, 300);
		_splSkillSpikeDamageUpgrades_D.Add (2, 450);
		_splSkillSpikeDamageUpgrades_D.Add (3, 600);
		_splSkillSpikeDamageUpgrades_D.Add (4, 1000);
		_splSkillSpikeDamageUpgrades_D.Add (5, 1200);
		
		_splSkillSpikeCooldownUpgrades_D = new Dictionary<int, int>();
		// Spike cooldown by cooldown tier. For example, tier 2 gives 85.
		_splSkillSpikeCooldownUpgrades_D.Add(0,120);
		_splSkillSpikeCooldownUpgrades_D.Add (1, 105);
		_splSkillSpikeCooldownUpgrades_D.Add (2, 85);
		_splSkillSpikeCooldownUpgrades_D.Add (3, 70);
		_splSkillSpikeCooldownUpgrades_D.Add (4, 60);
		_splSkillSpikeCooldownUpgrades_D.Add (5, 50);
		

		_splSkillThunderProperties_D = new Dictionary<int, int>();
		// Starting thunder values: 30 damage and 120 cooldown, the same as spike.
		_splSkillThunderProperties_D.Add(0,30);
		_splSkillThunderProperties_D.Add (1, 120);
		
		_splSkillThunderDamageUpgrades_D = new Dictionary<int, int>();
		_splSkillThunderDamageUpgrades_D.Add(0,200);
		_splSkillThunderDamageUpgrades_D.Add (1, 300);
		_splSkillThunderDamageUpgrades_D.Add (2, 450);
		_splSkillThunderDamageUpgrades_D.Add (3, 600);
		_splSkillThunderDamageUpgrades_D.Add (4, 1000);
		_splSkillThunderDamageUpgrades_D.Add (5, 1200);
		
		_splSkillThunderCooldownUpgrades_D = new Dictionary<int, int>();
		_splSkillThunderCooldownUpgrades_D.Add(0,120);
		_splSkillThunderCooldownUpgrades_D.Add (1, 105);
		_splSkillThunderCooldownUpgrades_D.Add (2, 85);
		_splSkillThunderCooldownUpgrades_D.Add (3, 70);
		_splSkillThunderCooldownUpgrades_D.Add (4, 60);
		_splSkillThunderCooldownUpgrades_D.Add (5, 50);
		

		_splSkillSheildProperties_D = new Dictionary<int, int>();
		// Starting shield values: 30 duration and 120 cooldown.
		_splSkillSheildProperties_D.Add(0,30);
		_splSkillSheildProperties_D.Add (1, 120);
		
		_splSkillSheildDurationUpgrades_D = new Dictionary<int, int>();
		// Shield duration by generic tier: 10 at tier 0, rising by 5 per tier to 30 at tier 4,
		// with 25 at tier 5.
		_splSkillSheildDurationUpgrades_D.Add(0,10);
		_splSkillSheildDurationUpgrades_D.Add (1, 15);
		_splSkillSheildDurationUpgrades_D.Add (2, 20);
		_splSkillSheildDurationUpgrades_D.Add (3, 25);
		_splSkillSheildDurationUpgrades_D.Add (4, 30);
		_splSkillSheildDurationUpgrades_D.Add (5, 25);
		
		_splSkillSheildCooldownUpgrades_D = new Dictionary<int, int>();
		_splSkillSheildCooldownUpgrades_D.Add(0,120);
		_splSkillSheildCooldownUpgrades_D.Add (1, 105);
		_splSkillSheildCooldownUpgrades_D.Add (2, 85);
		_splSkillSheildCooldownUpgrades_D.Add (3, 70);
		_splSkillSheildCooldownUpgrades_D.Add (4, 60);
		_splSkillSheildCooldownUpgrades_D.Add (5, 50);
		

		_splSkillLifeStealProperties_D = new Dictionary<int, int>();
		// Starting life-steal values: 10 duration and 120 cooldown.
		_splSkillLifeStealProperties_D.Add(0,10);
		_splSkillLifeStealProperties_D.Add (1, 120);
      
		_splSkillLifeStealDurationUpgrades_D = new Dictionary<int, int>();
		_splSkillLifeStealDurationUpgrades_D.Add(0,10);
		_splSkillLifeStealDurationUpgrades_D.Add (1, 15);
		_splSkillLifeStealDurationUpgrades_D.Add (2, 20);
		_splSkillLifeStealDurationUpgrades_D.Add (3, 25);
		_splSkillLifeStealDurationUpgrades_D.Add (4, 30);
		_splSkillLifeStealDurationUpgrades_D.Add (5, 25);
		
		_splSkillLifeStealCooldownUpgrades_D = new Dictionary<int, int>();
		_splSkillLifeStealCooldownUpgrades_D.Add(0,120);
		_splSkillLifeStealCooldownUpgrades_D.Add (1, 105);
		_splSkillLifeStealCooldownUpgrades_D.Add (2, 85);
		_splSkillLifeStealCooldownUpgrades_D.Add (3, 70);
		_splSkillLifeStealCooldownUpgrades_D.Add (4, 60);
		_splSkillLifeStealCooldownUpgrades_D.Add (5, 50);
		

		// Starting freeze values: 10 duration and 120 cooldown.
		_splSkillFreezeProperties_D = new Dictionary<int, int>();
		_splSkillFreezeProperties_D.Add(0,10);
		_splSkillFreezeProperties_D.Add (1, 120);
		
		_splSkillFreezeDurationUpgrades_D = new Dictionary<int, int>();
		_splSkillFreezeDurationUpgrades_D.Add(0,10);
		_splSkillFreezeDurationUpgrades_D.Add (1, 15);
		_splSkillFreezeDurationUpgrades_D.Add (2, 20);
		_splSkillFreezeDurationUpgrades_D.Add (3, 25);
		_splSkillFreezeDurationUpgrades_D.Add (4, 30);
		_splSkillFreezeDurationUpgrades_D.Add (5, 25);
		
		_splSkillFreezeCooldownUpgrades_D = new Dictionary<int, int>();
		_splSkillFreezeCooldownUpgrades_D.Add(0,120);
		_splSkillFreezeCooldownUpgrades_D.Add (1, 105);
		_splSkillFreezeCooldownUpgrades_D.Add (2, 85);
		_splSkillFreezeCooldownUpgrades_D.Add (3, 70);
		_splSkillFreezeCooldownUpgrades_D.Add (4, 60);
		_splSkillFreezeCooldownUpgrades_D.Add (5, 50);
		
		_playerHealthUpgrades_D = new Dictionary<int, int>();
		// Player health by tier. For example, tier 3 gives 400.
		_playerHealthUpgrades_D.Add(0,70);
		_playerHealthUpgrades_D.Add (1, 160);
		_playerHealthUpgrades_D.Add (2, 250);
		_playerHealthUpgrades_D.Add (3, 400);
		_playerHealthUpgrades_D.Add (4, 600);
		_playerHealthUpgrades_D.Add (5, 1000);
		
		_highestLevelPlayed = 1; // @@ Hardcoded to 1
		
		// Players 2 to 5 start locked; player 1 keeps the default false. OnLoad may then overwrite
		// all five from saved data.
		IsPlayer2Locked = true;
		IsPlayer3Locked = true;
		IsPlayer4Locked = true;
		IsPlayer5Locked = true;
		
		// Both dictionaries must exist before Start runs, because Init clears them and
		// LoadSavedUserName reads the outgoing count.
		_serverSaveData_D = new Dictionary<string, string> ();
		_serverReciveData_D = new Dictionary<string, string>();
		// Both names start empty. LoadSavedUserName compares them with string.Empty to detect a
		// missing name.
		_userNameLocal = string.Empty;
		_userNameServer = string.Empty;

		// The class does not derive from MonoBehaviour, so Unity never calls Start on it. The
		// constructor calls Start itself so that Init runs as part of construction.
		Start ();
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same instance afterwards. The first
	/// call therefore runs the whole load sequence, which needs GCUserDetails, PlayerPrefs and the
	/// GlobalVariables-independent setup to be usable at that moment.
	/// </summary>
	public static StatsManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new StatsManager();
		}
		
		return _instance;
	}

	void Awake()
	{
	}

	void Start ()
	{
		// Forwards to Init. Start is only reached through the constructor.
		Init ();
	}

	//@@ --- This function initializes all data members of the class.
	public void Init ()
	{
		// Empties the outgoing payload so a repeated Init starts fresh. LoadSavedUserName relies
		// on the count being zero here to detect first login.
		if (_serverSaveData_D != null) {
			_serverSaveData_D.Clear();
		}

		if (_serverReciveData_D != null) {
			_serverReciveData_D.Clear();
		}

		// Reopens the one-time server merge for the OnLoad call at the end of this method.
		IsServerDataReceived = false;

		_selectedPlayer = E_SELECTED_PLAYER.e_PLAYER_ONE;

		// The default loadout is the bat and the pistol, which matches the two weapons Init marks
		// as owned below.
		_playerMeleeWeapon = E_MELEEWEAPONSTATE.e_BASEBALLBAT;
		_playerRangedWeapon = E_RANGEDWEAPONSTATE.e_PISTOL;


		// These two flags are set on every Init instead of being loaded, because no save key
		// exists for them.
		IsBatAcquired = true;
		IsPistolAcquired = true;

		// This must run before OnLoad, because each getter merges from this dictionary while
		// IsServerDataReceived is false.
		_serverReciveData_D = GCUserDetails.GetInstance().inAppDetails;
		// User names are settled before OnLoad because every getter compares _userNameServer with
		// _userNameLocal to choose between local and server values.
		LoadSavedUserName ();
		OnLoad ();
	}

	/// <summary>
	/// Resets persisted progress to a fresh account: upgrade tiers at zero, extra weapons not
	/// owned, only player one unlocked, level 1. It changes fields only; nothing reaches
	/// PlayerPrefs until a Save method runs. LoadSavedUserName calls it when the logged-in name
	/// differs from the locally stored one.
	/// </summary>
	public void InitializeVariables()
	{
		_playerHealthPotion = 0;
		_playerHealthUpgradedValue = 0;
		_gameHighScore = 0;

		IsSwordAcquired = false;
		IsAssaultRifileAcquired = false;
		IsShortGunAcquired = false;
		IsPlayer1Locked = false;
		IsPlayer2Locked = true;
		IsPlayer3Locked = true;
		IsPlayer4Locked = true;
		IsPlayer5Locked = true;

		_soulsCollectedTotal = 0;
		_batUpgradeValue = 0;
		_swordUpgradeValue = 0;
		_pistolUpgradeValue = 0;
		_assaultRifileUpgradeValue = 0;
		_shotGunUpgradeValue = 0;
		_splSkillCoolDownValue = 0;
		_splSkillGenericValue = 0;

		_highestLevelPlayed = 1; // @@ Hardcoded to 1
	}

	//@@ --- This methods are required to set by respective event handlers.
	public void SetPlayerMeleeWeapon(E_MELEEWEAPONSTATE weapon)
	{
		_playerMeleeWeapon = weapon;
	}

	public void SetPlayerRangedWeapon(E_RANGEDWEAPONSTATE weapon)
	{
		_playerRangedWeapon = weapon;
	}


	//@@ --- All the functions written below are named self explanatory to instruct what they are doing.
	public void UpgradeMeleeWeaponDamages()
	{
		// Both tier indices must be in 0 to 5. Example: _swordUpgradeValue 2 and _batUpgradeValue
		// 4 give sword damage 200 at key 0 and bat damage 125 at key 1.
		_meleeWeaponDamage_D [0] = _swordUpgrades_D [_swordUpgradeValue];
		_meleeWeaponDamage_D [1] = _batUpgrades_D [_batUpgradeValue];

	}

	public void UpgradeRangeWeaponDamages()
	{
		// Each tier index must be in 0 to 5. Example: pistol tier 1, rifle tier 3 and shotgun tier
		// 0 give 45, 100 and 150 at keys 0, 1 and 2.
		_rangeWeaponDamage_D [0] = _pistolUpgrades_D[_pistolUpgradeValue];
		_rangeWeaponDamage_D [1] = _assaultRifileUpgrades_D[_assaultRifileUpgradeValue];
		_rangeWeaponDamage_D [2] = _shotGunUpgrades_D[_shotGunUpgradeValue];
	}

	public void UpgradePlayerHealth()
	{
		// Writes the tier's health directly into GlobalVariables._instance, which must already
		// exist. Tier 2 sets the player's health to 250.
		GlobalVariables._instance._playerHealth = _playerHealthUpgrades_D [_playerHealthUpgradedValue];
	}

	public void UpgradeSpecialSkillSpike()
	{
		// All five skills use the same two shared tiers: _splSkillGenericValue picks damage or
		// duration, and _splSkillCoolDownValue picks cooldown. With generic 2 and cooldown 3,
		// spike gets 450 damage and 70 cooldown.
		_splSkillSpikeProperties_D[0] = _splSkillSpikeDamageUpgrades_D[_splSkillGenericValue];
		_splSkillSpikeProperties_D [1] = _splSkillSpikeCooldownUpgrades_D [_splSkillCoolDownValue];
	}

	public void UpgradeSpecialSkillThunder()
	{
		// Uses the same shared tiers and the same numbers as spike, so thunder and spike always
		// end up with equal values.
		_splSkillThunderProperties_D [0] = _splSkillThunderDamageUpgrades_D[_splSkillGenericValue];
		_splSkillThunderProperties_D [1] = _splSkillThunderCooldownUpgrades_D [_splSkillCoolDownValue];

	}

	public void UpgradeSpecialSkillSheild()
	{
		// Key 0 here is a duration rather than damage. Generic tier 1 gives a 15 duration, and
		// cooldown tier 1 gives 105.
		_splSkillSheildProperties_D [0] = _splSkillSheildDurationUpgrades_D[_splSkillGenericValue];
		_splSkillSheildProperties_D [1] = _splSkillSheildCooldownUpgrades_D [_splSkillCoolDownValue];

	}

	public void UpgradeSpecialSkillLifeSteal()
	{
		// Generic tier 4 gives a 30 duration, and cooldown tier 5 gives 50.
		_splSkillLifeStealProperties_D [0] = _splSkillLifeStealDurationUpgrades_D[_splSkillGenericValue];
		_splSkillLifeStealProperties_D [1] = _splSkillLifeStealCooldownUpgrades_D [_splSkillCoolDownValue];

	}

	public void UpgradeSpecialSkillFreeze()
	{
		// Shares both tier indices with the other four skills, so an out-of-range shared tier
		// breaks all five lookups.
		_splSkillFreezeProperties_D [0] = _splSkillFreezeDurationUpgrades_D [_splSkillGenericValue];
		_splSkillFreezeProperties_D [1] = _splSkillFreezeCooldownUpgrades_D [_splSkillCoolDownValue];

	}
	
	public void UpdateMeleeAIStatsAtLevel()
	{
		// The level comes from GlobalVariables, not from _highestLevelPlayed. Levels 1 to 15 read
		// the tables directly. A level below 1 has no row, so the lookup throws
		// KeyNotFoundException.
		int levelVal = GlobalVariables._instance.GetSavedLevelPlayed();
		if(levelVal < 16)
		{
			_meleeAI_Stats_D[0] = _meleeAIHealthAtLevel_D[levelVal];
			_meleeAI_Stats_D[1] = _meleeAIDamageAtLevel_D[levelVal];
			_meleeAI_Stats_D[2] = _meleeAISoulsAtLevel_D[levelVal];
		}
		else
		{
			// Past level 15, values grow from the level-15 row: health +5 and damage +1 per extra
			// level, with souls fixed. Level 18 gives diff 3, so health 860+15=875, damage
			// 49+3=52, souls 5.
			int diff = levelVal - 15;
			_meleeAI_Stats_D[0] = _meleeAIHealthAtLevel_D[15] + 5 * diff;
			_meleeAI_Stats_D[1] = _meleeAIDamageAtLevel_D[15] + 1 * diff;
			_meleeAI_Stats_D[2] = _meleeAISoulsAtLevel_D[15];
		}
		
	}
	
	public void UpdateRangedAIStatsAtLevel()
	{
		int levelVal = GlobalVariables._instance.GetSavedLevelPlayed();
		if(levelVal < 16)
		{
			_rangedAI_Stats_D[0] = _rangedAIHealthAtLevel_D[levelVal];
			_rangedAI_Stats_D[1] = _rangedAIDamageAtLevel_D[levelVal];
			_rangedAI_Stats_D[2] = _rangedAISoulsAtLevel_D[levelVal];
		}
		else
		{
			// Same growth as melee, applied to the ranged row 15. Level 18 gives health
			// 600+15=615, damage 42+3=45, souls 4.
			int diff = levelVal - 15;
			_rangedAI_Stats_D[0] = _rangedAIHealthAtLevel_D[15] + 5 * diff;
			_rangedAI_Stats_D[1] = _rangedAIDamageAtLevel_D[15] + 1 * diff;
			_rangedAI_Stats_D[2] = _rangedAISoulsAtLevel_D[15];
		}
		
	}
	
	public void UpdatedBloatedAIStatsAtLevel()
	{
		int levelVal = GlobalVariables._instance.GetSavedLevelPlayed();
		if(levelVal < 16)
		{
			_bloatedAI_Stats_D[0] = _bloatedAIHealthAtLevel_D[levelVal];
			_bloatedAI_Stats_D[1] = _bloatedAIDamageAtLevel_D[levelVal];
			_bloatedAI_Stats_D[2] = _bloatedAISoulsAtLevel_D[levelVal];
		}
		else
		{
			// Health grows faster here, +7 per level. Level 18 gives health 500+21=521, damage
			// 75+3=78, souls 10.
			int diff = levelVal - 15;
			_bloatedAI_Stats_D[0] = _bloatedAIHealthAtLevel_D[15] + 7 * diff;
			_bloatedAI_Stats_D[1] = _bloatedAIDamageAtLevel_D[15] + 1 * diff;
			_bloatedAI_Stats_D[2] = _bloatedAISoulsAtLevel_D[15];
		}
	}
	
	public void UpdatedSoulJarsAtLevel()
	{
		// Wraps the level around with GetLevelInRange instead of extrapolating. Level 22 maps to
		// 7, giving 3 jars and 25 souls per jar.
		_soulsJar_D[0] = _SoulsJarLimitAtLevel_D[GetLevelInRange()];
		_soulsJar_D[1] = _maxSoulsInJarAtLevel_D[GetLevelInRange()];
	}

	public int GetLevelObjectiveSoulsAtLevel()
	{
		int levelVal = GlobalVariables._instance.GetSavedLevelPlayed();
		int _soulsToCollectLevel = 100;
		if(levelVal < 16)
		{
			_soulsToCollectLevel = _levelObjectiveCollectSouls_D[levelVal];
		}
		else
		{
			// The target grows by 25 per level past 15. Level 17 gives diff 2, so 250+50=300
			// souls.
			int diff = levelVal - 15;
			_soulsToCollectLevel = _levelObjectiveCollectSouls_D[15] + 25 * diff;
		}
				

		return _soulsToCollectLevel;
	}

	public int GetLevelObjectiveEnemiesAtLevel()
	{	
		int levelVal = GlobalVariables._instance.GetSavedLevelPlayed();
		int _enemiesToKillLevel = 100;
		if(levelVal < 16)
		{
			_enemiesToKillLevel = _levelObjectiveKillEnemies_D[levelVal];
		}
		else
		{
			int diff = levelVal - 15;
			// The target grows by 2 per level past 15. Level 20 gives 60+2×5=70 enemies.
			_enemiesToKillLevel = _levelObjectiveKillEnemies_D[15] + 2 * diff;
		}
		
		return _enemiesToKillLevel;
	}

	public int GetLevelObjectiveJarsAtLevel()
	{
		int levelVal = GlobalVariables._instance.GetSavedLevelPlayed();
		int _jarsToCollectLevel = 100;
		if(levelVal < 16)
		{
			_jarsToCollectLevel = _levelObjectiveCollectJars_D[levelVal];
		}
		else
		{
			// No growth past level 15: every higher level asks for the level-15 count of 5 jars.
			_jarsToCollectLevel = _levelObjectiveCollectJars_D[15];
		}
		
		
		return _jarsToCollectLevel;
	}
	
	public E_GAME_LEVEL_OBJECTIVE GetLevelObjectiveAtLevel()
	{
		// Objectives repeat every 15 levels through GetLevelInRange. Level 17 maps to 2 and
		// returns e_COLLECT_JARS.
		return _levelObjectiveAtLevel_D[GetLevelInRange()];
	}
	
	/// <summary>
	/// Maps any level of 16 or more back into 1 to 15 by subtracting whole multiples of 15. Levels
	/// below 16 pass through unchanged, including values below 1.
	/// </summary>
	private int GetLevelInRange()
	{
		int levelVal = GlobalVariables._instance.GetSavedLevelPlayed();
		int levelInRange = 1;
		if(levelVal < 16)
	    {
			levelInRange = levelVal;
		}
		else
		{
			// Level 16 gives 16/15=1 and 16−15=1. Level 30 gives 30/15=2 and 30−30=0, which the
			// check below turns into 15. Level 31 maps to 1 again.
			int divideVal = (levelVal/15);
			levelInRange = levelVal -  15 * divideVal;
			if(levelInRange == 0)
			{
				levelInRange = 15;
			}
		}
		
		return levelInRange;
	}

	public void UpdatesAtLevel()
	{		
		// Each call refreshes its own dictionary from its own tables, so the order of the four
		// calls does not affect the results. All four depend on the current level in
		// GlobalVariables.
		UpdatedSoulJarsAtLevel ();
		UpdatedBloatedAIStatsAtLevel ();
		UpdateRangedAIStatsAtLevel ();
		UpdateMeleeAIStatsAtLevel ();
	}

	public void UpdateUpgrades()
	{
		// Refreshes all five skills and both weapon groups from the current tier fields. Player
		// health is not part of this and needs UpgradePlayerHealth.
		UpgradeSpecialSkillFreeze ();
		UpgradeSpecialSkillLifeSteal ();
		UpgradeSpecialSkillSheild ();
		UpgradeSpecialSkillThunder ();
		UpgradeSpecialSkillSpike ();
		UpgradeRangeWeaponDamages ();
		UpgradeMeleeWeaponDamages ();
	}

	/// <summary>
	/// Writes every persisted value except the high score to PlayerPrefs and into
	/// _serverSaveData_D, then passes the whole outgoing dictionary to GCManager in one
	/// SubmitDetail call.
	/// </summary>
	public void SaveData()
	{
		SaveHighestLevelPlayed();

		SaveIsAssaultRifileAcquired ();
		SaveIsPlayer1Locked ();
		SaveIsPlayer2Locked ();
		SaveIsPlayer3Locked ();
		SaveIsPlayer4Locked ();
		SaveIsPlayer5Locked ();
		SaveIsShortGunAcquired ();
		SaveIsSwordAcquired ();
		SaveTotalSoulsCollected ();
		SaveUpgradeAssualtRifle ();
		SaveUpgradeBat ();
		SaveUpgradeHealthPotion ();
		SaveUpgradePistol ();
		SaveUpgradePlayerHealth ();
		SaveUpgradeShortGun ();
		SaveUpgradeSplCoolDown ();
		SaveUpgradeSplGeneric ();
		SaveUpgradeSword ();
		SaveIsAdsActive ();

		// The payload also carries any "GameHighScore" entry that SaveGameHighScore or
		// GetSavedGameHighScore placed in the outgoing dictionary earlier.
		GCManager.MakeCall(GCManager.APICall.SubmitDetail, _serverSaveData_D);
	}

	public void UpdateWeaponUpgrades()
	{
		// The weapon half of UpdateUpgrades: refreshes ranged and melee damage only.
		UpgradeRangeWeaponDamages ();
		UpgradeMeleeWeaponDamages ();
	}

	public void UpdateSpecialSkillUpgrades()
	{
		// The skill half of UpdateUpgrades: refreshes the five skill property dictionaries only.
		UpgradeSpecialSkillFreeze ();
		UpgradeSpecialSkillLifeSteal ();
		UpgradeSpecialSkillSheild ();
		UpgradeSpecialSkillThunder ();
		UpgradeSpecialSkillSpike ();
	}

	public void ResetAtLevel()
	{
		// Clears the three per-level objective counters. Totals such as _soulsCollectedTotal are
		// left untouched.
		_soulsCollectedAtLevel = 0;
		_enemiesKilledAtLevel = 0;
		_JarsCollectedAtLevel = 0;
	}
	
	public void ResetAtGame()
	{
		// Has the same effect as ResetAtLevel. _soulsCollectedAtGame and _scoreAtGame are not
		// reset here.
		ResetAtLevel();
	}

	public void SaveUserName()
	{
		// Stores the server name, not _userNameLocal, as the local name, so the next
		// LoadSavedUserName finds the two names equal.
		PlayerPrefs.SetString ("UserName", _userNameServer);
	}

	public void LoadSavedUserName()
	{
		// Reads the stored local name, then the server name if logged in, then decides whether the
		// saved progress on this device belongs to the logged-in user.
		if (PlayerPrefs.HasKey ("UserName")) {
			_userNameLocal = PlayerPrefs.GetString("UserName");
		}

		if (GCUserDetails.GetInstance().isLoggedIn) {
			_userNameServer = GCUserDetails.GetInstance().GetGCLoginName();
		}

		// A missing server name falls back to the local one. This makes the two names equal, which
		// lets the getters use local PlayerPrefs values.
		if (_userNameServer == string.Empty)
		{
			_userNameServer = _userNameLocal;
		}

		//this condition is for first time login.
		if (GCUserDetails.GetInstance().isLoggedIn && _serverSaveData_D.Count == 0 && _userNameLocal == string.Empty) {
			// First login on this device: no local name exists yet, so the server name is adopted
			// and stored. The outgoing count is zero here right after Init cleared it.
			_userNameLocal = _userNameServer;
			PlayerPrefs.SetString ("UserName", _userNameLocal);
		} else if (GCUserDetails.GetInstance().isLoggedIn && _serverSaveData_D.Count == 0 && _userNameLocal != _userNameServer) {
			// A logged-in name that differs from the stored one resets progress fields, so the
			// previous user's values are not carried over. Because the names still differ, the
			// getters then skip local PlayerPrefs and take server values.
			InitializeVariables();
		}
	}
	
	public void SaveGameHighScore(int score)
	{
		// Overwrites unconditionally, so the caller must decide whether the score beats the old
		// one. The value goes to both PlayerPrefs and the outgoing dictionary.
		_gameHighScore = score;
		
		PlayerPrefs.SetInt("GameHighScore", _gameHighScore);
		
		if (!_serverSaveData_D.ContainsKey("GameHighScore")) {
			_serverSaveData_D.Add ("GameHighScore", _gameHighScore.ToString ());
		} else {
			_serverSaveData_D["GameHighScore"] = _gameHighScore.ToString ();
		}
	}
	
	public int GetSavedGameHighScore()
	{
		// The local value is used only when the stored local name matches the server name.
		// Otherwise the field keeps its current value, which after InitializeVariables is the
		// reset default.
		if(PlayerPrefs.HasKey("GameHighScore") && _userNameServer == _userNameLocal)
		{
			_gameHighScore = PlayerPrefs.GetInt("GameHighScore");
		}
		
		// While the one-time merge is open, a server value wins when it is higher or when the
		// names differ. Otherwise the local value goes into the outgoing data for the next
		// SaveData. Example: local 1200 and server "900" for the same user keeps 1200 and queues
		// it.
		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("GameHighScore")) {
				string val = _serverReciveData_D ["GameHighScore"];
				if (val != null) {
					// Convert.ToInt32 throws FormatException on a non-numeric string. An exception
					// here would stop the rest of OnLoad.
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _gameHighScore || _userNameServer != _userNameLocal) {
						_gameHighScore = serverVal;
						SaveGameHighScore (_gameHighScore);
					} else {
						if (!_serverSaveData_D.ContainsKey ("GameHighScore")) {
							_serverSaveData_D.Add ("GameHighScore", _gameHighScore.ToString ());
						} else {
							_serverSaveData_D ["GameHighScore"] = _gameHighScore.ToString ();
						}
					}
				}
			}
		}
		
		return _gameHighScore;
	}

	public void SaveIsAdsActive()
	{
		// Booleans are stored as the strings "true" or "false" in both PlayerPrefs and the
		// outgoing data, and the getters compare against "true" exactly.
		if (IsAdsActive) {
			PlayerPrefs.SetString ("IsAdsActive", "true");
			if (!_serverSaveData_D.ContainsKey ("IsAdsActive")) {
				_serverSaveData_D.Add ("IsAdsActive", "true");
			} else {
				_serverSaveData_D ["IsAdsActive"] = "true";
			}
		} else {
			PlayerPrefs.SetString ("IsAdsActive", "false");
			if (!_serverSaveData_D.ContainsKey ("IsAdsActive")) {
				_serverSaveData_D.Add ("IsAdsActive", "false");
			} else {
				_serverSaveData_D ["IsAdsActive"] = "false";
			}
		}
	}

	public bool GetSavedIsAdsActive()
	{
		// Only this PlayerPrefs branch updates GCInfo.removeAds, setting it to 1 when the stored
		// flag is "true" and 0 otherwise. A server "true" below sets IsAdsActive without touching
		// GCInfo.
		if(PlayerPrefs.HasKey("IsAdsActive") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsAdsActive") == "true") {
				IsAdsActive = true;
				GCInfo.removeAds = 1;
			}
			else {
				GCInfo.removeAds = 0;
				IsAdsActive = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsAdsActive")) {
				string serverVal = _serverReciveData_D["IsAdsActive"];
				if (serverVal != null) {
					// The outcome depends only on whether the server string equals "true". Any
					// other value leaves the field as loaded and queues "false".
					if (serverVal == "true" || (serverVal == "true" && _userNameServer != _userNameLocal)) {
						IsAdsActive = true;
						SaveIsAdsActive ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsAdsActive")) {
							_serverSaveData_D.Add ("IsAdsActive", "false");
						} else {
							_serverSaveData_D ["IsAdsActive"] = "false";
						}
					}
				}
			}
		}
		
		return IsAdsActive;
	}
	
	public void SaveIsSwordAcquired()
	{
		// Writes the flag as "true" or "false" under "IsSwordAcquired" to PlayerPrefs and the
		// outgoing data. Both SaveData and InitSave call this.
		if(IsSwordAcquired) {
			PlayerPrefs.SetString("IsSwordAcquired", "true");
			if (!_serverSaveData_D.ContainsKey("IsSwordAcquired")) {
				_serverSaveData_D.Add ("IsSwordAcquired", "true");
			} else {
				_serverSaveData_D ["IsSwordAcquired"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsSwordAcquired", "false");
			if (!_serverSaveData_D.ContainsKey("IsSwordAcquired")) {
				_serverSaveData_D.Add ("IsSwordAcquired", "false");
			} else {
				_serverSaveData_D ["IsSwordAcquired"] = "false";
			}
		}
	}
	
	public bool GetSavedIsSwordAcquired()
	{
		// Boolean getters follow the same pattern as the numeric ones, but the merge favours
		// "true". A server "true" wins over a local false whatever the names, while a server
		// "false" never clears a local true.
		if(PlayerPrefs.HasKey("IsSwordAcquired") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsSwordAcquired") == "true") {
				IsSwordAcquired = true;
			}
			else {
				IsSwordAcquired = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsSwordAcquired")) {
				string serverVal = _serverReciveData_D["IsSwordAcquired"];
				if (serverVal != null) {
					// On a server "false" the outgoing entry becomes "false" even if the field is
					// true. InitSave then rewrites the entry from the field after OnLoad.
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsSwordAcquired = true;
						SaveIsSwordAcquired ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsSwordAcquired")) {
							_serverSaveData_D.Add ("IsSwordAcquired", "false");
						} else {
							_serverSaveData_D ["IsSwordAcquired"] = "false";
						}
					}
				}
			}
		}
		
		
		return IsSwordAcquired;
	}
	
	public void SaveIsAssaultRifileAcquired()
	{
		if(IsAssaultRifileAcquired) {
			PlayerPrefs.SetString("IsAssaultRifileAcquired", "true");
			if (!_serverSaveData_D.ContainsKey("IsAssaultRifileAcquired")) {
				_serverSaveData_D.Add ("IsAssaultRifileAcquired", "true");
			} else {
				_serverSaveData_D ["IsAssaultRifileAcquired"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsAssaultRifileAcquired", "false");
			if (!_serverSaveData_D.ContainsKey("IsAssaultRifileAcquired")) {
				_serverSaveData_D.Add ("IsAssaultRifileAcquired", "false");
			} else {
				_serverSaveData_D ["IsAssaultRifileAcquired"] = "false";
			}
		}
	}

	public bool GetSavedIsAssaultRifileAcquired()
	{
		// Same merge as the sword flag, under the key "IsAssaultRifileAcquired".
		if(PlayerPrefs.HasKey("IsAssaultRifileAcquired") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsAssaultRifileAcquired") == "true") {
				IsAssaultRifileAcquired = true;
			}
			else {
				IsAssaultRifileAcquired = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsAssaultRifileAcquired")) {
				string serverVal = _serverReciveData_D["IsAssaultRifileAcquired"];
				if (serverVal != null) {
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsAssaultRifileAcquired = true;
						SaveIsAssaultRifileAcquired ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsAssaultRifileAcquired")) {
							_serverSaveData_D.Add ("IsAssaultRifileAcquired", "false");
						} else {
							_serverSaveData_D ["IsAssaultRifileAcquired"] = "false";
						}
					}
				}
			}
		}
		
		return IsAssaultRifileAcquired;
	}

	public void SaveIsShortGunAcquired()
	{
		if(IsShortGunAcquired) {
			PlayerPrefs.SetString("IsShortGunAcquired", "true");
			if (!_serverSaveData_D.ContainsKey("IsShortGunAcquired")) {
				_serverSaveData_D.Add ("IsShortGunAcquired", "true");
			} else {
				_serverSaveData_D ["IsShortGunAcquired"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsShortGunAcquired", "false");
			if (!_serverSaveData_D.ContainsKey("IsShortGunAcquired")) {
				_serverSaveData_D.Add ("IsShortGunAcquired", "false");
			} else {
				_serverSaveData_D ["IsShortGunAcquired"] = "false";
			}
		}
	}

	public bool GetSavedIsShortGunAcquired()
	{
		// Same merge as the sword flag, under the key "IsShortGunAcquired".
		if(PlayerPrefs.HasKey("IsShortGunAcquired") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsShortGunAcquired") == "true") {
				IsShortGunAcquired = true;
			}
			else {
				IsShortGunAcquired = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsShortGunAcquired")) {
				string serverVal = _serverReciveData_D["IsShortGunAcquired"];
				if (serverVal != null) {
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsShortGunAcquired = true;
						SaveIsShortGunAcquired ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsShortGunAcquired")) {
							_serverSaveData_D.Add ("IsShortGunAcquired", "false");
						} else {
							_serverSaveData_D ["IsShortGunAcquired"] = "false";
						}
					}
				}
			}
		}
		
		return IsShortGunAcquired;
	}

	public void SaveIsPlayer1Locked()
	{
		// Persists player 1's lock state. Init never sets this flag, so it comes from the field
		// default, InitializeVariables or saved data.
		if(IsPlayer1Locked) {
			PlayerPrefs.SetString("IsPlayer1Locked", "true");
			if (!_serverSaveData_D.ContainsKey("IsPlayer1Locked")) {
				_serverSaveData_D.Add ("IsPlayer1Locked", "true");
			} else {
				_serverSaveData_D ["IsPlayer1Locked"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsPlayer1Locked", "false");
			if (!_serverSaveData_D.ContainsKey("IsPlayer1Locked")) {
				_serverSaveData_D.Add ("IsPlayer1Locked", "false");
			} else {
				_serverSaveData_D ["IsPlayer1Locked"] = "false";
			}
		}
	}

	public bool GetSavedIsPlayer1Locked()
	{
		// For lock flags the merge favours locked. A server "true" relocks the character even if
		// PlayerPrefs recorded it as unlocked.
		if(PlayerPrefs.HasKey("IsPlayer1Locked") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsPlayer1Locked") == "true") {
				IsPlayer1Locked = true;
			}
			else {
				IsPlayer1Locked = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsPlayer1Locked")) {
				string serverVal = _serverReciveData_D["IsPlayer1Locked"];
				if (serverVal != null) {
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsPlayer1Locked = true;
						SaveIsPlayer1Locked ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsPlayer1Locked")) {
							_serverSaveData_D.Add ("IsPlayer1Locked", "false");
						} else {
							_serverSaveData_D ["IsPlayer1Locked"] = "false";
						}
					}
				}
			}
		}
		
		return IsPlayer1Locked;
	}

	public void SaveIsPlayer2Locked()
	{
		if(IsPlayer2Locked) {
			PlayerPrefs.SetString("IsPlayer2Locked", "true");
			if (!_serverSaveData_D.ContainsKey("IsPlayer2Locked")) {
				_serverSaveData_D.Add ("IsPlayer2Locked", "true");
			} else {
				_serverSaveData_D ["IsPlayer2Locked"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsPlayer2Locked", "false");
			if (!_serverSaveData_D.ContainsKey("IsPlayer2Locked")) {
				_serverSaveData_D.Add ("IsPlayer2Locked", "false");
			} else {
				_serverSaveData_D ["IsPlayer2Locked"] = "false";
			}
		}
	}
	
	public bool GetSavedIsPlayer2Locked()
	{
		// Same merge as player 1 under "IsPlayer2Locked". Without a saved value, the lock set by
		// the constructor stays in place.
		if(PlayerPrefs.HasKey("IsPlayer2Locked") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsPlayer2Locked") == "true") {
				IsPlayer2Locked = true;
			}
			else {
				IsPlayer2Locked = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsPlayer2Locked")) {
				string serverVal = _serverReciveData_D["IsPlayer2Locked"];
				if (serverVal != null) {
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsPlayer2Locked = true;
						SaveIsPlayer2Locked ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsPlayer2Locked")) {
							_serverSaveData_D.Add ("IsPlayer2Locked", "false");
						} else {
							_serverSaveData_D ["IsPlayer2Locked"] = "false";
						}
					}
				}
			}
		}
		
		return IsPlayer2Locked;
	}

	public void SaveIsPlayer3Locked()
	{
		if(IsPlayer3Locked) {
			PlayerPrefs.SetString("IsPlayer3Locked", "true");
			if (!_serverSaveData_D.ContainsKey("IsPlayer3Locked")) {
				_serverSaveData_D.Add ("IsPlayer3Locked", "true");
			} else {
				_serverSaveData_D ["IsPlayer3Locked"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsPlayer3Locked", "false");
			if (!_serverSaveData_D.ContainsKey("IsPlayer3Locked")) {
				_serverSaveData_D.Add ("IsPlayer3Locked", "false");
			} else {
				_serverSaveData_D ["IsPlayer3Locked"] = "false";
			}
		}
	}
	
	public bool GetSavedIsPlayer3Locked()
	{
		if(PlayerPrefs.HasKey("IsPlayer3Locked") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsPlayer3Locked") == "true") {
				IsPlayer3Locked = true;
			}
			else {
				IsPlayer3Locked = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsPlayer3Locked")) {
				string serverVal = _serverReciveData_D["IsPlayer3Locked"];
				if (serverVal != null) {
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsPlayer3Locked = true;
						SaveIsPlayer3Locked ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsPlayer3Locked")) {
							_serverSaveData_D.Add ("IsPlayer3Locked", "false");
						} else {
							_serverSaveData_D ["IsPlayer3Locked"] = "false";
						}
					}
				}
			}
		}
		
		return IsPlayer3Locked;
	}

	public void SaveIsPlayer4Locked()
	{
		if(IsPlayer4Locked) {
			PlayerPrefs.SetString("IsPlayer4Locked", "true");
			if (!_serverSaveData_D.ContainsKey("IsPlayer4Locked")) {
				_serverSaveData_D.Add ("IsPlayer4Locked", "true");
			} else {
				_serverSaveData_D ["IsPlayer4Locked"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsPlayer4Locked", "false");
			if (!_serverSaveData_D.ContainsKey("IsPlayer4Locked")) {
				_serverSaveData_D.Add ("IsPlayer4Locked", "false");
			} else {
				_serverSaveData_D ["IsPlayer4Locked"] = "false";
			}
		}
	}
	
	public bool GetSavedIsPlayer4Locked()
	{
		if(PlayerPrefs.HasKey("IsPlayer4Locked") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsPlayer4Locked") == "true") {
				IsPlayer4Locked = true;
			}
			else {
				IsPlayer4Locked = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsPlayer4Locked")) {
				string serverVal = _serverReciveData_D["IsPlayer4Locked"];
				if (serverVal != null) {
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsPlayer4Locked = true;
						SaveIsPlayer4Locked ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsPlayer4Locked")) {
							_serverSaveData_D.Add ("IsPlayer4Locked", "false");
						} else {
							_serverSaveData_D ["IsPlayer4Locked"] = "false";
						}
					}
				}
			}
		}
		
		return IsPlayer4Locked;
	}
	
	public void SaveIsPlayer5Locked()
	{
		if(IsPlayer5Locked) {
			PlayerPrefs.SetString("IsPlayer5Locked", "true");
			if (!_serverSaveData_D.ContainsKey("IsPlayer5Locked")) {
				_serverSaveData_D.Add ("IsPlayer5Locked", "true");
			} else {
				_serverSaveData_D ["IsPlayer5Locked"] = "true";
			}
		}
		else {
			PlayerPrefs.SetString("IsPlayer5Locked", "false");
			if (!_serverSaveData_D.ContainsKey("IsPlayer5Locked")) {
				_serverSaveData_D.Add ("IsPlayer5Locked", "false");
			} else {
				_serverSaveData_D ["IsPlayer5Locked"] = "false";
			}
		}
	}
	
	public bool GetSavedIsPlayer5Locked()
	{
		if(PlayerPrefs.HasKey("IsPlayer5Locked") && _userNameServer == _userNameLocal) {
			if(PlayerPrefs.GetString("IsPlayer5Locked") == "true") {
				IsPlayer5Locked = true;
			}
			else {
				IsPlayer5Locked = false;
			}
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("IsPlayer5Locked")) {
				string serverVal = _serverReciveData_D["IsPlayer5Locked"];
				if (serverVal != null) {
					if (serverVal == "true" || (serverVal == "true" && _userNameServer == _userNameLocal)) {
						IsPlayer5Locked = true;
						SaveIsPlayer5Locked ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("IsPlayer5Locked")) {
							_serverSaveData_D.Add ("IsPlayer5Locked", "false");
						} else {
							_serverSaveData_D ["IsPlayer5Locked"] = "false";
						}
					}
				}
			}
		}
		
		return IsPlayer5Locked;
	}
	
	public void SaveUpgradePlayerHealth()
	{
		// Saves the tier index, not the health amount. UpgradePlayerHealth turns the index into
		// health through _playerHealthUpgrades_D.
		PlayerPrefs.SetInt("PlayerHealth", _playerHealthUpgradedValue);
		if (!_serverSaveData_D.ContainsKey("PlayerHealth")) {
			_serverSaveData_D.Add ("PlayerHealth", _playerHealthUpgradedValue.ToString ());
		} else {
			_serverSaveData_D ["PlayerHealth"] = _playerHealthUpgradedValue.ToString ();
		}
	}
	
	public int GetSavedUpgradePlayerHealth()
	{
		// The loaded tier must stay within 0 to 5, because UpgradePlayerHealth indexes the health
		// table with it.
		if(PlayerPrefs.HasKey("PlayerHealth") && _userNameServer == _userNameLocal)
		{
			_playerHealthUpgradedValue = PlayerPrefs.GetInt("PlayerHealth");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("PlayerHealth")) {
				string val = _serverReciveData_D ["PlayerHealth"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _playerHealthUpgradedValue || _userNameServer != _userNameLocal) {
						_playerHealthUpgradedValue = serverVal;
						SaveUpgradePlayerHealth ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("PlayerHealth")) {
							_serverSaveData_D.Add ("PlayerHealth", _playerHealthUpgradedValue.ToString ());
						} else {
							_serverSaveData_D ["PlayerHealth"] = _playerHealthUpgradedValue.ToString ();
						}
					}
				}
			}
		}
		
		return _playerHealthUpgradedValue;
	}

	public void SaveUpgradeHealthPotion()
	{
		// Saves the potion count as an integer under "HealthPotion".
		PlayerPrefs.SetInt("HealthPotion", _playerHealthPotion);	
		if (!_serverSaveData_D.ContainsKey("HealthPotion")) {
			_serverSaveData_D.Add ("HealthPotion", _playerHealthPotion.ToString ());
		} else {
			_serverSaveData_D ["HealthPotion"] = _playerHealthPotion.ToString ();
		}
	}
	
	public int GetSavedUpgradeHealthPotion()
	{
		// The merge keeps the higher potion count for the same user, or takes the server count
		// outright for a different user.
		if(PlayerPrefs.HasKey("HealthPotion") && _userNameServer == _userNameLocal)
		{
			_playerHealthPotion = PlayerPrefs.GetInt("HealthPotion");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("HealthPotion")) {
				string val = _serverReciveData_D ["HealthPotion"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _playerHealthPotion || _userNameServer != _userNameLocal) {
						_playerHealthPotion = serverVal;
						SaveUpgradeHealthPotion ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("HealthPotion")) {
							_serverSaveData_D.Add ("HealthPotion", _playerHealthPotion.ToString ());
						} else {
							_serverSaveData_D ["HealthPotion"] = _playerHealthPotion.ToString ();
						}
					}
				}
			}
		}
		
		return _playerHealthPotion;
	}
	
	public void SaveTotalSoulsCollected()
	{
		// Saves the lifetime soul total under "SoulsCollected". It is also written by InitSave
		// after every load.
		PlayerPrefs.SetInt("SoulsCollected", _soulsCollectedTotal);
		if (!_serverSaveData_D.ContainsKey("SoulsCollected")) {
			_serverSaveData_D.Add ("SoulsCollected", _soulsCollectedTotal.ToString ());
		} else {
			_serverSaveData_D ["SoulsCollected"] = _soulsCollectedTotal.ToString ();
		}
	}
	
	public int GetTotalSoulsCollected()
	{
		if(PlayerPrefs.HasKey("SoulsCollected") && _userNameServer == _userNameLocal)
		{
			_soulsCollectedTotal = PlayerPrefs.GetInt("SoulsCollected");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("SoulsCollected")) {
				string val = _serverReciveData_D ["SoulsCollected"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _soulsCollectedTotal || _userNameServer != _userNameLocal) {
						_soulsCollectedTotal = serverVal;
						SaveTotalSoulsCollected ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("SoulsCollected")) {
							_serverSaveData_D.Add ("SoulsCollected", _soulsCollectedTotal.ToString ());
						} else {
							_serverSaveData_D ["SoulsCollected"] = _soulsCollectedTotal.ToString ();
						}
					}
				}
			}
		}
		
		return _soulsCollectedTotal;
	}

	public void SaveUpgradeBat()
	{
		PlayerPrefs.SetInt("BatUpgrade", _batUpgradeValue);
		if (!_serverSaveData_D.ContainsKey("BatUpgrade")) {
			_serverSaveData_D.Add ("BatUpgrade", _batUpgradeValue.ToString ());
		} else {
			_serverSaveData_D ["BatUpgrade"] = _batUpgradeValue.ToString ();
		}
	}
	
	public int GetSaveUpgradeBat()
	{
		// Example merge: local tier 2 and server "3" give 3, which is saved back immediately.
		// Local 4 and server "3" for the same user keeps 4 and queues it.
		if(PlayerPrefs.HasKey("BatUpgrade") && _userNameServer == _userNameLocal)
		{
			_batUpgradeValue = PlayerPrefs.GetInt("BatUpgrade");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("BatUpgrade")) {
				string val = _serverReciveData_D ["BatUpgrade"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _batUpgradeValue || _userNameServer != _userNameLocal) {
						_batUpgradeValue = serverVal;
						SaveUpgradeBat ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("BatUpgrade")) {
							_serverSaveData_D.Add ("BatUpgrade", _batUpgradeValue.ToString ());
						} else {
							_serverSaveData_D ["BatUpgrade"] = _batUpgradeValue.ToString ();
						}
					}
				}
			}
		}

		return _batUpgradeValue;
	}
	
	public void SaveUpgradeSword()
	{
		PlayerPrefs.SetInt("SwordUpgrade", _swordUpgradeValue);
		if (!_serverSaveData_D.ContainsKey("SwordUpgrade")) {
			_serverSaveData_D.Add ("SwordUpgrade", _swordUpgradeValue.ToString ());
		} else {
			_serverSaveData_D ["SwordUpgrade"] = _swordUpgradeValue.ToString ();
		}
	}
	
	public int GetSaveUpgradeSword()
	{
		// Same merge as the bat tier, under "SwordUpgrade". The result indexes _swordUpgrades_D.
		if(PlayerPrefs.HasKey("SwordUpgrade") && _userNameServer == _userNameLocal)
		{
			_swordUpgradeValue = PlayerPrefs.GetInt("SwordUpgrade");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("SwordUpgrade")) {
				string val = _serverReciveData_D ["SwordUpgrade"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _swordUpgradeValue || _userNameServer != _userNameLocal) {
						_swordUpgradeValue = serverVal;
						SaveUpgradeSword ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("SwordUpgrade")) {
							_serverSaveData_D.Add ("SwordUpgrade", _swordUpgradeValue.ToString ());
						} else {
							_serverSaveData_D ["SwordUpgrade"] = _swordUpgradeValue.ToString ();
						}
					}
				}
			}
		}

		return _swordUpgradeValue;
	}
	
	public void SaveUpgradePistol()
	{
		PlayerPrefs.SetInt("PistolUpgrade", _pistolUpgradeValue);
		if (!_serverSaveData_D.ContainsKey("PistolUpgrade")) {
			_serverSaveData_D.Add ("PistolUpgrade", _pistolUpgradeValue.ToString ());
		} else {
			_serverSaveData_D ["PistolUpgrade"] = _pistolUpgradeValue.ToString ();
		}
	}
	
	public int GetSaveUpgradePistol()
	{
		// Same merge under "PistolUpgrade". The result indexes _pistolUpgrades_D.
		if(PlayerPrefs.HasKey("PistolUpgrade") && _userNameServer == _userNameLocal)
		{
			_pistolUpgradeValue = PlayerPrefs.GetInt("PistolUpgrade");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("PistolUpgrade")) {
				string val = _serverReciveData_D ["PistolUpgrade"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _pistolUpgradeValue || _userNameServer != _userNameLocal) {
						_pistolUpgradeValue = serverVal;
						SaveUpgradePistol ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("PistolUpgrade")) {
							_serverSaveData_D.Add ("PistolUpgrade", _pistolUpgradeValue.ToString ());
						} else {
							_serverSaveData_D ["PistolUpgrade"] = _pistolUpgradeValue.ToString ();
						}
					}
				}
			}
		}

		return _pistolUpgradeValue;
	}
	
	public void SaveUpgradeAssualtRifle()
	{
		PlayerPrefs.SetInt("AssualtRifleUpgrade", _assaultRifileUpgradeValue);
		if (!_serverSaveData_D.ContainsKey("AssualtRifleUpgrade")) {
			_serverSaveData_D.Add ("AssualtRifleUpgrade", _assaultRifileUpgradeValue.ToString ());
		} else {
			_serverSaveData_D ["AssualtRifleUpgrade"] = _assaultRifileUpgradeValue.ToString ();
		}
	}
	
	public int GetSaveUpgradeAssualtRifle()
	{
		// Same merge under "AssualtRifleUpgrade". The result indexes _assaultRifileUpgrades_D.
		if(PlayerPrefs.HasKey("AssualtRifleUpgrade") && _userNameServer == _userNameLocal)
		{
			_assaultRifileUpgradeValue = PlayerPrefs.GetInt("AssualtRifleUpgrade");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("AssualtRifleUpgrade")) {
				string val = _serverReciveData_D ["AssualtRifleUpgrade"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _assaultRifileUpgradeValue || _userNameServer != _userNameLocal) {
						_assaultRifileUpgradeValue = serverVal;
						SaveUpgradeAssualtRifle ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("AssualtRifleUpgrade")) {
							_serverSaveData_D.Add ("AssualtRifleUpgrade", _assaultRifileUpgradeValue.ToString ());
						} else {
							_serverSaveData_D ["AssualtRifleUpgrade"] = _assaultRifileUpgradeValue.ToString ();
						}
					}
				}
			}
		}

		return _assaultRifileUpgradeValue;
	}

	public void SaveUpgradeShortGun()
	{
		PlayerPrefs.SetInt("ShortGunUpgrade", _shotGunUpgradeValue);
		if (!_serverSaveData_D.ContainsKey("ShortGunUpgrade")) {
			_serverSaveData_D.Add ("ShortGunUpgrade", _shotGunUpgradeValue.ToString ());
		} else {
			_serverSaveData_D ["ShortGunUpgrade"] = _shotGunUpgradeValue.ToString ();
		}
	}

	public int GetSaveUpgradeShortGun()
	{
		// Same merge under "ShortGunUpgrade". The result indexes _shotGunUpgrades_D.
		if(PlayerPrefs.HasKey("ShortGunUpgrade") && _userNameServer == _userNameLocal)
		{
			_shotGunUpgradeValue = PlayerPrefs.GetInt("ShortGunUpgrade");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("ShortGunUpgrade")) {
				string val = _serverReciveData_D ["ShortGunUpgrade"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _shotGunUpgradeValue || _userNameServer != _userNameLocal) {
						_shotGunUpgradeValue = serverVal;
						SaveUpgradeShortGun ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("ShortGunUpgrade")) {
							_serverSaveData_D.Add ("ShortGunUpgrade", _shotGunUpgradeValue.ToString ());
						} else {
							_serverSaveData_D ["ShortGunUpgrade"] = _shotGunUpgradeValue.ToString ();
						}
					}
				}
			}
		}
		
		return _shotGunUpgradeValue;
	}
	
	public void SaveUpgradeSplCoolDown()
	{
		// Persists the shared cooldown tier that all five skill Upgrade methods read.
		PlayerPrefs.SetInt("SplCoolDown", _splSkillCoolDownValue);
		if (!_serverSaveData_D.ContainsKey("SplCoolDown")) {
			_serverSaveData_D.Add ("SplCoolDown", _splSkillCoolDownValue.ToString ());
		} else {
			_serverSaveData_D ["SplCoolDown"] = _splSkillCoolDownValue.ToString ();
		}
	}
	
	public int GetSaveUpgradeSplCoolDown()
	{
		// A loaded value outside 0 to 5 breaks every skill cooldown lookup, because all five
		// skills share this index.
		if(PlayerPrefs.HasKey("SplCoolDown") && _userNameServer == _userNameLocal)
		{
			_splSkillCoolDownValue = PlayerPrefs.GetInt("SplCoolDown");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("SplCoolDown")) {
				string val = _serverReciveData_D ["SplCoolDown"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _splSkillCoolDownValue || _userNameServer != _userNameLocal) {
						_splSkillCoolDownValue = serverVal;
						SaveUpgradeSplCoolDown ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("SplCoolDown")) {
							_serverSaveData_D.Add ("SplCoolDown", _splSkillCoolDownValue.ToString ());
						} else {
							_serverSaveData_D ["SplCoolDown"] = _splSkillCoolDownValue.ToString ();
						}
					}
				}
			}
		}

		return _splSkillCoolDownValue;
	}
	
	public void SaveUpgradeSplGeneric()
	{
		// Persists the shared generic tier that picks damage or duration for all five skills.
		PlayerPrefs.SetInt("SplGeneric", _splSkillGenericValue);
		if (!_serverSaveData_D.ContainsKey("SplGeneric")) {
			_serverSaveData_D.Add ("SplGeneric", _splSkillGenericValue.ToString ());
		} else {
			_serverSaveData_D ["SplGeneric"] = _splSkillGenericValue.ToString ();
		}
	}
	
	public int GetSaveUpgradeSplGeneric()
	{
		if(PlayerPrefs.HasKey("SplGeneric") && _userNameServer == _userNameLocal)
		{
			_splSkillGenericValue = PlayerPrefs.GetInt("SplGeneric");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("SplGeneric")) {
				string val = _serverReciveData_D ["SplGeneric"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _splSkillGenericValue || _userNameServer != _userNameLocal) {
						_splSkillGenericValue = serverVal;
						SaveUpgradeSplGeneric ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("SplGeneric")) {
							_serverSaveData_D.Add ("SplGeneric", _splSkillGenericValue.ToString ());
						} else {
							_serverSaveData_D ["SplGeneric"] = _splSkillGenericValue.ToString ();
						}
					}
				}
			}
		}

		return _splSkillGenericValue;
	}

	public void SaveHighestLevelPlayed()
	{
		// Persists the highest level under "HighestLevelPlayed". InitSave also writes it after
		// every load.
		PlayerPrefs.SetInt("HighestLevelPlayed", _highestLevelPlayed);
		if (!_serverSaveData_D.ContainsKey("HighestLevelPlayed")) {
			_serverSaveData_D.Add ("HighestLevelPlayed", _highestLevelPlayed.ToString ());
		} else {
			_serverSaveData_D ["HighestLevelPlayed"] = _highestLevelPlayed.ToString ();
		}
	}
	
	public int GetSaveHighestLevelPlayed()
	{
		// The merge keeps the higher level for the same user, and a different user's server value
		// replaces the local one outright.
		if(PlayerPrefs.HasKey("HighestLevelPlayed") && _userNameServer == _userNameLocal)
		{
			_highestLevelPlayed = PlayerPrefs.GetInt("HighestLevelPlayed");
		}

		if (!IsServerDataReceived && _serverReciveData_D != null) {
			if (_serverReciveData_D.ContainsKey ("HighestLevelPlayed")) {
				string val = _serverReciveData_D ["HighestLevelPlayed"];
				if (val != null) {
					Int32 serverVal = Convert.ToInt32 (val);
					if (serverVal > _highestLevelPlayed || _userNameServer != _userNameLocal) {
						_highestLevelPlayed = serverVal;
						SaveHighestLevelPlayed ();
					} else {
						if (!_serverSaveData_D.ContainsKey ("HighestLevelPlayed")) {
							_serverSaveData_D.Add ("HighestLevelPlayed", _highestLevelPlayed.ToString ());
						} else {
							_serverSaveData_D ["HighestLevelPlayed"] = _highestLevelPlayed.ToString ();
						}
					}
				}
			}
		}
		
		return _highestLevelPlayed;
	}


	//@@ --- These methods are the major once through which data is saved and loaded
	public void OnLoad()
	{
		// mobile. upgrades.
		GetSavedUpgradeHealthPotion();
		// OnLoad calls each getter once for its side effect of filling the field, and the returned
		// values are discarded. Every getter runs while IsServerDataReceived is still false, so
		// each one merges its server key.
		GetSavedUpgradePlayerHealth();
		GetSavedGameHighScore();
		GetSavedIsSwordAcquired();
		GetSavedIsAssaultRifileAcquired();
		GetSavedIsShortGunAcquired();
		GetSavedIsPlayer1Locked ();
		GetSavedIsPlayer2Locked ();
		GetSavedIsPlayer3Locked ();
		GetSavedIsPlayer4Locked ();
		GetSavedIsPlayer5Locked ();
		GetTotalSoulsCollected ();
		GetSaveUpgradeBat ();
		GetSaveUpgradeSword ();
		GetSaveUpgradePistol ();
		GetSaveUpgradeAssualtRifle ();
		GetSaveUpgradeShortGun ();
		GetSaveUpgradeSplCoolDown ();
		GetSaveUpgradeSplGeneric ();

		GetSaveHighestLevelPlayed ();

		// Reads the ads flag last among the getters. It also sets GCInfo.removeAds when
		// PlayerPrefs holds a value for the current user.
		GetSavedIsAdsActive ();
		// Closing the merge here makes later getter calls read only PlayerPrefs, so server data is
		// applied at most once per Init.
		IsServerDataReceived = true;
		// InitSave runs after the flag is set, so its Save calls only write. It fills PlayerPrefs
		// and the outgoing data for the flags, level, ads and souls even when no key existed yet.
		InitSave();
	}

	private void InitSave()
	{
		// Upgrade tiers, potions, player health and the high score are not rewritten here. They
		// reach the outgoing data only through the merge branches or a later SaveData.
		SaveIsSwordAcquired();
		SaveIsAssaultRifileAcquired();
		SaveIsShortGunAcquired();
		SaveIsPlayer1Locked ();
		SaveIsPlayer2Locked ();
		SaveIsPlayer3Locked ();
		SaveIsPlayer4Locked ();
		SaveIsPlayer5Locked ();
		SaveHighestLevelPlayed ();

		SaveIsAdsActive ();
		SaveTotalSoulsCollected ();
	}
}
