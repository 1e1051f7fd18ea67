/*
 * Drives Start.exe through StartRun with console commands and taps on standard input, then checks
 * the printed output and a saved screenshot. A third test writes an animator definition as a JSON
 * asset and steps an Animator through a triggered transition and a timed one.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The stand-ins' rules that the jobs rest on, run through the game's own code where it has a path to them.
/// </summary>
public class StandInRulesTests
{
    [Fact]
    public void ConsoleCommandsFindLowerCasedMenusReportTheInnermostExceptionAndSaveAScreenshot()
    {
        // A fresh data folder per run means only this run's screenshot can be in Screenshots.
        string dataDir = StartRun.NewDataDir();
        string output = StartRun.Run(dataDir, "localhost", "menu Menu_DailyReward", "printplayerdata false", "snap");
        Assert.DoesNotContain("Cannot create Menu", output);
        // The menu command closes the console: its recent-command buttons are made under an inactive parent.
        Assert.DoesNotContain("GenerateRecentCommands", output);
        // The printplayerdata command throws, and the output must show the innermost
        // NullReferenceException with its stack at Console.PrintPlayerData, followed by its
        // rethrow as TargetInvocationException.
        Assert.Contains("NullReferenceException: Object reference not set to an instance of an object\n  at Console.PrintPlayerData", output);
        Assert.Contains("Rethrow as TargetInvocationException", output);
        // Single fails unless the snap command left exactly one png.
        byte[] png = File.ReadAllBytes(Assert.Single(Directory.GetFiles(Path.Combine(dataDir, "Screenshots"), "*.png")));
        // Compares bytes 0 to 3 and 16 to 23 of the screenshot against fixed values.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 7, 128, 0, 0, 4, 56 }, new[] { png[0], png[1], png[2], png[3], png[16], png[17], png[18], png[19], png[20], png[21], png[22], png[23] });
    }

    [Fact]
    public void AModalRefusesTapsOnTheMenuBelowUntilItCloses()
    {
        string output = StartRun.Run(StartRun.NewDataDir(), "localhost",
            "menu menu_genericpopupmodal", "!type NameInput=Alice", "!tap ConfirmButton", "!tap LandingButton",
            "!tap AcceptButton", "!tap NameInput", "!tap ConfirmButton", "!tap LandingButton");
        int first = output.IndexOf("Nothing to touch at LandingButton", StringComparison.Ordinal);
        // Passing output as the message prints the whole run when the refusal is missing.
        Assert.True(first >= 0, output);
        // Searching again from just past the first hit must find nothing, so only one of the two
        // LandingButton taps is refused.
        Assert.Equal(-1, output.IndexOf("Nothing to touch at LandingButton", first + 1, StringComparison.Ordinal));
    }

    [Fact]
    public void ATriggerMovesTheAnimatorToATaggedStateAfterTheStatesLength()
    {
        // The asset is written under Resources.RootPath so that Resources.Load below finds it by a
        // lower-cased path without the extension.
        string file = Path.Combine(Resources.RootPath, "Animators", "StandInRulesTest.asset.json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "{ \"states\": [ {\"name\": \"Idle\"}, {\"name\": \"Open\", \"length\": 1.0}, {\"name\": \"Done\", \"tag\": \"complete\"} ]," +
            " \"transitions\": [ {\"from\": \"Idle\", \"to\": \"Open\", \"trigger\": \"Open\"}, {\"from\": \"Open\", \"to\": \"Done\"} ] }");
        try
        {
            var animator = new Animator { runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("animators/standinrulestest") };
            // Idle stays current, because its only transition needs the Open trigger.
            animator.Update(0.5f);
            Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            animator.SetTrigger("Open");
            animator.Update(0.1f);
            // The expected normalizedTime is 0.5 of Open's length 1.0, so the 0.1 update only
            // takes the transition, and time in Open counts from this 0.5.
            animator.Update(0.5f);
            AnimatorStateInfo open = animator.GetCurrentAnimatorStateInfo(0);
            Assert.True(open.IsName("Open"));
            Assert.Equal(0.5f, open.normalizedTime, 3);
            Assert.False(open.IsTag("complete"));
            // A further 0.5 reaches Open's length of 1.0, and the transition without a trigger
            // moves to the state tagged complete.
            animator.Update(0.5f);
            Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsTag("complete"));
        }
        finally
        {
            // Deleting the file in finally keeps the asset out of later runs even when an assert
            // fails.
            File.Delete(file);
        }
    }
}
