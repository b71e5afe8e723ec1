// The start: stands in for the Unity player. It builds each scene's objects (Scenes.cs), runs
// frames and takes typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
    public static int Main(string[] args)
    {
        string data = "save";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = args[i + 1];
        Start(data);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            if (!Execute(line, Console.Out)) break;
        return 0;
    }

    /// <summary>A new start: the stand-in services forget their state and CIScene loads.</summary>
    public static void Start(string dataFolder)
    {
        Everyplay.Reset();
        TapjoyUnity.TJPlacement.Reset();
        SA_Singleton<SPFacebook>.instance.Reset();
        AndroidInAppPurchaseManager.Reset();
        LocalNotification.Scheduled.Clear();
        Social.Active = null;
        UnityEngine.Advertisements.Advertisement.Reset();
        Scenes.Register();
        Engine.Boot(dataFolder, "CIScene");
    }

    /// <summary>Runs one command; false for `quit`.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "quit": return false;
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "tap": Input.QueueTap(); Engine.Frame(); break;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key)) { output.WriteLine("unknown key: " + arg); break; }
                Input.QueueKey(key); Engine.Frame(); break;
            case "click": Click(arg); Engine.Frame(); break;
            case "drag": Scenes.Drag(float.Parse(arg, CultureInfo.InvariantCulture)); Engine.Frame(); break;
            case "pause": Pause(true); Engine.Frame(); break;
            case "resume": Pause(false); Engine.Frame(); break;
            case "show": Show(output); break;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>Presses, releases and clicks an active object as NGUI does, when its collider is on
    /// (an object scaled to nothing, as the closed option box, can't be touched).</summary>
    public static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null || go.transform.lossyScale.x == 0) return;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box != null && !box.enabled) return;
        Engine.Send(go, "OnPress", true);
        Engine.Send(go, "OnPress", false);
        Engine.Send(go, "OnClick");
        Engine.Send(go, "OnMouseDown");
        UIButton button = go.GetComponent<UIButton>();
        if (button != null) foreach (Action bound in button.onClick.ToArray()) bound();
    }

    static void Pause(bool paused)
    {
        foreach (GameObject go in Engine.SceneOrder().ToArray())
            if (go.activeInHierarchy) Engine.Send(go, "OnApplicationPause", paused);
    }

    /// <summary>Each active, visible object with a label, a sprite or a sprite renderer.</summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Application.loadedLevelName);
        foreach (GameObject go in Engine.SceneOrder())
        {
            if (!go.activeInHierarchy || go.transform.lossyScale.x == 0) continue;
            string what = null;
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = go.GetComponent<UISprite>();
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            if (label != null) what = "label \"" + label.text + "\"";
            else if (sprite != null) what = "sprite " + sprite.spriteName;
            else if (renderer != null && renderer.sprite != null) what = "sprite " + renderer.sprite.name;
            if (what != null) output.WriteLine(Path(go.transform) + " " + what + " at " + go.transform.position);
        }
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
