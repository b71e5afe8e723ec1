using System.IO;
using UnityEngine;

/// <summary>Drives the player in this process, as a user types its commands.</summary>
static class Game
{
    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "donutcat-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Starts the player on a data folder (a new one if none) and returns it.</summary>
    public static string Start(string dir = null)
    {
        dir = dir ?? NewFolder();
        Player.Start(dir);
        return dir;
    }

    /// <summary>Runs the commands; returns what `show` printed.</summary>
    public static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Player.Execute(command, output);
        return output.ToString();
    }

    /// <summary>Starts the player and waits through CIScene and LoadScene to the title.</summary>
    public static string ToTitle(string dir = null)
    {
        dir = Start(dir);
        Do("wait 6");
        return dir;
    }

    public static string Log { get { return string.Join("\n", Engine.Log); } }
    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
    public static bool Active(string name) { return GameObject.Find(name) != null; }
}
