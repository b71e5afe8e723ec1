/*
 * Loading screen that, once per app run, initializes game data and several SDK managers in order,
 * waiting for each, then loads "TestScene" asynchronously and publishes its progress in
 * ScriptPercent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class LoadScene : MonoBehaviour {
    private AsyncOperation async;
    public float ScriptPercent;
    private bool IsLoadGame = false;
    private bool CallScene;


       IEnumerator Start(){

        // The shared _loadedSDK flag skips initialization when this scene is entered again.
        if( !SDKManager.instance._loadedSDK )
        {
            yield return StartCoroutine( GameDataManager.Shared.initData() ) ;

            yield return StartCoroutine( SDKManager.instance._gpgsManager.InitGPGS() );

            yield return StartCoroutine( SDKManager.instance._twitterManager.initTwitter() );

            yield return StartCoroutine( SDKManager.instance._unityAdsManager.initUnityAds() );

            GPaymnetManagerExample.init();

            SDKManager.instance._loadedSDK = true;
        }

           yield return StartCoroutine(StartLoad());
       }
    
       public IEnumerator StartLoad() {
        // IsLoadGame stops a second load request from this component.
        if (!IsLoadGame){
            IsLoadGame = true;
            AsyncOperation async = Application.LoadLevelAsync("TestScene");
            while (!async.isDone)
            {
                ScriptPercent = async.progress;
                yield return true;
            }
        }
        
    }
}
