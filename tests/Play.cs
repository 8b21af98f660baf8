using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example on typed lines. Each new save is an empty data folder of the test's own, so no
/// test touches the player's save.
/// </summary>
static class Play
{
    /// <summary>Starts from empty prefs, or from the saved prefs given as the stand-in's file.</summary>
    public static void NewSave(string prefsJson = null)
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("racing").FullName);
        if (prefsJson != null)
        {
            Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
            File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "playerprefs.json"), prefsJson);
        }
    }

    /// <summary>Saved progress: levels 1 to level unlocked, no coins.</summary>
    public static void NewSaveAtLevel(int level) => NewSave("[{\"currentlevel\":" + level + "},{}]");

    /// <summary>What was printed at launch (index 0), then after each line.</summary>
    public static string[] Run(params string[] lines)
    {
        string[] screens = Printed(() => Host.Run(new StringReader(string.Concat(lines.Select(line => line + "\n"))))).Split("\n> ");
        Assert.Equal(lines.Length + 1, screens.Length);
        return screens;
    }

    public static string Printed(Action run)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
