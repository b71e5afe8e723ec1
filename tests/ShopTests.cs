/*
 * Exercises the shop scene through the Game helper's text commands ("click", "drag", "wait",
 * "key", "show"), then checks labels, sprites, saved data in GameDataManager.Shared, played sounds
 * and the log. Each test reaches the shop through ToShop, which sets a known coin balance first,
 * so prices can be checked against it. A drag of -70 moves the current category's scroll on by one
 * item and -140 by two. In each category, item 0 is the one worn at first, and items 1, 2 and so
 * on follow in scroll order.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// In-app product IDs are this prefix plus the cat costume number: a purchase of prefix + "3"
    /// unlocks cat costume 3.
    /// </summary>
    const string Sku = "com.fenvora.donutcat.cat.";

    /// <summary>To the title with the coins given, then into the shop.</summary>
    static string ToShop(int coins, string dir = null)
    {
        // The returned folder lets a test restart on the same save data later, as the buying test
        // does with Game.ToTitle(dir).
        dir = Game.ToTitle(dir);
        // The coins are set once the title is up, so the shop opens showing exactly this amount.
        GameDataManager.Shared.SetCoin(coins);
        // The wait gives the shop scene time to load before the next command runs.
        Game.Do("click ShopButton", "wait 0.2");
        return dir;
    }

    static string Text(string name) { return Game.Find<UILabel>(name).text; }
    /// <summary>
    /// Reads the expected shop boy line from the game's own boyList, so assertions follow the
    /// configured text. Codes used here: 0 on entering the cat category, 2 for glasses, 5 for too
    /// few coins and 6 after a purchase.
    /// </summary>
    static string Comment(int condition) { return GameDataManager.Shared.boyList.Find(b => b._textCondition == condition)._textContents; }

    [Fact]
    public void TheShopShowsCoinsCountsWornItemsAndTheCatCategory()
    {
        ToShop(250);
        string shop = Game.Do("show");
        Assert.Contains("scene ShopScene", shop);
        Assert.Contains("Shop/CoinLabel label \"250\"", shop);
        Assert.Contains("Shop/UserCostumeLabel label \"0\"", shop);
        Assert.Contains("Shop/AllCostumeLabel label \"13\"", shop);
        Assert.Contains("Shop/WornCat sprite Cat_0", shop);
        Assert.Contains("Shop/ItemName label \"Classic Cat\"", shop);
        Assert.Contains("Shop/CatItemButton sprite UI_Icon_CatShop_On", shop);
        // The shop opens on the cat category, so the condition 0 line is shown.
        Assert.Contains("ShopBoyText label \"" + Comment(0) + "\"", shop);
        Assert.True(Game.Active("CatScroll") && !Game.Active("GlassScroll"));
    }

    [Fact]
    public void CategoriesAndDraggingShowEachItemsNamePriceAndState()
    {
        ToShop(60);
        Game.Do("click GlassItemButton");
        Assert.True(Game.Active("GlassScroll") && !Game.Active("CatScroll"));
        Assert.Contains("Shop/GlassItemButton sprite UI_Icon_Glass_On", Game.Do("show"));
        Assert.Equal(Comment(2), Text("ShopBoyText"));

        // EndsWith checks that the drag sound was the last one played, not merely played at some
        // point.
        Game.Do("drag -70", "wait 0.1");
        Assert.EndsWith("E_SFX_DRAG", string.Join(",", ShopSoundManager.Shared.SFX_Source.played));
        Assert.Equal("Round Glasses", Text("ItemName"));
        Assert.Equal("50", Text("ItemCoinPrice"));
        // The name label's colour changes with the selected item; its red channel is compared on
        // the 0 to 1 scale.
        Assert.Equal(177f / 255f, Game.Find<UILabel>("ItemName").color.r);
        // The trailing space keeps this from also matching the _Gray sprite. With 60 coins the
        // 50-coin Round Glasses are affordable, but Sunglasses below are not.
        Assert.Contains("Shop/CoinButton sprite UI_BTN_BG12 ", Game.Do("show"));
        Game.Do("drag -70", "wait 0.1");
        Assert.Equal("Sunglasses", Text("ItemName"));
        Assert.Contains("Shop/CoinButton sprite UI_BTN_BG12_Gray", Game.Do("show"));

        Game.Do("click CatItemButton", "wait 0.1");
        Assert.Equal(43f / 255f, Game.Find<UILabel>("ItemName").color.r);
        Game.Do("drag -70", "wait 0.1");
        Assert.Equal("Black Cat", Text("ItemName"));
        // Black Cat is sold through billing, so its purchase button shows.
        Assert.True(Game.Active("InAppButton"));
    }

    [Fact]
    public void CoinsBuyALockedItemAndTheCatWearsTheChoiceInTheGame()
    {
        string dir = ToShop(150);
        // One drag selects Black Cat (cat 1). The buy takes 150 down to 50, so its price is 100.
        Game.Do("drag -70", "wait 0.1", "click CoinButton");
        Assert.Equal("50", Text("CoinLabel"));
        Assert.Equal(50, GameDataManager.Shared.GetCoin());
        Assert.True(GameDataManager.Shared.GetCostumeData(1, ESHOPITEM.CAT));
        Assert.EndsWith("E_SFX_BUY", string.Join(",", ShopSoundManager.Shared.SFX_Source.played));
        Assert.Equal(Comment(6), Text("ShopBoyText"));
        Assert.Equal("1", Text("UserCostumeLabel"));

        // A second click on an owned item wears it and returns to the game; the longer wait covers
        // the scene change.
        Game.Do("click CoinButton", "wait 0.5");
        Assert.Equal("TestScene", Application.loadedLevelName);
        Assert.Equal("Cat_1", Game.Cat.catAni.runtimeAnimatorController.name);
        // Restarting on the same folder proves the worn cat was saved, not only applied in memory.
        Game.ToTitle(dir);
        Assert.Equal(1, GameDataManager.Shared.GetCatCostumeID());
        Assert.Equal("Cat_1", Game.Cat.catAni.runtimeAnimatorController.name);
    }

    [Fact]
    public void TooFewCoinsOnlyMakeTheShopBoyCry()
    {
        ToShop(40);
        // 40 coins is below Black Cat's price of 100, so the click changes no coins, ownership or
        // count.
        Game.Do("drag -70", "wait 0.1", "click CoinButton");
        Assert.Equal(Comment(5), Text("ShopBoyText"));
        Assert.Equal("UI_Shop_Boy_Crying", Game.Find<UISprite>("ShopBoy").spriteName);
        Assert.Equal(40, GameDataManager.Shared.GetCoin());
        Assert.Equal("40", Text("CoinLabel"));
        Assert.False(GameDataManager.Shared.GetCostumeData(1, ESHOPITEM.CAT));
        Assert.Equal("0", Text("UserCostumeLabel"));
    }

    [Fact]
    public void HatAndHairReplaceEachOtherAndALockedChoiceFallsBackToTheWornOne()
    {
        ToShop(1000);
        // The first CoinButton click buys hat 1, and the second wears it and leaves the shop.
        Game.Do("click HatItemButton", "drag -70", "wait 0.1", "click CoinButton", "click CoinButton", "wait 0.1");
        Assert.Equal(1, GameDataManager.Shared.GetHatCostumeID());
        Assert.Equal(0, GameDataManager.Shared.GetHairCostumeID());

        Game.Do("click ShopButton", "wait 0.2", "click HairItemButton", "drag -70", "wait 0.1", "click CoinButton", "click CoinButton", "wait 0.1");
        // Wearing hair 1 resets the hat to 0, so the two never show at once.
        Assert.Equal(0, GameDataManager.Shared.GetHatCostumeID());
        Assert.Equal(1, GameDataManager.Shared.GetHairCostumeID());
        Assert.Equal("Hair_1", Game.Find<SpriteRenderer>("Hair").sprite.name);
        Assert.Equal("Hat_0", Game.Find<SpriteRenderer>("Hat").sprite.name);

        // A locked hat left in the centre keeps the hair worn.
        Game.Do("click ShopButton", "wait 0.2", "click HatItemButton", "drag -140", "wait 0.1", "click CatItemButton", "wait 0.1", "click CoinButton", "wait 0.1");
        Assert.Equal("TestScene", Application.loadedLevelName);
        // Hat 2 was never bought, so leaving with it centred changes nothing.
        Assert.Equal(0, GameDataManager.Shared.GetHatCostumeID());
        Assert.Equal(1, GameDataManager.Shared.GetHairCostumeID());

        Game.Do("click ShopButton", "wait 0.2", "click GlassItemButton", "drag -70", "wait 0.1", "click CoinButton", "click CoinButton", "wait 0.1");
        Assert.Equal(1, GameDataManager.Shared.GetGlassCostumeID());
        // Two glasses are owned here, yet the locked Sunglasses are left centred. Leaving keeps
        // glasses 1, the pair worn.
        Game.Do("click ShopButton", "wait 0.2", "click GlassItemButton", "drag -70", "wait 0.1");
        Assert.Equal("Sunglasses", Text("ItemName"));
        Game.Do("click CatItemButton", "wait 0.1", "click CoinButton", "wait 0.1");
        Assert.Equal(1, GameDataManager.Shared.GetGlassCostumeID());
        Assert.Equal("TestScene", Application.loadedLevelName);
    }

    [Fact]
    public void HomeEscapeAndKReturnToTheGame()
    {
        foreach (string command in new[] { "click HomeButton", "key Escape", "key K" })
        {
            // Each exit command starts from a fresh title and shop, so the commands cannot affect
            // each other.
            ToShop(0);
            Game.Do(command, "wait 0.1");
            Assert.Equal("TestScene", Application.loadedLevelName);
        }
    }

    [Fact]
    public void InAppPurchasesGoThroughBilling()
    {
        Game.Start();
        // The purchase is put in the inventory before the store loads. The 6-second wait lets the
        // title load and the store restore cat 3.
        AndroidInAppPurchaseManager.instance.inventory.AddPurchase(Sku + "3");
        Game.Do("wait 6");
        Assert.True(GameDataManager.Shared.GetCostumeData(3, ESHOPITEM.CAT));
        Game.Do("click ShopButton", "wait 0.2", "drag -70", "wait 0.1");

        // Clearing isInited makes the button log the not-inited error instead of purchasing; it is
        // restored so the later clicks reach billing.
        GPaymnetManagerExample.isInited = false;
        Game.Do("click InAppButton");
        Assert.Contains("AndroidMessage Error: PaymnetManagerExample not yet inited", Game.Log);
        GPaymnetManagerExample.isInited = true;

        // The billing stub answers unpaid by default, so cat 1 stays locked.
        Game.Do("click InAppButton", "wait 0.1");
        Assert.Contains("AndroidInAppPurchaseManager.purchase " + Sku + "1", Game.Log);
        Assert.Contains("AndroidMessage Product Purchase Failed: unpaid", Game.Log);
        Assert.False(GameDataManager.Shared.GetCostumeData(1, ESHOPITEM.CAT));

        // With cat 2 already in the inventory, the click takes the "already purchased" path and
        // still unlocks it.
        AndroidInAppPurchaseManager.instance.inventory.AddPurchase(Sku + "2");
        Game.Do("drag -70", "wait 0.1", "click InAppButton");
        Assert.Contains("Item had already been purchased", Game.Log);
        Assert.True(GameDataManager.Shared.GetCostumeData(2, ESHOPITEM.CAT));

        AndroidInAppPurchaseManager.instance.AnswerPaid = true;
        // From cat 2, a drag of -140 selects cat 4. Once it is paid for, the owned count is 3:
        // cats 2, 3 and 4.
        Game.Do("drag -140", "wait 0.1", "click InAppButton", "wait 0.1");
        Assert.True(GameDataManager.Shared.GetCostumeData(4, ESHOPITEM.CAT));
        Assert.Equal("3", Text("UserCostumeLabel"));
    }

    [Fact]
    public void ThePanelSharesToFacebookAndTwitterAndTheShopBoyShowsHisComment()
    {
        ToShop(0);
        Game.Do("click SNSButton");
        Assert.True(Game.Active("SharePanel"));
        Game.Do("click FaceBookShare", "wait 0.1", "click TwitterShare", "wait 0.1");
        Assert.Contains("AndroidSocialGate.StartShareIntent Share Intent facebook.katana", Game.Log);
        Assert.Contains("SPTwitter.Post  #Donutcat #Macaron #Fenvora #KickHero", Game.Log);
        Assert.Contains("My Pretty Donutcat!", Game.Log);
        Game.Do("click SNSButton");
        Assert.False(Game.Active("SharePanel"));

        // Tapping the shop boy opens his comment and starts its ShowComment animation state.
        Game.Do("click ShopBoy");
        Assert.True(Game.Active("ShopBoyComment"));
        Assert.True(Game.Find<Animator>("ShopBoyComment").GetCurrentAnimatorStateInfo(0).IsName("ShowComment"));
    }
}
