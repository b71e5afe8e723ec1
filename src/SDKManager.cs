/*
 * Holds references to the game's SDK wrappers on one object kept across scene loads; a second copy
 * destroys itself.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    public TwitterManager _twitterManager;
    public UnityAds _unityAdsManager;
    public FBManagerNative _facebookNativeManager;
    public GPGSMgr _gpgsManager;
    public PHManager _phManager;
    public IOSSocialNativeManager _iosNative;

    public bool _loadedSDK;
    private static SDKManager _instance = null;
    public static SDKManager instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _loadedSDK = false;
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            _instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // Runs on every wake, including a duplicate about to be destroyed, because Destroy takes
        // effect only at the end of the frame.
        LocalNotification.CancelNotification(1);
    }
}
