// TestScene, the game: the world (cat, donut, fish, blocks and their pools, trees) and the NGUI
// interface (title, fold-out menus, option, credits, continue, pause, rating, thanks, quit and
// game-over panels).
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Where the cat waits below the screen until the intro lifts it.</summary>
    public const float CatStartY = -3f;

    /// <summary>
    /// Builds the whole game scene in four passes (managers, world, blocks, interface) and ends by
    /// wiring ButtonManager. Each object is created before any field that points to it is set, so
    /// ButtonManager comes last because it holds references to almost everything built above.
    /// </summary>
    static void TestScene()
    {
        // ---- managers ----
        GameObject stateObj = Obj("GameState");
        // The state component is made first because the cat, donut, fish, MenuTapped and
        // ButtonManager components below are all given a reference to it.
        InGameState state = stateObj.AddComponent<InGameState>();
        state.NormalSpeed = 1f;
        InGameScore score = Obj("ScoreManager").AddComponent<InGameScore>();
        state.scoreManager = score;
        scrollManager scroll = Obj("ScrollManager").AddComponent<scrollManager>();
        state.scrollManager = scroll;
        Obj("MenuBar").AddComponent<MenuBar>();
        MenuAutoFade fade = Obj("MenuAutoFade").AddComponent<MenuAutoFade>();

        // SFX and BGM are two separate child AudioSources, so a sound effect and the music can
        // play at the same time.
        GameObject soundObj = Obj("SoundManager");
        SoundManager sound = soundObj.AddComponent<SoundManager>();
        sound.SFX_Source = Obj("SFX", soundObj).AddComponent<AudioSource>();
        sound.BGM_Source = Obj("BGM", soundObj).AddComponent<AudioSource>();
        // Clips makes one blank clip for each name of the enum, in the order Enum.GetNames returns
        // them (sorted by underlying value).
        sound.BGM_Sound = Clips(typeof(SoundManager.eBGM));
        sound.SFX_Sound = Clips(typeof(SoundManager.eSFX));

        // ---- world ----
        GameObject respawn = Obj("Respawn", null, 0, 6f);
        // The Respawn point sits at y 6, above the cat's start, and is the first entry in the
        // scroll list built below.
        respawn.tag = "Respawn";
        Obj("BottomOutside", null, 0, -7f);

        treeManager trees = Obj("TreeManager").AddComponent<treeManager>();
        GameObject[] treeObjs = new GameObject[3];
        // Three trees stacked 5.6 apart: Tree1 at y 0, Tree2 at 5.6 and Tree3 at 11.2.
        for (int i = 0; i < 3; i++)
        {
            treeObjs[i] = Obj("Tree" + (i + 1), null, 0, i * 5.6f);
            treeObjs[i].tag = "BottomTree";
            Renderer(treeObjs[i], "Tree");
            treeObjs[i].AddComponent<treeRepeater>();
        }
        // The tree manager is given the lowest tree (Tree1) and the highest (Tree3, at y 11.2).
        trees.trees = treeObjs[0];
        trees.lastTreeObj = treeObjs[2];
        // The scroll list holds four objects: the respawn point first, then Tree1 to Tree3 in
        // order.
        scroll.objectsForScroll = new System.Collections.Generic.List<GameObject> { respawn };
        scroll.objectsForScroll.AddRange(treeObjs);

        GameObject camera = Obj("Main Camera");
        MenuStageWobble wobble = camera.AddComponent<MenuStageWobble>();
        wobble.gameScore = score;
        wobble.TempVecArr = new Vector3[2];
        wobble.MoveRange = 0.05f;
        wobble.Speed = 2f;
        wobble.ArrTPattern = new[] { 3 };
        wobble.ArrSPattern = new[] { 1 };

        // The cat starts at x -0.19 and y CatStartY, below the screen, with a 0.4 by 0.4 trigger
        // box.
        GameObject catObj = Obj("Cat", null, -0.19f, CatStartY);
        catObj.tag = "Player";
        Box(catObj, 0.4f, 0.4f);
        // A kinematic Rigidbody2D is needed because Unity only reports trigger contacts when at
        // least one of the two colliders has a Rigidbody2D; the item blocks built by ItemBlock
        // have none.
        catObj.AddComponent<Rigidbody2D>().isKinematic = true;
        Animator intro = catObj.AddComponent<Animator>();
        // The intro animator starts disabled, so the cat stays at CatStartY until something
        // enables it.
        intro.enabled = false;
        intro.defaultState = "CatIntro";
        AnimationClip introClip = new AnimationClip();
        // Ten keys at 0.1 second steps, each raising the cat 0.2 while keeping its x. For k = 10
        // this gives y = -3 + 2 = -1 at 1 second. y is declared inside the loop, so each lambda
        // captures its own value rather than the last one.
        for (int k = 1; k <= 10; k++)
        {
            float y = CatStartY + 0.2f * k;
            introClip.At(0.1f * k, () => catObj.transform.position = new Vector3(catObj.transform.position.x, y, 0));
        }
        intro.clips["CatIntro"] = introClip;
        // CatAni is a child of the cat, so its animator and sprite follow the cat's position while
        // the intro clip moves the parent.
        GameObject catAniObj = Obj("CatAni", catObj);
        Animator catAni = catAniObj.AddComponent<Animator>();
        catAni.defaultState = "CatIdle";
        CatAniState catAniState = catAniObj.AddComponent<CatAniState>();
        catAniState.thisAni = catAni;
        InGameCat cat = catObj.AddComponent<InGameCat>();
        cat.gameState = state;
        cat.gameCamera = wobble;
        cat.catAni = catAni;
        cat.catAniState = catAniState;
        // _AniAlpha is the renderer on the CatAni child, not on the cat itself.
        cat._AniAlpha = Renderer(catAniObj, "Cat");
        // The glass, hat and hair layers are children of the cat and start with blank sprites.
        cat._glassSprite = Renderer(Obj("Glass", catObj), "");
        cat._hatSprite = Renderer(Obj("Hat", catObj), "");
        cat._hairSprite = Renderer(Obj("Hair", catObj), "");
        cat._Evasion = Obj("Evasion", catObj).AddComponent<ParticleSystem>();
        // The fever particle object starts inactive.
        cat._FeverParticle = Inactive(Obj("FeverParticle", catObj));
        state.Cat = catObj;
        wobble.cat = catObj;

        // The donut starts at y 2, above the cat.
        GameObject donutObj = Obj("Donut", null, 0, 2f);
        Renderer(donutObj, "Donut");
        donutObj.AddComponent<Animator>();
        InGameDonut donut = donutObj.AddComponent<InGameDonut>();
        donut.gameState = state;
        donut.DonutAni = Obj("DonutAni", donutObj).AddComponent<Animator>();
        donut._Dust = Obj("Dust", donutObj).AddComponent<ParticleSystem>();

        // Found is a child of the cat with a 3.2 by 1.2 trigger, much wider than the cat's own 0.4
        // box, and it moves with the cat.
        GameObject foundObj = Obj("Found", catObj);
        Box(foundObj, 3.2f, 1.2f);
        foundObj.AddComponent<InGameFound>().Cat = catObj;

        // The fish starts at y -5, below the cat's start at -3.
        GameObject fishObj = Obj("Fish", null, 0, -5f);
        Renderer(fishObj, "Fish");
        Animator fishAni = fishObj.AddComponent<Animator>();
        // The fish animator starts disabled, so FishAttack only plays once it is turned on.
        fishAni.enabled = false;
        fishAni.defaultState = "FishIdle";
        InGameFish fish = fishObj.AddComponent<InGameFish>();
        fish.gameState = state;
        fish.Cat = catObj;
        fish.wCamera = camera;
        // FishAttack timeline: at 0 s it turns the camera wobble on and sends EventFishUp; at 0.4
        // s it sends EventFishEatBf; at 0.7 s it sends EventFishEat and sets CatDead; at 1 s it
        // turns the wobble off and sets FishActive; at 1.5 s it sets isEnd.
        fishAni.clips["FishAttack"] = new AnimationClip()
            .At(0f, () => { fish.CameraWooble = true; Engine.Send(fishObj, "EventFishUp"); })
            .At(0.4f, () => Engine.Send(fishObj, "EventFishEatBf"))
            .At(0.7f, () => { Engine.Send(fishObj, "EventFishEat"); fish.CatDead = true; })
            .At(1f, () => { fish.CameraWooble = false; fish.FishActive = true; })
            .At(1.5f, () => fish.isEnd = true);

        // ---- blocks ----
        InGameBlockManager blocks = Obj("BlockManager").AddComponent<InGameBlockManager>();
        scroll.blockManager = blocks;
        // Eight obstacle blocks on each side, named LBlocks0 to LBlocks7 and RBlocks0 to RBlocks7.
        blocks.LBlocks = Pool("LBlocks", 8, b => Obstacle(b));
        blocks.RBlocks = Pool("RBlocks", 8, b => Obstacle(b));
        // Ten coin blocks. Each one carries a Coin child for the coin sprite and an inactive
        // FeverDonut child.
        blocks.Coins = Pool("CoinObjects", 10, b =>
        {
            b.tag = "Coin";
            InGameItemBlock item = ItemBlock(b);
            item.coinObjs = ItemChild(b, "Coin", "Coin");
            item.feverObjs = new[] { Inactive(Obj("FeverDonut", b)) };
        });
        // Four food blocks. The child that ItemChild builds becomes itemObj.
        blocks.Food = Pool("food", 4, b => ItemBlock(b).itemObj = ItemChild(b, "Item", "Food"));
        // Four beer blocks, each with a Beer sprite child and a plain BeerEffect child.
        blocks.Beer = Pool("BeerObject", 4, b =>
        {
            InGameItemBlock item = ItemBlock(b);
            item.beerObj = ItemChild(b, "Beer", "Beer");
            item.beerEffect = Obj("BeerEffect", b);
        });
        // The tutorial blocks get no collider, unlike the obstacle and item blocks.
        blocks.Tutorial = Pool("TutorialObject", 4, b =>
        {
            b.AddComponent<Animator>();
            Renderer(b, "Tutorial");
            b.AddComponent<MenuTutorial>();
        });

        // ---- interface ----
        GameObject ui = Obj("UI Root");
        // A local helper that adds a MenuTapped component already linked to the game state. The
        // ButtonManager wiring at the end uses it for the logo, start, buttons and info objects.
        MenuTapped Tapped(GameObject go) { MenuTapped t = go.AddComponent<MenuTapped>(); t.gameState = state; return t; }

        GameObject info = Obj("GameInfoObj", ui, 0, 200f);
        Label("HighScoreLabel", info, "0", 0, 40f);
        // MenuScoreLabel goes on the score, coin and user-coin labels but not on HighScoreLabel.
        Label("ScoreLabel", info, "0").gameObject.AddComponent<MenuScoreLabel>();
        Label("CoinLabel", info, "0", 150f, 0).gameObject.AddComponent<MenuScoreLabel>();
        Label("UserCoinLabel", info, "0", -150f, 0).gameObject.AddComponent<MenuScoreLabel>();
        GameObject logo = Sprite("Logo", ui, "UI_Logo", 0, -3.9f).gameObject;
        GameObject start = MenuButton("Start", ui, "UI_BTN_Start", 0, -65.8f);
        GameObject buttons = Obj("Buttons", ui, 0, -310.7f);
        state.Score = info;
        state.Button = start;

        // These two use Button rather than MenuButton, so they carry MenuFolderButton instead of a
        // MenuButton component.
        Button("MenuButton", buttons, "UI_BTN_Menu", -100f, 0).AddComponent<MenuFolderButton>();
        Button("EveryPlayButton", buttons, "UI_BTN_EveryPlay", 100f, 0).AddComponent<MenuFolderButton>();
        GameObject shop = MenuButton("ShopButton", buttons, "UI_BTN_BG10_On2", 0, -80f);
        shop.AddComponent<MenuShopButton>()._button = shop.GetComponent<UIButton>();

        GameObject menuGroup = Obj("MenuButtons", buttons, -100f, 0);
        MenuMenuButtons menu = menuGroup.AddComponent<MenuMenuButtons>();
        // Four inactive buttons stacked upward 80 apart: Option at y 80, GooglePlay at 160,
        // Facebook at 240 and MoreGames at 320. The array order matters, because ButtonManager
        // takes index 1 as the GPGS button.
        menu.Buttons = new[] { "OptionButton", "GooglePlayButton", "FacebookButton", "MoreGamesButton" }
            .Select((n, i) => Inactive(MenuButton(n, menuGroup, "UI_BTN_BG", 0, 80f * (i + 1)))).ToArray();
        // One flag per fold-out button, all false at the start.
        menu.state = new bool[4];
        GameObject gpgs = Inactive(Obj("GPGS", ui, -200f, 80f));
        MenuButton("LeaderB", gpgs, "UI_BTN_Leaderboard", 0, 0);
        MenuButton("AchivementB", gpgs, "UI_BTN_Achievement", 0, 80f);
        menu.GPGS = gpgs;

        GameObject everyGroup = Obj("EveryPlayButtons", buttons, 100f, 0);
        MenuEveryPlayButtons every = everyGroup.AddComponent<MenuEveryPlayButtons>();
        // REC sits at y 80 and the camera button at 160. Both start inactive, and their UISprites
        // are handed on below.
        GameObject rec = Inactive(MenuButton("RECButton", everyGroup, "UI_BTN_EveryPlay_REC_Off", 0, 80f));
        GameObject faceCam = Inactive(MenuButton("CameraButton", everyGroup, "UI_BTN_EveryPlay_Camera_Off", 0, 160f));
        every.Buttons = new[] { rec, faceCam };
        every.state = new bool[2];
        every.REC = rec.GetComponent<UISprite>();
        every.Session = faceCam.GetComponent<UISprite>();
        GameObject recShow = Inactive(Sprite("RECShow", ui, "UI_REC", 300f, 600f).gameObject);

        GameObject option = Obj("Option", ui);
        // Scale zero hides the option box: Player.Click refuses to touch objects with zero scale,
        // and Player.Show skips them. The InBoxOpen clip's single key at 0 s restores scale one.
        option.transform.localScale = Vector3.zero;
        Animator optionAni = option.AddComponent<Animator>();
        optionAni.clips["InBoxOpen"] = new AnimationClip().At(0f, () => option.transform.localScale = Vector3.one);
        MenuButton("OptionBackButton", option, "UI_BTN_Back", 0, -200f);
        GameObject music = MenuButton("MusicButton", option, "UI_BTN_Music", -100f, 0);
        GameObject sfx = MenuButton("SoundButton", option, "UI_BTN_Sound", 100f, 0);
        // The Off icons are children of the music and sound buttons.
        sound.BGMSprite = Sprite("BGMOff", music, "UI_Icon_Off").gameObject;
        sound.SFXSprite = Sprite("SFXOff", sfx, "UI_Icon_Off").gameObject;
        MenuButton("CreditButton", option, "UI_BTN_Credit", 0, -100f);

        GameObject credit = Inactive(Obj("Credit", ui));
        GameObject contents = Obj("Contents", credit);
        // The RectTransform is added here so that MenuCredit can be given it just below.
        contents.AddComponent<RectTransform>();
        Label("CreditText", contents, "Credits");
        credit.AddComponent<MenuCredit>().contents = contents.GetComponent<RectTransform>();
        GameObject closeCredit = Button("CloseCredit", credit, "UI_BTN_Close", 250f, 500f);
        MenuCloseCredit closer = closeCredit.AddComponent<MenuCloseCredit>();
        closer.Credit = credit;
        // CloseCredit is bound to the UIButton's onClick list, which Player.Click calls after
        // sending its messages.
        closeCredit.GetComponent<UIButton>().onClick.Add(closer.CloseCredit);

        // The continue popup.
        GameObject cont = Inactive(Obj("Continue", ui));
        state.Continue = cont;
        // The countdown label starts at "3".
        UILabel countDown = Label("CountDown", cont, "3", 0, 100f);
        MenuContinue menuContinue = countDown.gameObject.AddComponent<MenuContinue>();
        // MenuContinue is given the state's GameObject, not the InGameState component.
        menuContinue.gameState = stateObj;
        menuContinue.cat = catObj;
        countDown.gameObject.AddComponent<MenuScoreLabel>().targetColors = new[] { Color.white, Color.black };
        // The continue button is built by hand rather than with Button. Its collider, panel,
        // animator and MenuButton sit on ContinueBtn, while the sprite and UIButton sit on the
        // ContinueBG child.
        GameObject continueBtn = Obj("ContinueBtn", cont, 0, 0);
        continueBtn.AddComponent<BoxCollider>();
        continueBtn.AddComponent<UIPanel>();
        continueBtn.AddComponent<Animator>();
        continueBtn.AddComponent<MenuButton>();
        GameObject continueBG = Sprite("ContinueBG", continueBtn, "UI_BTN_BG7").gameObject;
        continueBG.AddComponent<UIButton>().normalSprite = "UI_BTN_BG7";
        state.ContinueBTN = continueBtn;
        state.ContinueBG = continueBG;
        state.ContinueLabel = Label("ContinueLabel", continueBtn, "", 40f, 0);
        // The ad button gets an extra UIPanel. The minute and second labels start at "03" and
        // "00", with a ":" label between them.
        GameObject ad = MenuButton("AD", cont, "UI_BTN_BG8", 0, -100f);
        MenuAdsController ads = ad.AddComponent<MenuAdsController>();
        ads.Button = ad.AddComponent<UIPanel>();
        ads.AD = ad.GetComponent<UIButton>();
        ads.MinLabel = Label("Min", ad, "03", -20f, 0);
        ads.SecLabel = Label("Sec", ad, "00", 20f, 0);
        ads.Min = ads.MinLabel.gameObject;
        ads.Sec = ads.SecLabel.gameObject;
        ads.ShowAds = Sprite("ShowAds", ad, "UI_Icon_Ads").gameObject;
        ads.Times = Label("Times", ad, ":").gameObject;
        GameObject close = MenuButton("CloseBtn", cont, "UI_BTN_Close", 250f, 250f);

        // The game-over box.
        GameObject over = Inactive(Obj("Over", ui));
        state.Over = over;
        // Four MenuLerpScore labels, stacked 60 to 80 apart below the end score.
        Label("EndScoreLabel", over, "0", 0, 200f).gameObject.AddComponent<MenuLerpScore>();
        Label("BestScore", over, "0", 0, 120f).gameObject.AddComponent<MenuLerpScore>();
        Label("GameCoin", over, "0", 0, 60f).gameObject.AddComponent<MenuLerpScore>();
        Label("BonusCount", over, "0", 0, 0).gameObject.AddComponent<MenuLerpScore>();
        state.NewRecord = Inactive(Sprite("NewRecord", over, "UI_NewRecord", 0, 260f).gameObject);
        // The recorded mark is not kept by the state; it is handed to UserManager further down.
        GameObject recorded = Inactive(Sprite("isRecorded", over, "UI_Recorded", 200f, 260f).gameObject);
        MenuButton("GoStart", over, "UI_BTN_GoStart", 0, -100f);
        MenuButton("ToMain", over, "UI_BTN_ToMain", -150f, -100f);
        MenuButton("ReStart", over, "UI_BTN_ReStart", 150f, -100f);
        MenuButton("EveryShareButton", over, "UI_BTN_BG", -150f, -200f).AddComponent<MenuEveryShareButton>();
        MenuButton("FacebookSButton", over, "UI_BTN_Facebook", -50f, -200f);
        MenuButton("TwitterButton", over, "UI_BTN_Twitter", 50f, -200f);
        MenuButton("StreamButton", over, "UI_BTN_Stream", 150f, -200f);

        GameObject pause = Inactive(Obj("Pause", ui));
        MenuButton("Resume", pause, "UI_BTN_Resume");
        state.Resume = pause;

        GameObject rate = Inactive(Obj("RatePopUp", ui));
        Label("RateText", rate, "Do you like this game? Please rate it!", 0, 100f);
        MenuButton("YesButton", rate, "UI_BTN_Yes", -150f, 0);
        MenuButton("RemindButton", rate, "UI_BTN_Remind", 0, 0);
        MenuButton("NoButton", rate, "UI_BTN_No", 150f, 0);
        state.Rating = rate;
        GameObject thanks = Inactive(Obj("ThanksPopUp", ui));
        Label("ThanksText", thanks, "Thank you!", 0, 100f);
        MenuButton("OKThxButton", thanks, "UI_BTN_OK");

        // The quit popup starts inactive, and the Android back-key component is given a reference
        // to it.
        GameObject quit = Inactive(Obj("QuitPopUp", ui));
        Label("QuitText", quit, "Quit the game?", 0, 100f);
        MenuButton("Yes", quit, "UI_BTN_Yes", -100f, 0);
        MenuButton("No", quit, "UI_BTN_No", 100f, 0);
        AndroidBackKey backKey = Obj("AndroidBackKey").AddComponent<AndroidBackKey>();
        backKey._quitPopUp = quit;

        InGameBonus bonus = Obj("InGameBonus", ui).AddComponent<InGameBonus>();
        // Each side gets four inactive labels, one per text, all at y 100 with their own Animator.
        // For example, BonusL0 shows "+500" at x -200.
        string[] bonusText = { "+500", "+100", "+10", "+5" };
        GameObject[] BonusSide(string side, float x) =>
            bonusText.Select((t, i) => { UILabel l = Label("Bonus" + side + i, bonus.gameObject, t, x, 100f); l.gameObject.AddComponent<Animator>(); return Inactive(l.gameObject); }).ToArray();
        bonus.Left = BonusSide("L", -200f);
        bonus.Right = BonusSide("R", 200f);
        // The animator arrays are built from Left and Right, so index i of LeftAni is the animator
        // of Left[i].
        bonus.LeftAni = bonus.Left.Select(o => o.GetComponent<Animator>()).ToArray();
        bonus.RightAni = bonus.Right.Select(o => o.GetComponent<Animator>()).ToArray();

        GameObject touchObj = Obj("TouchEvent");
        InGameTouchEvent touch = touchObj.AddComponent<InGameTouchEvent>();
        touch._Continue = cont;
        touch.Found = foundObj;
        touch.CLFound = Obj("CLFound", ui, -200f, 0);
        // Both side markers start fully transparent, with panel alpha 0.
        touch.CLFound.AddComponent<UIPanel>().alpha = 0;
        touch.CRFound = Obj("CRFound", ui, 200f, 0);
        touch.CRFound.AddComponent<UIPanel>().alpha = 0;
        touch.stageWooble = wobble;

        UserManager user = Obj("UserManager").AddComponent<UserManager>();
        user.Cat = catObj;
        user.RECShow = recShow;
        user.isRecorded = recorded;
        // Three continue values in order: 100, 200, 300.
        user.ContinuedValue = new[] { 100, 200, 300 };

        ButtonManager bm = Obj("ButtonManager").AddComponent<ButtonManager>();
        // The colliders of the continue button, the ad button and the close button, in that order.
        // All three have a BoxCollider, so none of the lookups is empty, and Player.Click ignores
        // a button whose collider is disabled.
        bm._col = new[] { continueBtn, ad, close }.Select(o => o.GetComponent<BoxCollider>()).ToArray();
        bm._cat = cat;
        bm._catAni = catAniState;
        bm._state = state;
        bm._logo = Tapped(logo);
        bm._start = Tapped(start);
        bm._buttons = Tapped(buttons);
        bm._info = Tapped(info);
        bm._continue = cont;
        bm._credit = credit;
        bm._option = option;
        bm._thankPopUp = thanks;
        bm._ratePopUp = rate;
        bm._puased = pause;
        bm._GPGS = gpgs;
        // Index 1 of menu.Buttons is GooglePlayButton.
        bm._GPGSBtn = menu.Buttons[1].GetComponent<UIButton>();
        bm._backKey = backKey;
        bm._menuButtons = menu;
        bm._menuEveryPlayButtons = every;
        bm._autoFade = fade;
        bm._facecamSprite = faceCam.GetComponent<UISprite>();
    }

    /// <summary>
    /// An obstacle is tagged "blocks" and has a 1.4 by 0.4 trigger box and a kinematic Rigidbody2D.
    /// </summary>
    static void Obstacle(GameObject block)
    {
        block.tag = "blocks";
        Renderer(block, "Block");
        Box(block, 1.4f, 0.4f);
        block.AddComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Item blocks get a smaller 0.6 by 0.4 trigger and no Rigidbody2D, so they rely on the cat's
    /// body for trigger contacts.
    /// </summary>
    static InGameItemBlock ItemBlock(GameObject block)
    {
        Box(block, 0.6f, 0.4f);
        return block.AddComponent<InGameItemBlock>();
    }

    /// <summary>What an item block carries: a child with its animator and sprite.</summary>
    static GameObject ItemChild(GameObject block, string name, string sprite)
    {
        GameObject child = Obj(name, block);
        child.AddComponent<Animator>();
        Renderer(child, sprite);
        return child;
    }

    /// <summary>A pool of blocks, its children, each made by the given recipe.</summary>
    static InGameCollectionBlock Pool(string name, int size, Action<GameObject> recipe)
    {
        // The pool object holds children named after it with an index. For example, Pool("food",
        // 4, …) makes food0 to food3. Each child is made by the recipe before the next child is
        // created.
        GameObject poolObj = Obj(name);
        InGameCollectionBlock pool = poolObj.AddComponent<InGameCollectionBlock>();
        pool.Blocks = Enumerable.Range(0, size).Select(i =>
        {
            GameObject b = Obj(name + i, poolObj);
            recipe(b);
            return b;
        }).ToArray();
        // isCreated has one flag per block, all false at first.
        pool.isCreated = new bool[size];
        return pool;
    }
}
