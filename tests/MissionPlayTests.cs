using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs in a mission, played from the start: log in, queue a mission offline with bots, wait for the HUD.
/// </summary>
public class MissionPlayTests
{
	static readonly string[] intoMission = new[] { "!type NameInput=Alice", "!tap ConfirmButton", "!tap AcceptButton", "queue Mission_Jungle01" }
		.Concat(Enumerable.Repeat("!tap HUD(Clone)/ScaleRoot", 6)).ToArray();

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
}
