using System.IO;
using UnityEngine;

/// <summary>Drives the player in this process, as a user types its commands.</summary>
static class Game
{
    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "playertest-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Starts the player on a data folder (a new one if none) and returns it.</summary>
    public static string Start(string dir = null)
    {
        dir = dir ?? NewFolder();
        Player.Start(dir);
        UnityEngine.Random.InitState(7);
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

    public static InGameState State { get { return Find<InGameState>("GameState"); } }
    public static InGameCat Cat { get { return Find<InGameCat>("Cat"); } }

    /// <summary>Plays for S seconds as a careful player: a tap whenever an obstacle on the cat's
    /// side comes within a unit ahead of it.</summary>
    public static void Dodge(float seconds, System.Func<bool> until = null)
    {
        for (int frame = 0; frame < seconds * 60 && !Engine.QuitRequested; frame++)
        {
            if (until != null && until()) return;
            if (ObstacleAhead(1f)) Do("tap");
            else Engine.Frame();
        }
    }

    /// <summary>An obstacle on the cat's side between the cat and the given distance ahead.</summary>
    public static bool ObstacleAhead(float distance)
    {
        GameObject cat = GameObject.Find("Cat");
        if (cat == null) return false;
        bool left = cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT;
        foreach (string pool in new[] { "LBlocks", "RBlocks" })
            foreach (GameObject block in GameObject.Find(pool).GetComponent<InGameCollectionBlock>().Blocks)
            {
                float dy = block.transform.position.y - cat.transform.position.y;
                if (block.activeInHierarchy && (block.transform.position.x < 0) == left && dy > 0 && dy < distance) return true;
            }
        return false;
    }

    /// <summary>Runs frames until the run reaches the state, for at most S seconds.</summary>
    public static void Until(InGameState.GameState state, float seconds = 10)
    {
        for (int frame = 0; frame < seconds * 60 && State.eGameState != state; frame++) Engine.Frame();
    }

    /// <summary>From the title: Start, and on through the intro to the run.</summary>
    public static void StartRun()
    {
        Do("click Start");
        Until(InGameState.GameState.E_GAME_NORMAL, 5);
    }

    /// <summary>Plays the first stage through (its five coins, the food and the beer: more than 500
    /// points), then stops dodging and crashes.</summary>
    public static void PlayPastTheBeerAndCrash()
    {
        StartRun();
        Dodge(20, () => UserManager.Shared.GameScore >= 500);
        Until(InGameState.GameState.E_GAME_STOP, 10);
    }

    /// <summary>Runs frames while the continue popup shows; returns the counts that it showed.</summary>
    public static string CountDown()
    {
        string counted = "";
        while (Active("CountDown"))
        {
            string shown = Find<UILabel>("CountDown").text;
            if (!counted.EndsWith(shown)) counted += shown;
            Engine.Frame();
        }
        return counted;
    }

    public static string Played { get { return string.Join(",", SoundManager.Shared.SFX_Source.played); } }

    public static string Log { get { return string.Join("\n", Engine.Log); } }
    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
    public static bool Active(string name) { return GameObject.Find(name) != null; }
}
