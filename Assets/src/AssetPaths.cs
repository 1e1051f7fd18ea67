/*
 * Asset path strings held as compile-time constants: one group per numbered character folder,
 * followed by paths under the Miscellaneous folder. Each character group pairs one path in its
 * Ranks subfolder with one or more paths in its Skins subfolder, and the folder number is repeated
 * inside each path. Because the members are const, their values are copied into every place that
 * uses them, so changing one means rebuilding every assembly that refers to it.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Contracts;


/// <summary>
/// Groups run in text order of folder number: 0, 1, 10 to 19, 2, 20 and so on. A new character
/// therefore sorts by its number as text, not as a number.
/// </summary>
public class AssetPaths
{
	//Characters
	//Character 0
	public const string SpaceMarine_R0 = "Characters/0/Ranks/SpaceMarine_R0";
	/// <summary>
	/// Folder 0 has three skin paths, S0 to S2, and all of them share the base name used by its
	/// rank path.
	/// </summary>
	public const string SpaceMarine_S0 = "Characters/0/Skins/SpaceMarine_S0";
	public const string SpaceMarine_S1 = "Characters/0/Skins/SpaceMarine_S1";
	public const string SpaceMarine_S2 = "Characters/0/Skins/SpaceMarine_S2";

	//Character 1
	public const string Rayvin_R0 = "Characters/1/Ranks/Rayvin_R0";
	/// <summary>
	/// In folder 1 the rank file is named Rayvin while the skin files are named Xeno. These paths
	/// cannot be rebuilt from a single base name and the folder number.
	/// </summary>
	public const string Xeno_S0 = "Characters/1/Skins/Xeno_S0";
	public const string Xeno_S1 = "Characters/1/Skins/Xeno_S1";
	public const string Xeno_S2 = "Characters/1/Skins/Xeno_S2";

	//Character 10
	public const string Gwarnar_R0 = "Characters/10/Ranks/Gwarnar_R0";
	/// <summary>
	/// Folder 10 comes straight after folder 1 because of the text ordering; its rank and its three
	/// skins share the Gwarnar name.
	/// </summary>
	public const string Gwarnar_S0 = "Characters/10/Skins/Gwarnar_S0";
	public const string Gwarnar_S1 = "Characters/10/Skins/Gwarnar_S1";
	public const string Gwarnar_S2 = "Characters/10/Skins/Gwarnar_S2";

	//Character 11
	public const string Sylvester_R0 = "Characters/11/Ranks/Sylvester_R0";
	/// <summary>
	/// Sylvester has a single skin, S0, as do most of the characters below.
	/// </summary>
	public const string Sylvester_S0 = "Characters/11/Skins/Sylvester_S0";

	//Character 12
	public const string TaOra_R0 = "Characters/12/Ranks/TaOra_R0";
	/// <summary>
	/// TaOra is one of the few groups with skins S0 through S2.
	/// </summary>
	public const string TaOra_S0 = "Characters/12/Skins/TaOra_S0";
	public const string TaOra_S1 = "Characters/12/Skins/TaOra_S1";
	public const string TaOra_S2 = "Characters/12/Skins/TaOra_S2";

	//Character 13
	public const string EngineerRobot_R0 = "Characters/13/Ranks/EngineerRobot_R0";
	/// <summary>
	/// Folders 13 through 16 each follow the plain pattern: one rank path and one S0 skin path with
	/// the same base name.
	/// </summary>
	public const string EngineerRobot_S0 = "Characters/13/Skins/EngineerRobot_S0";

	//Character 14
	public const string LavaLarva_R0 = "Characters/14/Ranks/LavaLarva_R0";
	public const string LavaLarva_S0 = "Characters/14/Skins/LavaLarva_S0";

	//Character 15
	public const string Megaton_R0 = "Characters/15/Ranks/Megaton_R0";
	public const string Megaton_S0 = "Characters/15/Skins/Megaton_S0";

	//Character 16
	public const string Snipes_R0 = "Characters/16/Ranks/Snipes_R0";
	public const string Snipes_S0 = "Characters/16/Skins/Snipes_S0";

	//Character 17
	public const string DashGalactic_R0 = "Characters/17/Ranks/DashGalactic_R0";
	/// <summary>
	/// DashGalactic in folder 17 again has three skins, S0 to S2.
	/// </summary>
	public const string DashGalactic_S0 = "Characters/17/Skins/DashGalactic_S0";
	public const string DashGalactic_S1 = "Characters/17/Skins/DashGalactic_S1";
	public const string DashGalactic_S2 = "Characters/17/Skins/DashGalactic_S2";

	//Character 18
	public const string ToxonSoldier_R0 = "Characters/18/Ranks/ToxonSoldier_R0";
	/// <summary>
	/// Folders 18 and 19 use the Toxon prefix in their names; the same prefix appears again in
	/// folders 36, 39, 42, 43 and 44.
	/// </summary>
	public const string ToxonSoldier_S0 = "Characters/18/Skins/ToxonSoldier_S0";

	//Character 19
	public const string ToxonSniper_R0 = "Characters/19/Ranks/ToxonSniper_R0";
	public const string ToxonSniper_S0 = "Characters/19/Skins/ToxonSniper_S0";

	//Character 2
	public const string Bud_R0 = "Characters/2/Ranks/Bud_R0";
	/// <summary>
	/// Folder 2 sits after 19 in text order, before 20.
	/// </summary>
	public const string Bud_S0 = "Characters/2/Skins/Bud_S0";
	public const string Bud_S1 = "Characters/2/Skins/Bud_S1";
	public const string Bud_S2 = "Characters/2/Skins/Bud_S2";
	/// <summary>
	/// This extra skin for folder 2 jumps to number 99 and uses the base name BudSuit rather than
	/// Bud, so skin numbers in this folder are not contiguous.
	/// </summary>
	public const string BudSuit_S99 = "Characters/2/Skins/BudSuit_S99";

	//Character 20
	public const string Magmasaurus_R0 = "Characters/20/Ranks/Magmasaurus_R0";
	public const string Magmasaurus_S0 = "Characters/20/Skins/Magmasaurus_S0";

	//Character 21
	public const string SludgeMonster_R0 = "Characters/21/Ranks/SludgeMonster_R0";
	public const string SludgeMonster_S0 = "Characters/21/Skins/SludgeMonster_S0";

	//Character 22
	public const string JungleBombBeetle_R0 = "Characters/22/Ranks/JungleBombBeetle_R0";
	/// <summary>
	/// Folder 22 names its rank file JungleBombBeetle but its skin file BombBeetle.
	/// </summary>
	public const string BombBeetle_S0 = "Characters/22/Skins/BombBeetle_S0";

	//Character 23
	public const string MutantWorm_R0 = "Characters/23/Ranks/MutantWorm_R0";
	public const string MutantWorm_S0 = "Characters/23/Skins/MutantWorm_S0";

	//Character 24
	public const string SludgeBlobs_R0 = "Characters/24/Ranks/SludgeBlobs_R0";
	public const string SludgeBlobs_S0 = "Characters/24/Skins/SludgeBlobs_S0";

	//Character 25
	public const string GiantSludgeMonster_R0 = "Characters/25/Ranks/GiantSludgeMonster_R0";

	//Character 26
	public const string SlybackMechanic_R0 = "Characters/26/Ranks/SlybackMechanic_R0";
	/// <summary>
	/// Folder 25 above is the only group in this class with a rank path and no skin path.
	/// </summary>
	public const string SlybackMechanic_S0 = "Characters/26/Skins/SlybackMechanic_S0";

	//Character 27
	public const string SlybackFlameshot_R0 = "Characters/27/Ranks/SlybackFlameshot_R0";
	public const string SlybackFlameshot_S0 = "Characters/27/Skins/SlybackFlameshot_S0";

	//Character 28
	public const string SlybackLavaLobber_R0 = "Characters/28/Ranks/SlybackLavaLobber_R0";
	public const string SlybackLavaLobber_S0 = "Characters/28/Skins/SlybackLavaLobber_S0";

	//Character 29
	public const string Thresher_R0 = "Characters/29/Ranks/Thresher_R0";
	public const string Thresher_S0 = "Characters/29/Skins/Thresher_S0";

	//Character 3
	public const string MQuintok_R0 = "Characters/3/Ranks/MQuintok_R0";
	/// <summary>
	/// Folder 3 follows 29 in text order, before 30.
	/// </summary>
	public const string MQuintok_S0 = "Characters/3/Skins/MQuintok_S0";

	//Character 30
	public const string Hardclaw_R0 = "Characters/30/Ranks/Hardclaw_R0";
	public const string Hardclaw_S0 = "Characters/30/Skins/Hardclaw_S0";

	//Character 31
	public const string GreenBlobs_R0 = "Characters/31/Ranks/GreenBlobs_R0";
	public const string GreenBlobs_S0 = "Characters/31/Skins/GreenBlobs_S0";

	//Character 32
	public const string TankBug_R0 = "Characters/32/Ranks/TankBug_R0";
	public const string TankBug_S0 = "Characters/32/Skins/TankBug_S0";

	//Character 33
	public const string SludgeMine_R0 = "Characters/33/Ranks/SludgeMine_R0";
	public const string SludgeMine_S0 = "Characters/33/Skins/SludgeMine_S0";

	//Character 34
	public const string NullHealingTower_R0 = "Characters/34/Ranks/NullHealingTower_R0";
	public const string NullHealingTower_S0 = "Characters/34/Skins/NullHealingTower_S0";

	//Character 35
	public const string TempleDefender_R0 = "Characters/35/Ranks/TempleDefender_R0";
	public const string TempleDefender_S0 = "Characters/35/Skins/TempleDefender_S0";

	//Character 36
	public const string ToxonCenturySoldier_R0 = "Characters/36/Ranks/ToxonCenturySoldier_R0";
	public const string ToxonCenturySoldier_S0 = "Characters/36/Skins/ToxonCenturySoldier_S0";

	//Character 37
	public const string EmmaNull_R0 = "Characters/37/Ranks/EmmaNull_R0";
	/// <summary>
	/// Folder 37 pairs a rank named EmmaNull with a skin named Emma0, another group whose names
	/// differ between the two subfolders.
	/// </summary>
	public const string Emma0_S0 = "Characters/37/Skins/Emma0_S0";

	//Character 39
	public const string ToxonChief_R0 = "Characters/39/Ranks/ToxonChief_R0";
	public const string ToxonChief_S0 = "Characters/39/Skins/ToxonChief_S0";

	//Character 4
	public const string PlantMonster_R0 = "Characters/4/Ranks/PlantMonster_R0";
	/// <summary>
	/// Folder 4 comes after 39 and before 40 in text order.
	/// </summary>
	public const string PlantMonster_S0 = "Characters/4/Skins/PlantMonster_S0";

	//Character 40
	public const string LargeSludge_R0 = "Characters/40/Ranks/LargeSludge_R0";
	public const string LargeSludge_S0 = "Characters/40/Skins/LargeSludge_S0";

	//Character 41
	public const string SCRAPR_R0 = "Characters/41/Ranks/SCRAPR_R0";
	public const string SCRAPR_S0 = "Characters/41/Skins/SCRAPR_S0";
	/// <summary>
	/// SCRAPR in folder 41 has two skins, S0 and S1.
	/// </summary>
	public const string SCRAPR_S1 = "Characters/41/Skins/SCRAPR_S1";
	
	//Character 42
	public const string ToxonGrenadier_R0 = "Characters/42/Ranks/ToxonGrenadier_R0";
	public const string ToxonGrenadier_S0 = "Characters/42/Skins/ToxonGrenadier_S0";
	//Character 43
	public const string ToxonShieldSoldier_R0 = "Characters/43/Ranks/ToxonShieldSoldier_R0";
	public const string ToxonShieldSoldier_S0 = "Characters/43/Skins/ToxonShieldSoldier_S0";

	//Character 44
	public const string ToxonWalkingTank_R0 = "Characters/44/Ranks/ToxonWalkingTank_R0";
	/// <summary>
	/// Folder 44 ends the two-digit run that started at 40.
	/// </summary>
	public const string ToxonWalkingTank_S0 = "Characters/44/Skins/ToxonWalkingTank_S0";

	//Character 5
	public const string DashDrone_R0 = "Characters/5/Ranks/DashDrone_R0";
	/// <summary>
	/// Folders 5 to 9 follow 44 because single digits sort after every number that starts with a
	/// lower digit.
	/// </summary>
	public const string DashDrone_S0 = "Characters/5/Skins/DashDrone_S0";

	//Character 6
	public const string ProximityMine_R0 = "Characters/6/Ranks/ProximityMine_R0";
	public const string ProximityMine_S0 = "Characters/6/Skins/ProximityMine_S0";

	//Character 7
	public const string Necro_R0 = "Characters/7/Ranks/Necro_R0";
	public const string Necro_S0 = "Characters/7/Skins/Necro_S0";

	//Character 8
	public const string NecroMinion_R0 = "Characters/8/Ranks/NecroMinion_R0";
	public const string NecroMinion_S0 = "Characters/8/Skins/NecroMinion_S0";

	//Character 9
	public const string Lectron_R0 = "Characters/9/Ranks/Lectron_R0";
	public const string Lectron_S0 = "Characters/9/Skins/Lectron_S0";

	//Character 99
	public const string CombatDummy_R0 = "Characters/99/Ranks/CombatDummy_R0";
	/// <summary>
	/// Folder 99 sorts after 9 as text, so it closes the character section.
	/// </summary>
	public const string CombatDummy_S0 = "Characters/99/Skins/CombatDummy_S0";

	//Miscellaneous
	//General
	public const string CameraPrefab = "Miscellaneous/CameraPrefab";
	/// <summary>
	/// Miscellaneous paths carry no folder number; these three sit directly in the Miscellaneous
	/// folder.
	/// </summary>
	public const string CharacterIntroOverlay = "Miscellaneous/CharacterIntroOverlay";
	public const string DefaultAstarPath = "Miscellaneous/DefaultAstarPath";

	//Effects
	public const string CoinBurst = "Miscellaneous/Effects/CoinBurst";
	/// <summary>
	/// Effect paths live in Miscellaneous/Effects; LevelUp and LevelUpEffect are separate paths
	/// despite their similar names.
	/// </summary>
	public const string Destructibles_AztecPot_Explode = "Miscellaneous/Effects/Destructibles_AztecPot_Explode";
	public const string LevelUp = "Miscellaneous/Effects/LevelUp";
	public const string LevelUpEffect = "Miscellaneous/Effects/LevelUpEffect";
	public const string SatelliteBeam = "Miscellaneous/Effects/SatelliteBeam";
	public const string ShadowMaterial = "Miscellaneous/Effects/ShadowMaterial";
	public const string Spawn = "Miscellaneous/Effects/Spawn";
	public const string StunnedEffect = "Miscellaneous/Effects/StunnedEffect";
	public const string SynergyEffects = "Miscellaneous/Effects/SynergyEffects";
	public const string TeleportEffect = "Miscellaneous/Effects/TeleportEffect";
	public const string WormholeSpawnEffect = "Miscellaneous/Effects/WormholeSpawnEffect";

	//Event Systems
	public const string EventSystemMobile = "Miscellaneous/EventSystemMobile";
	/// <summary>
	/// Two event system paths, one named for mobile and one for standalone; this class does not
	/// choose between them.
	/// </summary>
	public const string EventSystemStandalone = "Miscellaneous/EventSystemStandalone";
	//Game
	public const string GameCamera = "Miscellaneous/GameCamera";
	/// <summary>
	/// GameCamera is a different path from CameraPrefab above, although both sit directly in the
	/// Miscellaneous folder.
	/// </summary>
	public const string InControlManager = "Miscellaneous/InControlManager";

	//Item Crates
	public const string Crate_0 = "Miscellaneous/ItemCrates/Crate_0";
	/// <summary>
	/// The six crate paths inside Miscellaneous/ItemCrates differ only in their trailing digit, 0
	/// to 5.
	/// </summary>
	public const string Crate_1 = "Miscellaneous/ItemCrates/Crate_1";
	public const string Crate_2 = "Miscellaneous/ItemCrates/Crate_2";
	public const string Crate_3 = "Miscellaneous/ItemCrates/Crate_3";
	public const string Crate_4 = "Miscellaneous/ItemCrates/Crate_4";
	public const string Crate_5 = "Miscellaneous/ItemCrates/Crate_5";
	//Mission Complete Dialog
	public const string MissionCompleteText = "Miscellaneous/MissionCompleteText";
	//Mission Failed Dialog
	public const string MissionFailedText = "Miscellaneous/MissionFailedText";

	//Missions
	public const string NavmeshPrebaker = "Miscellaneous/NavmeshPrebaker";

	//Pickups
	public const string Pickup_BonusStar = "Miscellaneous/Pickups/Pickup_BonusStar";
	/// <summary>
	/// Pickup paths share the Miscellaneous/Pickups folder and the Pickup_ prefix.
	/// </summary>
	public const string Pickup_Energy = "Miscellaneous/Pickups/Pickup_Energy";
	public const string Pickup_Health = "Miscellaneous/Pickups/Pickup_Health";
	public const string Pickup_HealthOrb = "Miscellaneous/Pickups/Pickup_HealthOrb";
	public const string Pickup_ItemChest = "Miscellaneous/Pickups/Pickup_ItemChest";
	public const string Pickup_Star = "Miscellaneous/Pickups/Pickup_Star";

	//Tutorial Prefabs
	public const string EquipTutorialController = "Miscellaneous/TutorialPrefabs/EquipTutorialController";
	/// <summary>
	/// Tutorial paths share the Miscellaneous/TutorialPrefabs folder.
	/// </summary>
	public const string TutorialController = "Miscellaneous/TutorialPrefabs/TutorialController";
	public const string TutorialIntroComic = "Miscellaneous/TutorialPrefabs/TutorialIntroComic";
	public const string TutorialOutroComic = "Miscellaneous/TutorialPrefabs/TutorialOutroComic";
}
