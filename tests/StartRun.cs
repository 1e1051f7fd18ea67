using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TorlaNex.RocketBoy.Contracts;

/// <summary>
/// Runs the start (Start.exe beside the tests) as a player does: a data folder, a build info entry, the lines
/// typed or touched on standard input; gives back all that it printed.
/// </summary>
public static class StartRun
{
    public static string NewDataDir()
    {
        return Path.Combine(Path.GetTempPath(), "rb-start-" + Guid.NewGuid().ToString("N"));
    }

    public static string Run(string dataDir, string buildInfo, params string[] lines)
    {
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Start.exe") + "\" \"" + dataDir + "\" " + buildInfo)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (var process = Process.Start(start))
        {
            foreach (string line in lines)
                process.StandardInput.WriteLine(line);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(180000))
                process.Kill();
            return output;
        }
    }

    /// <summary>
    /// The player data the game saved in the data folder.
    /// </summary>
    public static PlayerData Saved(string dataDir)
    {
        string save = Directory.GetFiles(dataDir, "game.dat", SearchOption.AllDirectories).Single();
        string json = System.Text.Encoding.UTF8.GetString(Crypto.Decrypt(File.ReadAllBytes(save)));
        return JsonConvert.DeserializeObject<PlayerData>(json, GameDataModel.jsonSettings);
    }
}
