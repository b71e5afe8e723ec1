// ShopScene, the costume shop: four category scrolls with a ShopObject for each table row, the
// centre marker (ShopDragg) that picks the item in the middle, the buttons, labels and sprites.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The distance between two items in a category scroll.</summary>
    const float ItemSpacing = 70f;

    static void ShopScene()
    {
        // Every shop object is a child of Shop, except the sound manager.
        GameObject shopObj = Obj("Shop");
        GameObject soundObj = Obj("ShopSoundManager");
        ShopSoundManager sound = soundObj.AddComponent<ShopSoundManager>();
        sound.SFX_Source = soundObj.AddComponent<AudioSource>();
        sound.SFX_Sound = Clips(typeof(ShopSoundManager.eSFX));

        ShopManager shop = shopObj.AddComponent<ShopManager>();
        shop._showCoin = Label("CoinLabel", shopObj, "0", 250f, 600f);
        shop._showUserCostume = Label("UserCostumeLabel", shopObj, "0", -280f, 600f);
        shop._showAllCostume = Label("AllCostumeLabel", shopObj, "0", -220f, 600f);
        // Four worn-item sprites in the order cat, glass, hat, hair, all at (0, 250) and blank at
        // first.
        shop._itemSprite = new[] { "WornCat", "WornGlass", "WornHat", "WornHair" }.Select(n => Sprite(n, shopObj, "", 0, 250f)).ToList();
        shop._itemText = Label("ItemName", shopObj, "", 0, 80f);
        shop._itemCoinPrice = Label("ItemCoinPrice", shopObj, "", 0, 40f);
        shop._itemInAppPrice = Label("ItemInAppPrice", shopObj, "", 100f, 40f);
        shop._showUnLocked = Sprite("Unlocked", shopObj, "UI_Shop_Unlocked", 0, 40f);

        // The shop boy and his comment bubble.
        GameObject boy = Button("ShopBoy", shopObj, "UI_Shop_Boy_Normal", -250f, 400f);
        // The shop boy's sprite and animator come from the Button helper, so they sit on the same
        // object as its UIButton.
        shop._showShopBoySprite = boy.GetComponent<UISprite>();
        shop._shopBoyAni = boy.GetComponent<Animator>();
        GameObject comment = Obj("ShopBoyComment", shopObj, -100f, 450f);
        comment.AddComponent<Animator>();
        shop._showShopBoy = Label("ShopBoyText", comment, "");
        shop._shopBoyCommentAni = shop._showShopBoy.gameObject.AddComponent<Animator>();
        ShopShopBoy shopBoy = boy.AddComponent<ShopShopBoy>();
        shopBoy._shopboyComment = comment;
        // Tapping the boy calls ShowCommentFirst through the UIButton's onClick list.
        boy.GetComponent<UIButton>().onClick.Add(shopBoy.ShowCommentFirst);

        // The category scrolls: item i lies i spacings along, and the scroll is moved so that the
        // worn item stands at the centre, over ShopDragg.
        shop._scroll = new List<UIPanel>();
        // Builds one panel at y -80 with one item per table row. Item i sits at x = i × 70 − 280:
        // item 0 at -280 and item 4 at 0, the x of ShopDragg. Each panel is added to _scroll in
        // the order the scrolls are built.
        List<ShopObject> Scroll(string name, string table, ESHOPITEM type)
        {
            GameObject scroll = Obj(name, shopObj, 0, -80f);
            shop._scroll.Add(scroll.AddComponent<UIPanel>());
            return FileNames(table).Select((file, i) =>
            {
                GameObject item = Obj(name + "Item" + i, scroll, i * ItemSpacing - 280f, 0);
                // Each item gets a 20 by 100 trigger, the same size as the centre marker's box.
                Box(item, 20f, 100f);
                ShopObject shopObject = item.AddComponent<ShopObject>();
                shopObject._item = Sprite("Icon", item, file);
                shopObject._type = type;
                return shopObject;
            }).ToList();
        }
        shop._catItem = Scroll("CatScroll", "cat", ESHOPITEM.CAT);
        shop._glassItem = Scroll("GlassScroll", "glass", ESHOPITEM.GLASS);
        shop._hatItem = Scroll("HatScroll", "hat", ESHOPITEM.HAT);
        shop._hairItem = Scroll("HairScroll", "hair", ESHOPITEM.HAIR);
        // The first item of the glass, hat and hair scrolls form the none list. The cat scroll has
        // no entry in it.
        shop._noneItem = new List<ShopObject> { shop._glassItem[0], shop._hatItem[0], shop._hairItem[0] };
        // The centre marker shares the scrolls' y of -80, and its trigger matches the item size.
        GameObject centre = Obj("ShopDragg", shopObj, 0, -80f);
        Box(centre, 20f, 100f);
        centre.AddComponent<ShopDragg>();
        shop._currentCap = centre.AddComponent<UICenterOnChild>();

        GameObject ShopButton(string name, GameObject parent, string sprite, float x, float y)
        {
            GameObject go = Button(name, parent, sprite, x, y);
            go.AddComponent<ShopButton>();
            return go;
        }
        // The button list order is: the four category buttons left to right, then the coin and
        // in-app buttons.
        shop._buttonSprite = new[]
        {
            ShopButton("CatItemButton", shopObj, "UI_Icon_CatShop", -210f, -250f),
            ShopButton("GlassItemButton", shopObj, "UI_Icon_Glass", -70f, -250f),
            ShopButton("HatItemButton", shopObj, "UI_Icon_Hat", 70f, -250f),
            ShopButton("HairItemButton", shopObj, "UI_Icon_Hair", 210f, -250f),
            ShopButton("CoinButton", shopObj, "UI_BTN_BG12", -80f, -400f),
            ShopButton("InAppButton", shopObj, "UI_BTN_InApp", 80f, -400f),
        }.Select(b => b.GetComponent<UIButton>()).ToList();
        ShopButton("HomeButton", shopObj, "UI_BTN_Home", -280f, 560f);
        shop._shareButton = ShopButton("SNSButton", shopObj, "UI_BTN_BG", 280f, -400f);
        // The share panel starts inactive, with its Facebook and Twitter buttons inside it.
        shop._shareObject = Inactive(Obj("SharePanel", shopObj, 280f, -300f));
        ShopButton("FaceBookShare", shop._shareObject, "UI_BTN_Facebook", 0, 0);
        ShopButton("TwitterShare", shop._shareObject, "UI_BTN_Twitter", 0, 80f);
    }

    /// <summary>The player's `drag DX`: moves the visible category scroll by DX, as NGUI's scroll
    /// view moves the panel and its clip the other way.</summary>
    public static void Drag(float dx)
    {
        // Does nothing when no ShopManager instance exists, for example outside the shop scene.
        if (ShopManager._instance == null) return;
        foreach (UIPanel panel in ShopManager._instance._scroll)
            if (panel.gameObject.activeInHierarchy)
            {
                // Only active scrolls move. The panel moves by dx and its clip offset moves by
                // -dx, so the position plus offset stays constant. For example, a drag of 70 gives
                // position +70 and clip offset −70.
                panel.transform.localPosition += new Vector3(dx, 0, 0);
                panel.clipOffset = new Vector2(panel.clipOffset.x - dx, panel.clipOffset.y);
            }
    }
}
