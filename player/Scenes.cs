// The scenes, built in code as the Unity scenes would be: each object that the scripts find by
// name or read through their fields, blank art, and the inspector values that the code needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it. The player boots with CIScene, and the
    /// other scenes are built when loaded by name.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("CIScene", CIScene);
        Engine.AddScene("LoadScene", LoadScene);
        Engine.AddScene("TestScene", TestScene);
        Engine.AddScene("ShopScene", ShopScene);
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        // The parent is set before localPosition, so x and y are relative to the parent; with no
        // parent they are world coordinates.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Returns the same object so the call can wrap a constructor inline.
    /// </summary>
    static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

    static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        UISprite s = Obj(name, parent, x, y).AddComponent<UISprite>();
        s.spriteName = sprite;
        return s;
    }

    /// <summary>
    /// Gives the object a SpriteRenderer showing a new blank sprite with the given name.
    /// </summary>
    static SpriteRenderer Renderer(GameObject go, string sprite)
    {
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        r.sprite = new Sprite(sprite);
        return r;
    }

    /// <summary>An NGUI button: collider, sprite, UIButton and its press animator.</summary>
    static GameObject Button(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        // The same sprite name is used for the normal, hover and pressed states, so pressing never
        // changes the look.
        GameObject go = Sprite(name, parent, sprite, x, y).gameObject;
        go.AddComponent<BoxCollider>();
        UIButton button = go.AddComponent<UIButton>();
        button.normalSprite = sprite;
        button.hoverSprite = sprite;
        button.pressedSprite = sprite;
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// A Button plus the MenuButton component, which the in-game menus use.
    /// </summary>
    static GameObject MenuButton(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        GameObject go = Button(name, parent, sprite, x, y);
        go.AddComponent<MenuButton>();
        return go;
    }

    /// <summary>
    /// Every box made here is a trigger, so these colliders report overlaps and never push bodies
    /// apart.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float w, float h)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = true;
        return box;
    }

    /// <summary>
    /// The path is relative to the working folder, while FileNames below reads from the program's
    /// base directory.
    /// </summary>
    static TextAsset Table(string name) { return TextAsset.FromFile(Path.Combine("Data", name + ".csv")); }

    /// <summary>The fileName column of a costume table: one blank asset name per costume id.</summary>
    static IEnumerable<string> FileNames(string table)
    {
        // The header line is skipped and the third comma-separated field of each row is kept. For
        // example, a row "a,b,c" yields "c", so entry i belongs to data row i.
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", table + ".csv")).Skip(1).Select(l => l.Split(',')[2]);
    }

    /// <summary>
    /// One blank AudioClip for each enum name.
    /// </summary>
    static AudioClip[] Clips(Type names) { return Enum.GetNames(names).Select(n => new AudioClip(n)).ToArray(); }

    // ---- CIScene and LoadScene ----

    static void CIScene()
    {
        // CIScene holds only the CIScene script and its logo sprite.
        GameObject ci = Obj("CIScene");
        ci.AddComponent<CIScene>();
        Sprite("CILogo", ci, "CI_Logo");
    }

    static void LoadScene()
    {
        // The game data manager receives the eight CSV tables as text assets.
        GameObject data = Obj("GameDataManager");
        GameDataManager gdm = data.AddComponent<GameDataManager>();
        gdm.configTextData = Table("config");
        gdm.patternTextData = Table("pattern");
        gdm.stageTextData = Table("stage");
        gdm._catTextData = Table("cat");
        gdm._glassTextData = Table("glass");
        gdm._hatTextData = Table("hat");
        gdm._hairTextData = Table("hair");
        gdm._boyTextData = Table("boy");
        UserCostumeData costume = data.AddComponent<UserCostumeData>();
        // The costume lists follow the table rows, so index i of each list matches row i of its
        // table.
        costume._catAni = FileNames("cat").Select(n => new RuntimeAnimatorController { name = n }).ToList();
        costume._glassSprite = FileNames("glass").Select(n => new Sprite(n)).ToList();
        costume._hatSprite = FileNames("hat").Select(n => new Sprite(n)).ToList();
        costume._hairSprite = FileNames("hair").Select(n => new Sprite(n)).ToList();
        gdm._userCostumeData = costume;

        GameObject sdk = Obj("SDKManager");
        SDKManager manager = sdk.AddComponent<SDKManager>();
        manager._twitterManager = Obj("TwitterManager", sdk).AddComponent<TwitterManager>();
        manager._unityAdsManager = Obj("UnityAds", sdk).AddComponent<UnityAds>();
        manager._facebookNativeManager = Obj("FBManagerNative", sdk).AddComponent<FBManagerNative>();
        manager._gpgsManager = Obj("GPGSMgr", sdk).AddComponent<GPGSMgr>();
        // Twenty-four ids, from achievement_0 to achievement_23. The iOS field gets the same array
        // instance, not a copy.
        manager._gpgsManager.IDAndroid = Enumerable.Range(0, 24).Select(i => "achievement_" + i).ToArray();
        manager._gpgsManager.IDiOS = manager._gpgsManager.IDAndroid;
        manager._phManager = Obj("PHManager", sdk).AddComponent<PHManager>();
        GameObject ios = Obj("IOSSocialNativeManager", sdk);
        manager._iosNative = ios.AddComponent<IOSSocialNativeManager>();
        // FBManager sits on the same object as the iOS social manager.
        manager._iosNative._fbManager = ios.AddComponent<FBManager>();
        Obj("EveryPlayManager", sdk).AddComponent<EveryPlayManager>();

        Obj("MenuAdsTimer").AddComponent<MenuAdsTimer>();
        Obj("TapjoyManager").AddComponent<TapjoyManager>();
        GameObject load = Obj("LoadScene");
        // The load script and its Loading label come last, after the data, SDK, ads timer and
        // Tapjoy objects it sits beside.
        load.AddComponent<LoadScene>();
        Label("LoadingLabel", load, "Loading");
    }
}
