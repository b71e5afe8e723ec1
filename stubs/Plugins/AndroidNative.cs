// Stand-ins for the Android/iOS native plugin: billing (AndroidInAppPurchaseManager: set-up
// succeeds, nothing is bought, a purchase answers unpaid; only a test's own call marks a product
// bought), AndroidMessage, AndroidNativeUtility's preloader, AndroidSocialGate, SPTwitter and
// IOSSocialManager. Every call is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidMessage
{
    public static void Create(string title, string message) { Debug.Log("AndroidMessage " + title + ": " + message); }
}

public static class AndroidNativeUtility
{
    public static bool PreloaderShown { get; private set; }
    public static void ShowPreloader(string title, string message) { Debug.Log("AndroidNativeUtility.ShowPreloader " + title); PreloaderShown = true; }
    public static void HidePreloader() { Debug.Log("AndroidNativeUtility.HidePreloader"); PreloaderShown = false; }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        Debug.Log("AndroidSocialGate.StartShareIntent " + caption + " " + packageNamePattern);
    }
}

public class SPTwitter : SA_Singleton<SPTwitter>
{
    public void Init(string consumerKey, string consumerSecret) { Debug.Log("SPTwitter.Init"); }
    public void Post(string status, Texture2D texture) { Debug.Log("SPTwitter.Post " + status.Replace(Environment.NewLine, " ")); }
}

public class ISN_Singleton<T> : SA_Singleton<T> where T : class, new() { }

public class IOSSocialManager : ISN_Singleton<IOSSocialManager>
{
    public void FacebookPost(string text, string url, Texture2D texture) { Debug.Log("IOSSocialManager.FacebookPost " + text); }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    public bool isSuccess;
    public string message;
    public GooglePurchaseTemplate purchase;
}

public class AndroidInventory
{
    readonly List<string> purchased = new List<string>();
    public List<string> Purchases { get { return new List<string>(purchased); } }
    public bool IsProductPurchased(string sku) { return purchased.Contains(sku); }
    /// <summary>Marks a product bought: only a test's own call does this.</summary>
    public void AddPurchase(string sku) { if (!purchased.Contains(sku)) purchased.Add(sku); }
}

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionProductPurchased;

    static AndroidInAppPurchaseManager _instance;
    public static AndroidInAppPurchaseManager instance { get { return _instance ?? (_instance = new AndroidInAppPurchaseManager()); } }

    public readonly AndroidInventory inventory = new AndroidInventory();
    /// <summary>Purchases answer paid: only a test's own call sets this.</summary>
    public bool AnswerPaid;
    readonly List<string> products = new List<string>();

    public void addProduct(string sku) { products.Add(sku); }

    public void loadStore()
    {
        Debug.Log("AndroidInAppPurchaseManager.loadStore " + products.Count + " products");
        Engine.NextFrame(() => ActionBillingSetupFinished?.Invoke(new BillingResult { isSuccess = true, message = "Setup successful" }));
    }

    public void purchase(string sku)
    {
        Debug.Log("AndroidInAppPurchaseManager.purchase " + sku);
        bool paid = AnswerPaid;
        if (paid) inventory.AddPurchase(sku);
        Engine.NextFrame(() => ActionProductPurchased?.Invoke(new BillingResult { isSuccess = paid, message = paid ? "paid" : "unpaid", purchase = new GooglePurchaseTemplate { SKU = sku } }));
    }

    /// <summary>A new store with nothing bought and no handlers, for a new start of the player.</summary>
    public static void Reset()
    {
        _instance = null;
        ActionBillingSetupFinished = null;
        ActionProductPurchased = null;
    }
}
