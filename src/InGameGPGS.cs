using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

#if UNITY_ANDROID
using GooglePlayGames;
#endif

public class InGameGPGS : MonoBehaviour {

}
