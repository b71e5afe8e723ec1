/*
 * Handles taps and presses on shop buttons, choosing the action by the GameObject's name. OnClick
 * always plays the tap sound first. It then either changes the shared ShopManager instance's item
 * tab, loads a scene, buys or restores an item, starts an Android in-app purchase, or starts a
 * Facebook or Twitter share. OnPress switches between two Animator clips, using the Pressed flag
 * to pick which one plays.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour
{

    /// <summary>
    /// Flips on each OnPress. Awake sets it to true, so the first press plays ButtonOverAni.
    /// </summary>
    public bool Pressed;

    void Awake()
    {
        Pressed = true;
    }

    /// <summary>
    /// Compares the GameObject's name with str using string.Compare's default culture-sensitive,
    /// case-sensitive comparison, and is true only on an exact match.
    /// </summary>
    bool CheckName(string str)
    {
        if (string.Compare(name, str) == 0)
            return true;

        return false;
    }

    // 버튼 처리
    void OnClick()
    {
        ShopSoundManager.Shared.PlaySFXSound(ShopSoundManager.eSFX.E_SFX_TAP);

        // Names are tested in order and the first match wins. A button whose name matches none of
        // them only plays the tap sound.
        if (CheckName("CatItemButton"))
        {
            ShopManager._instance._eShopState = ESHOPITEM.CAT;
        }
        else if (CheckName("GlassItemButton"))
        {
            ShopManager._instance._eShopState = ESHOPITEM.GLASS;
        }
        else if (CheckName("HatItemButton"))
        {
            // Hat and hair assign the state only when it differs from the current tab, so tapping
            // the active tab changes nothing.
            if (ShopManager._instance._eShopState != ESHOPITEM.HAT)
            {
                ShopManager._instance._eShopState = ESHOPITEM.HAT;
            }
        }
        else if (CheckName("HairItemButton"))
        {
            if (ShopManager._instance._eShopState != ESHOPITEM.HAIR)
            {
                ShopManager._instance._eShopState = ESHOPITEM.HAIR;
            }
        }
        else if (CheckName("HomeButton"))
        {
            Application.LoadLevel("TestScene");
        }
        else if (CheckName("CoinButton"))
        {
            // In the PLAY button state the coin button loads TestScene only when every item is
            // unlocked, and otherwise just logs. In any other state it buys the current item.
            if (ShopManager._instance._buttonState == ShopManager.EBUTTON.PLAY)
            {
                if (ShopManager._instance.CheckAllUnlocked())
                {
                    Application.LoadLevel("TestScene");
                }
                else
                {
                    Debug.Log("BuyItem");
                }
            }
            else
            {
                ShopManager._instance.BuyCurrentItem();
            }
        }
        else if (CheckName("InAppButton"))
        {
            // The product ID is a fixed prefix followed by the current cat's _id, so _currentCat
            // must be set before this button is tapped.
            string item = "com.fenvora.donutcat.cat." + ShopManager._instance._currentCat._id;

            if (GPaymnetManagerExample.isInited)
            {
                // An owned product is restored through ShopManager instead of being bought again.
                if (!AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(item))
                {
                    AndroidInAppPurchaseManager.instance.purchase(string.Format(item));
                }
                else
                {
                    AndroidMessage.Create("NOTICE", "Item had already been purchased. Here's your order!");
                    ShopManager._instance.RestoreCatItem();
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else if (CheckName("SNSButton"))
        {
            ShopManager._instance.ShowShareObject();
        }
        else if( CheckName("FaceBookShare"))
        {
            // The coroutine is owned by this button, so deactivating its GameObject stops the post
            // partway through.
            StartCoroutine(SDKManager.instance._facebookNativeManager.PostFBScreenshot());
        }
        else if (CheckName("TwitterShare"))
        {
            SDKManager.instance._twitterManager.TwitterPostScreenShot(true);
        }
    }

    void OnPress()
    {
        // Objects named "Start" get no press animation.
        if (CheckName("Start") == false)
        {
            if (Pressed)
            {
                Pressed = false;

                // Rebind resets the Animator before Play, so the clip starts from the default pose
                // and not from the previous clip's state.
                GetComponent<Animator>().Rebind();
                GetComponent<Animator>().Play("ButtonOverAni");
            }
            else if (!Pressed)
            {
                Pressed = true;

                GetComponent<Animator>().Rebind();
                GetComponent<Animator>().Play("ButtonClickAni");
            }
        }
    }
}
