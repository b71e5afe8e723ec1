/*
 * Shows Tapjoy placements on request and falls back to Unity Ads for the continue button. The
 * first instance to start becomes the persistent singleton and, after a one-second delay,
 * registers the only placement, keyed by name in a static dictionary. ShowContent looks a
 * placement up and starts CoShowContent on the singleton, which requests content if none is ready,
 * waits half a second and then tries to show it. Each Placement subscribes its handlers to the
 * static TJPlacement events, so every handler hears every placement and switches on the
 * placement's name.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class TapjoyManager : MonoBehaviour {

    private static TapjoyManager _instance = null;
    /// <summary>
    /// Static and filled only by CoInit, so lookups made before it runs find nothing.
    /// </summary>
    private static Dictionary<string, Placement> placements = new Dictionary<string, Placement>();
    private static string ContinueButton = "continueButton";

    public static TapjoyManager instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Only the first instance to start sets itself as the instance, persists across scenes and
    /// schedules the placement setup.
    /// </summary>
    void Start() {
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            StartCoroutine(CoInit());
        }
    }

    static IEnumerator CoInit() {
        // Placement creation is held back one second after start; until then ShowContent returns
        // false for the continue button.
        yield return new WaitForSeconds(1f);
        placements[ContinueButton] = new Placement(ContinueButton);
    }

    /// <summary>
    /// Returns true when a placement is registered under the name and the show coroutine has
    /// started. Returns false when the name is missing or maps to null. True does not mean the ad
    /// was shown.
    /// </summary>
    public static bool ShowContent(string name) {
        bool found = placements.ContainsKey(name);
        Debug.Log("[ButtonManager] Step ShowContent 1");
        if (found) {
            Placement placement = placements[name];
            Debug.Log("[ButtonManager] Step ShowContent 2");
            if (placement != null) {
                Debug.Log("[ButtonManager] Step ShowContent 3");
                _instance.StartCoroutine(CoShowContent(placement));
            } else {
                Debug.Log("[ButtonManager] Step ShowContent 4");
                found = false;
            }
        }
        Debug.Log("[ButtonManager] Step ShowContent 5");
        return found;
    }

    static IEnumerator CoShowContent(Placement placement) {
        Debug.Log("[ButtonManager] Step CoShowContent 1");
        if (!placement.isReady()) {
            Debug.Log("[ButtonManager] Step CoShowContent 2");
            placement.RequestContent();
            // This is a fixed half-second wait, not a wait for readiness. If content has not
            // arrived by then, the placement's ShowContent only logs that it did not load.
            yield return new WaitForSeconds(0.5f);
        }
        Debug.Log("[ButtonManager] Step CoShowContent 3");
        placement.ShowContent();
    }

    /// <summary>
    /// Data for TJPlacement, that will be requested C# TapjoyUnity Plugin.
    /// </summary>
	public class Placement {

        string _name = null;
        TapjoyUnity.TJPlacement _placement = null;

		/// <summary>
		/// The handlers go on static events, so each new Placement adds another set of subscribers
		/// that hear all placements.
		/// </summary>
		public Placement(string name) {
            _name = name;
            _placement = TapjoyUnity.TJPlacement.CreatePlacement(_name);
            TapjoyUnity.TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
            TapjoyUnity.TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
            TapjoyUnity.TJPlacement.OnContentReady += HandlePlacementContentReady;
            TapjoyUnity.TJPlacement.OnContentShow += HandlePlacementContentShow;
            TapjoyUnity.TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
            TapjoyUnity.TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
            TapjoyUnity.TJPlacement.OnRewardRequest += HandleOnRewardRequest;
		}

		/// <summary>
		/// Reads the name back from the SDK object rather than using the stored constructor
		/// argument.
		/// </summary>
		public string name {
			get {
				return _placement.GetName();
			}
		}

		public TapjoyUnity.TJPlacement placement {
			get {
				return _placement;
			}
		}

		/// <summary>
		/// Returns false whenever no SDK placement is held, without asking the SDK.
		/// </summary>
		public bool isReady() {
            if (_placement != null)
            {
                return _placement.IsContentReady();
			}
			return false;
		}

		public void ShowContent() {
			UnityEngine.Debug.Log("[ButtonManager] Step Real ShowContent 1");

            if (_placement != null)
            {
				UnityEngine.Debug.Log("[ButtonManager] Step Real ShowContent 2");
                if (_placement.IsContentReady())
                {
					UnityEngine.Debug.Log("[ButtonManager] Step Real ShowContent 3");
					_placement.ShowContent();
                }
                else
                {
					UnityEngine.Debug.Log("[ButtonManager] Step Real ShowContent 4");
					UnityEngine.Debug.Log(GetDidNotLoadedLogString(name));
                }
            }
		}

        public void RequestContent()
        {
            if (_placement != null)
            {
                _placement.RequestContent();
            }
        }

		private static string GetDidNotLoadedLogString(string placementName) {
			return string.Format ("[TapjoyManager] did not loaded {0} Placement!", placementName);
		}

        public void HandlePlacementRequestSuccess(TapjoyUnity.TJPlacement placement)
        {
            // For the continue button, a successful request with nothing to show falls back to a
            // Unity Ads video in UnityAds.zoneID; other placement names only log.
            if (placement.IsContentAvailable())
            {
                Debug.Log("C#: Content available for " + placement.GetName());
            }
            else
            {
                Debug.Log("C#: Content is not available for " + placement.GetName());

                switch (placement.GetName())
                {
                    case "continueButton":
                        SDKManager.instance._unityAdsManager.ShowContent(UnityAds.zoneID);
                        break;
                }
            }
        }

        public void HandlePlacementRequestFailure(TapjoyUnity.TJPlacement placement, string error)
        {
            Debug.Log("C#: HandlePlacementRequestFailure");
            Debug.Log("C#: Request for " + placement.GetName() + " has failed because: " + error);

            // A failed request for the continue button takes the same Unity Ads fallback.
            switch (placement.GetName())
            {
                case "continueButton":
                    SDKManager.instance._unityAdsManager.ShowContent(UnityAds.zoneID);
                    break;
            }
        }

        /// <summary>
        /// Only logs; readiness is polled through isReady rather than tracked here.
        /// </summary>
        public void HandlePlacementContentReady(TapjoyUnity.TJPlacement placement)
        {
            Debug.Log("C#: HandlePlacementContentReady");
            if (!placement.IsContentAvailable()) {
                Debug.Log("C#: no content");
            }
            
        }

        public void HandlePlacementContentShow(TapjoyUnity.TJPlacement placement)
        {
            Debug.Log("C#: HandlePlacementContentShow");
        }

        public void HandlePlacementContentDismiss(TapjoyUnity.TJPlacement placement)
        {
            Debug.Log("C#: HandlePlacementContentDismiss");
        }

        /// <summary>
        /// Callback invoked when a user makes a virtual purchase from the offerwall.
        /// </summary>
        /// <param name="placement">Placement triggering the callback.</param>
        /// <param name="request">Request.</param>
        /// <param name="productId">Product ID.</param>
        void HandleOnPurchaseRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string productId)
        {
            Debug.Log("C#: HandleOnPurchaseRequest");
        }

        /// <summary>
        /// Callback invoked when a user earns points from the offerwall.
        /// </summary>
        /// <param name="placement">Placement triggering the callback.</param>
        /// <param name="request">Request.</param>
        /// <param name="itemId">Item ID.</param>
        /// <param name="quantity">Quantity.</param>
        void HandleOnRewardRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string itemId, int quantity)
        {
            Debug.Log("C#: HandleOnRewardRequest");
        }
    }
}
