using System.Diagnostics;

/// <summary>
/// Starts the launcher as a player would, with a fixed seed and its own saved progress, types the
/// commands and returns what it printed.
/// </summary>
public class Play
{
    public string Output { get; private set; }
    public string PrefsPath { get; } = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");

    /// <param name="prefs">saved progress, "key=value" lines, as PlayerPrefs keeps it</param>
    public static Play Run(string scene, string commands, string prefs = "", int seed = 1)
    {
        Play play = new Play();
        File.WriteAllText(play.PrefsPath, prefs.Replace(" ", "\n"));
        play.Again(scene, commands, seed);
        return play;
    }

    /// <summary>A new start of the launcher on the same saved progress.</summary>
    public Play Again(string scene, string commands, int seed = 1)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Launcher.dll"));
        start.ArgumentList.Add("--seed");
        start.ArgumentList.Add(seed.ToString());
        start.ArgumentList.Add(scene);
        start.Environment["PLAYERPREFS_FILE"] = PrefsPath;
        using Process process = Process.Start(start);
        Task<string> output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        process.StandardInput.Close();
        Assert.True(process.WaitForExit(120000), "the launcher did not finish");
        Output = output.Result;
        return this;
    }

    /// <summary>The value printed for a field or item after the last occurrence of "name=".</summary>
    public string Last(string name)
    {
        int at = Output.LastIndexOf(" " + name + "=", StringComparison.Ordinal);
        Assert.True(at >= 0, name + " was not printed:\n" + Output);
        string rest = Output.Substring(at + name.Length + 2);
        int end = rest.IndexOfAny(new[] { ' ', '\n', '\r' });
        return end < 0 ? rest : rest.Substring(0, end);
    }

    public int Int(string name) => int.Parse(Last(name));

    /// <summary>The output from the typed command onward.</summary>
    public string After(string command)
    {
        int at = Output.LastIndexOf("> " + command, StringComparison.Ordinal);
        Assert.True(at >= 0, command + " was not typed:\n" + Output);
        return Output.Substring(at);
    }

    public string Saved => File.ReadAllText(PrefsPath);

    /// <summary>Attacks to the right, turns left and attacks, turns right again.</summary>
    public const string StrikeBothSides = "tap Attack; wait 0.6; press left; wait 0.04; release left; tap Attack; wait 0.6; "
        + "press right; wait 0.04; release right";

    /// <summary>A returning player past the tutorial with weapon 9 at its best, who kills most enemies in one hit.</summary>
    public const string Strong = "Tutorial=4 indexVukhi=9 levelUpgrade9=5 levelPlayer=60 ";

    public static string Repeat(string commands, int times) => string.Join("; ", Enumerable.Repeat(commands, times));
}
