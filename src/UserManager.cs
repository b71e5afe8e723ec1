/*
 * Tracks per-session player state in the game scene: coin count, copies of the scores, and
 * recording indicators. Start resets the counters, looks up the score manager, options animator
 * and game state by object name, and loads coins from GameDataManager. Update then mirrors
 * recording status and scores each frame while the loaded scene is TestScene.
 */
using UnityEngine;
public class UserManager : MonoBehaviour
{
    public GameObject Cat;

    public bool EveryRECState;
    public bool Tests=false;
    public bool EverySessionState;
    public int isContinued = 0;

    public Animator Option;

    public GameObject RECShow;
    public GameObject isRecorded;


    

    public InGameScore scoreManager;
    //Score Calc
    public float RealScore;
    public bool isOption;
    public int GameScore;
    public int BestScore;
    public int CoinCount;
    public int GameCoin;
    public int LuckyStack;
    public int CoinStack;
    public int GoodScore;
    public int LuckyScore;
    public int ComboStack;
    public int BonusScore;
    public float GetCoinTime;
    public int ContinuedCount;
    public int[] ContinuedValue;
    public bool CreditState;
    public bool RateState;
    public bool ThanksState;

    InGameState gameState;
    public UISprite GPGSSprite;

    private static UserManager _shared = null;
    public static UserManager Shared
    {
        get
        {
            return _shared;
        }
    }

    /// <summary>
    /// Objects named ScoreManager, Option and GameState must exist in the scene; otherwise
    /// GetComponent is called on null.
    /// </summary>
    void Start()
    {
        EverySessionState = false;

        RateState = false;
        ThanksState = false;
        _shared = this;
        ContinuedCount = 0;
        BonusScore = 0;
        LuckyScore = 0;
        GoodScore = 0;
        LuckyStack = 0;
        CoinStack = 0;
        RealScore = 0;
        GetCoinTime = 0;
        CreditState = false;
        isOption = false;
        isContinued = 0;
        scoreManager = GameObject.Find("ScoreManager").GetComponent<InGameScore>();

        Option = GameObject.Find("Option").GetComponent<Animator>();
        gameState = GameObject.Find("GameState").GetComponent<InGameState>();

        Debug.Log("EveryPlay : " + Everyplay.IsRecording());

        if (!Everyplay.IsRecording())
        {
          EveryRECState = false;
        }
        else
        {
            EveryRECState = true;
        }
        CoinCount=GameDataManager.Shared.GetCoin();
        // The options animator stays disabled until Update sees isOption; nothing here disables it
        // again.
        Option.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.loadedLevelName == "TestScene")
        {
            if (Everyplay.IsRecording())
            {
                // isRecorded changes only while the game is over, so it keeps its last state
                // during play; RECShow follows the recording status every frame.
                if (gameState.eGameState == InGameState.GameState.E_GAME_OVER)
                {
                    isRecorded.SetActive(true);
                }

                RECShow.SetActive(true);
            }
            else
            {
                if (gameState.eGameState == InGameState.GameState.E_GAME_OVER)
                {
                    isRecorded.SetActive(false);
                }
                RECShow.SetActive(false);
            }
            if (isOption)
            {
                Option.enabled = true;
            }
            GameScore = scoreManager.GameScore;
            BestScore = scoreManager.BestScore;
            // The cast truncates toward zero, so 12.9 becomes 12.
            BonusScore = (int)RealScore;
            
            
        }

       
    }

    public int GetCoin()
    {
        return CoinCount;
    }
    
    public void PlusGameScore(int num)
    {
        scoreManager.GameScore += num;
    }

    /// <summary>
    /// Adds 300 only to this in-memory count; it is not written to the save data here.
    /// </summary>
    public void OnFinishedVideoAds()
    {
        CoinCount += 300;
    }

}
