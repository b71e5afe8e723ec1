// Stand-ins for the ad SDKs other than Unity Ads: Chartboost and Playhaven log their calls; a
// Tapjoy placement's request succeeds on a later frame with no content available.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost.showInterstitial " + location); }
    }
}

public static class Playhaven
{
    public static void init(string token, string secret) { Debug.Log("Playhaven.init"); }
    public static void requestAppOpen() { Debug.Log("Playhaven.requestAppOpen"); }
    public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate) { Debug.Log("Playhaven.sendContentRequest " + placement); }
}

namespace TapjoyUnity
{
    public class TJActionRequest { }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;
        public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
        public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

        readonly string name;
        TJPlacement(string name) { this.name = name; }

        public static TJPlacement CreatePlacement(string name) { Debug.Log("TJPlacement.CreatePlacement " + name); return new TJPlacement(name); }
        public string GetName() { return name; }
        public bool IsContentReady() { return false; }
        public bool IsContentAvailable() { return false; }
        public void ShowContent() { Debug.Log("TJPlacement.ShowContent " + name); }

        public void RequestContent()
        {
            Debug.Log("TJPlacement.RequestContent " + name);
            // Success always comes on the next frame and no content ever becomes ready here,
            // unlike Tapjoy, which can report failure or ready content.
            Engine.NextFrame(() => OnRequestSuccess?.Invoke(this));
        }

        /// <summary>Forgets the handlers, for a new start of the player.</summary>
        public static void Reset()
        {
            OnRequestSuccess = null; OnRequestFailure = null; OnContentReady = null; OnContentShow = null;
            OnContentDismiss = null; OnPurchaseRequest = null; OnRewardRequest = null;
        }
    }
}
