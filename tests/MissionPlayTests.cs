using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using TorlaNex.RocketBoy.Contracts;
using Xunit;

/// <summary>
/// Jobs in a mission, played from the start: log in, queue a mission offline with bots, wait for the HUD.
/// </summary>
public class MissionPlayTests
{
	static readonly string[] intoMission = new[] { "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton", "queue Mission_Jungle01" }
		.Concat(Enumerable.Repeat("!tap HUD(Clone)/ScaleRoot", 6)).ToArray();

	/// <summary>As intoMission, with the game four times as fast once logged in, so a fight takes a few lines.</summary>
	static readonly string[] intoMissionFast = intoMission.Take(3).Concat(new[] { "timescale 4" }).Concat(intoMission.Skip(3)).ToArray();

	/// <summary>The logunitinfo block of the local player's unit in the last such listing.</summary>
	static string LocalUnitInfo(string output)
	{
		var blocks = Regex.Split(output, @"(?=^Id: \d+)", RegexOptions.Multiline);
		return blocks.Last(b => b.Contains("IsMine: True"));
	}

	static string[] Pause(int lines)
	{
		return Enumerable.Repeat(string.Empty, lines).ToArray();
	}

	/// <summary>The unit blocks of the n-th logunitinfo listing in the output.</summary>
	static string[] Listing(string output, int nth)
	{
		string[] listings = Regex.Split(output, @"^logunitinfo\r?$", RegexOptions.Multiline);
		return Regex.Split(listings[nth], @"(?=^Id: \d+)", RegexOptions.Multiline).Where(b => b.StartsWith("Id: ")).ToArray();
	}

	static int Hp(string unit)
	{
		return int.Parse(Regex.Match(unit, @"HP: (\d+)/").Groups[1].Value);
	}

	static float[] Cooldowns(string[] units)
	{
		return units.SelectMany(u => Regex.Matches(u, @"Cooldown: ([\d.E-]+)").Cast<Match>())
			.Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	// The spawner lists the units by name: Bud, Combat Dummy, Dash Galactic, Gwarnar, Rayvin, SCRAPR, Space Marine,
	// Toxon Sniper, Toxon Soldier. A drop on the HUD lands on the level where the camera looks; the camera follows the
	// player's unit, so the unit is first put at the origin.
	static readonly string[] spawnerAtOrigin = { "teleport 0 0 0", "", "", "spawner" };
	const string dummy = "!drag SpawnTemplate(Clone)#2 HUD(Clone)/ScaleRoot";
	const string sniper = "!drag SpawnTemplate(Clone)#8 HUD(Clone)/ScaleRoot";
	const string soldier = "!drag SpawnTemplate(Clone)#9 HUD(Clone)/ScaleRoot";
	// Where the player's unit walks to: beyond the dropped units, so the bots that follow it pass them.
	const string beyondTheDrop = "teleport -24 0 -17";
	// A few steps before the dropped unit, facing it; a teleport also closes the console, which holds the player's
	// control while it is open.
	const string facingTheDrop = "teleport -18 0 -16";

	[Fact]
	public void AKilledPlayerSeesTheReviveModalAndAnAllyInRangeRevivesIt()
	{
		string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
			intoMission.Concat(new[] { "killme", "logunitinfo", "!tap Menu_ReviveModal(Clone)/Window/Reviving" }).Concat(Pause(40)).Concat(new[] { "logunitinfo" }).ToArray());
		Assert.DoesNotContain("Nothing to touch at Menu_ReviveModal(Clone)", output);
		string dead = LocalUnitInfo(output.Substring(0, output.LastIndexOf("logunitinfo")));
		Assert.Matches(@"HP: 0/\d+", dead);
		Assert.Contains("State: dead", dead);
		string revived = LocalUnitInfo(output);
		Assert.Matches(@"HP: (\d+)/\1", revived);
		Assert.DoesNotContain("State: dead", revived);
	}

	[Fact]
	public void AddAbilityGivesTheSelectedUnitTheAbility()
	{
		string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
			intoMission.Concat(new[] { "logunitinfo", "addability 9", "logunitinfo" }).ToArray());
		Assert.DoesNotContain("Item Turret", LocalUnitInfo(output.Substring(0, output.LastIndexOf("logunitinfo"))));
		Assert.Contains("Ability: Item Turret", LocalUnitInfo(output));
	}

	[Fact]
	public void TheBotsAbilitiesHitTargetsAndCoolDownUntilNocooldown()
	{
		string[] look = { "logunitinfo", "" };
		// The dummies are dropped at the normal pace and listed at once, before the bots can have killed one.
		string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
			intoMissionFast.Concat(spawnerAtOrigin).Concat(new[] { "timescale 1", dummy, dummy, dummy }).Concat(look)
			.Concat(new[] { "timescale 4", beyondTheDrop }).Concat(Pause(6))
			.Concat(look).Concat(look).Concat(new[] { "nocooldown" }).Concat(look).Concat(look).ToArray());
		float[] before = Enumerable.Range(1, 3).SelectMany(n => Cooldowns(Listing(output, n))).ToArray();
		float[] after = Enumerable.Range(4, 2).SelectMany(n => Cooldowns(Listing(output, n))).ToArray();
		Assert.Equal(3, Listing(output, 1).Count(u => u.Contains("Unit: 99: Combat Dummy")));
		Assert.Contains(before, c => c > 0.1f);
		Assert.All(after, c => Assert.True(c <= 0.101f));
		// Three dummies of 400: what they lack, the bots' abilities took (a dead dummy is gone from the listing).
		Assert.True(Listing(output, 5).Where(u => u.Contains("Unit: 99: Combat Dummy")).Sum(u => Hp(u)) < 1200);
	}

	[Fact]
	public void SpawnedEnemiesAttackAndTheBotsThatFollowThePlayerFightThem()
	{
		string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
			intoMissionFast.Concat(spawnerAtOrigin).Concat(new[] { soldier, sniper, beyondTheDrop })
			.Concat(Pause(12)).Concat(new[] { "logunitinfo" }).ToArray());
		string[] units = Listing(output, 1);
		string[] players = units.Where(u => !u.Contains("Toxon")).ToArray();
		string[] enemies = units.Where(u => u.Contains("Toxon")).ToArray();
		Assert.Equal(4, players.Length);
		Assert.Contains(players, u => Hp(u) < int.Parse(Regex.Match(u, @"HP: \d+/(\d+)").Groups[1].Value));
		// The player's own unit does not fire by itself: what the enemies lost, the bots dealt.
		Assert.True(enemies.Length < 2 || enemies.Any(u => Hp(u) < 400));
	}

	[Fact]
	public void GodmodeResistsTheEnemyGoldengunRewritesTheDamageAndMonsterkillKillsTheEnemies()
	{
		string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
			intoMissionFast.Concat(new[] { "removebots", "godmode true", "goldengun" }).Concat(spawnerAtOrigin)
			.Concat(new[] { soldier, "teleport -16 0 -11" }).Concat(Pause(8))
			.Concat(new[] { "logunitinfo", "godmode false" }).Concat(Pause(8)).Concat(new[] { "logunitinfo", "monsterkill", "logunitinfo" }).ToArray());
		string godmode = Listing(output, 1).Single(u => u.Contains("IsMine: True"));
		Assert.Matches(@"HP: (\d+)/\1", godmode);
		Assert.Contains("InherentDamage: -999", godmode);
		Assert.Matches(@"HP: (\d+)/(?!\1)", Listing(output, 2).Single(u => u.Contains("IsMine: True")));
		Assert.Contains("HP: 0/400", Listing(output, 3).Single(u => u.Contains("Toxon Soldier")));
	}

	[Fact]
	public void APremiumReviveCostsHardCurrency()
	{
		string dataDir = StartRun.NewDataDir();
		string output = StartRun.Run(dataDir, "localhost",
			intoMission.Take(3).Concat(new[] { "hard 50" }).Concat(intoMission.Skip(3)).Concat(new[] { "removebots", "killme",
				"!tap Menu_ReviveModal(Clone)/Window/ReviveButton", "!tap Menu_ConfirmPurchaseModal(Clone)/Window/Costs/SelectCostTemplate(Clone)" })
			.Concat(Pause(12)).Concat(new[] { "logunitinfo" }).ToArray());
		Assert.DoesNotContain("Nothing to touch at Menu_", output);
		string mine = LocalUnitInfo(output);
		Assert.Matches(@"HP: (\d+)/\1", mine);
		Assert.DoesNotContain("State: dead", mine);
		Assert.Equal(40, StartRun.Saved(dataDir).GetCurrency(CurrencyType.Hard));
	}

	[Fact]
	public void TappingTheFirstAbilityButtonFiresThePlayersAbility()
	{
		string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
			intoMission.Concat(new[] { "removebots" }).Concat(spawnerAtOrigin).Concat(new[] { dummy, "logunitinfo", facingTheDrop, "!tap TwinStickSetup", "logunitinfo" }).ToArray());
		string[] before = Listing(output, 1), after = Listing(output, 2);
		Assert.Contains("State: READY", Regex.Match(before.Single(u => u.Contains("IsMine: True")), "Ability: .*").Value);
		Assert.Equal(400, Hp(before.Single(u => u.Contains("Combat Dummy"))));
		// The unit's first ability is the one of slot 0: it cools down, and the dummy lost what it dealt (no bots are left).
		Assert.Contains("State: NOT_READY", Regex.Match(after.Single(u => u.Contains("IsMine: True")), "Ability: .*").Value);
		Assert.True(Hp(after.Single(u => u.Contains("Combat Dummy"))) < 400);
	}
}
