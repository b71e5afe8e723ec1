/*
 * Runs the game's screen flow as a state machine kept in eGameState, with one instance surviving
 * scene loads. Start resets the flags, loads the first stage and hides the pause, over, donut and
 * continue objects. It then either stays on the menu or jumps to the intro when a restart was
 * requested. Twice a second, Update acts on the current state: it sets the scroll speed, shows the
 * donut, continue, over, resume or rating panels, and marks a new high score. Every write to
 * eGameState first calls onChangedState, and OnApplicationPause moves a normal game into pause.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class InGameState : MonoBehaviour
{
    //초기 화면
    //게임 시작
    //게임 오버

    private bool OverBoxState;

    /// <summary>
    /// Update handles MENU, INTRO, NORMAL, CONTINUE, OVER, FISH, PAUSE and RATING; FEVER and STOP
    /// have no branch there or in onChangedState.
    /// </summary>
    public enum GameState
    {
        E_GAME_MENU,
        E_GAME_INTRO,
        E_GAME_NORMAL,
        E_GAME_FEVER,
        E_GAME_CONTINUE,
        E_GAME_OVER,
        E_GAME_STOP,
        E_GAME_FISH,
        E_GAME_PAUSE,
        E_GAME_RATING,
    };

    public GameObject Donut;
    public GameObject MaterialMNG;
    public GameObject Over;
    public GameObject Continue;
    public GameObject Cat;
    public GameObject ContinueBTN;
    public GameObject ContinueBG;
    public UILabel ContinueLabel;
    public GameObject NewRecord;
    public UIPanel blackground;

    public StageData _Stage;
    public StageData Stage
    {
        get
        {
            return _Stage;
        }
        set
        {
            // Writing Stage copies its speed into StageForDebug before storing the value, so the
            // inspector shows the current stage speed.
            StageForDebug = value.speed;
            _Stage = value;
        }
    }

    public float StageForDebug;

    public GameObject Rating;

    public bool ShowRate;

    public bool HighScored;

    public GameObject Resume;

    //게임 상태를 상수화 시킨다
    public GameState _eGameState;
    
    //게임 상태를 변경하고 변경에 따른 초기화 설정
    public InGameState.GameState eGameState
    {
        get
        {
            return _eGameState;
        }
        set
        {
            // onChangedState runs before the field is written, so it receives the old state as
            // preState. Assigning the same value again still triggers it.
            onChangedState(_eGameState, value);
            _eGameState = value;
        }
    }

    public InGameScore scoreManager;

    public bool isShowRate;
    public bool isGamePause;

    public float NormalSpeed;
    public float FeverSpeed;

    public GameObject Score;
    public GameObject Button;

    public scrollManager scrollManager;

    public float FeverTime;

    private bool feverEffectState;

    private static InGameState _shared = null;

    private void Awake()
    {
        // The GameState of a scene loaded again takes the place of the one kept from before.
        if (_shared != null && _shared != this) Destroy(_shared.gameObject);
        _shared = this;
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// Being static, this survives scene reloads, so the main-menu interstitial is requested only
    /// on the first Start in the app's run.
    /// </summary>
    private static bool FirstLaunch = true;

    private IEnumerator Start()
    {
        isShowRate = false;
        ShowRate = false;
        isGamePause = false;
        Application.targetFrameRate = 60;
        // This assignment goes through onChangedState, which has no case for MENU, so only its log
        // line runs.
        eGameState = GameState.E_GAME_MENU; //게임 초기화면
        HighScored = false;

        Stage = GameDataManager.Shared.GetFirstStage(); //첫 스테이지 정보를 설정

        FeverTime = 0f;
        FeverSpeed = 13f;

        Donut = GameObject.Find("Donut");

        Resume.SetActive(false);
        Over.SetActive(false);
        Donut.SetActive(false);
        Continue.SetActive(false);

        // A requested restart skips the menu. The state goes to INTRO, and the flag is cleared so
        // the next load shows the menu again. The score object's toMove is set to 323 and Button
        // is destroyed.
        if (GameDataManager.Shared.UserRestart == true)
        {
            eGameState = GameState.E_GAME_INTRO; //게임 초기화면
            ButtonManager.instance.UserStartFast();
            GameDataManager.Shared.UserRestart = false;
            Score.GetComponent<MenuTapped>().toMove = 323f;
            Destroy(Button.gameObject);
        }

        Debug.Log("[InGameState] Start Step 1");

        //이하 광고 노출
        if (FirstLaunch == true)
        {
            Debug.Log("[InGameState] Start Step 2");
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);
            FirstLaunch = false;
            Debug.Log("[InGameState] Start Step 3");
            // Nothing follows the wait, so it only delays the end of the Start coroutine by half a
            // second after the ad call.
            yield return new WaitForSeconds(0.5f);
        }
    }

    public float _totalTime = 0;

    void Update()
    {
        _totalTime += Time.deltaTime;

        // The state logic below runs only after 0.5 seconds have built up, and the leftover time
        // is dropped. At a steady 60 fps that is about every 30th frame, so state changes take
        // effect up to half a second late.
        if (_totalTime < 0.5) return;

        _totalTime = 0;

        if (this.eGameState == GameState.E_GAME_MENU) //게임 시작전과 게임오버 후에는 배경화면이 움직이지 않음
        {
            this.scrollManager.scrollSpeed = 0;
        }
        //게임 시작하면 도넛 오브젝트의 활성화
        if (this.eGameState == GameState.E_GAME_INTRO)
        {
            Score.GetComponent<MenuTapped>().toMove = 323f;
            this.Donut.SetActive(true);
            // Once the donut rises above y = -1.3 during the intro, the cat's surprise flag is set
            // and its Animator turned on.
            if (this.Donut.transform.position.y > -1.3f)
            {
                this.Cat.GetComponent<InGameCat>().isSurp = true;
                this.Cat.GetComponent<Animator>().enabled = true;
            }
        }

        //보통 게임일 때의 배경화면
        if (this.eGameState == GameState.E_GAME_NORMAL)
        {
            this.scrollManager.scrollSpeed = NormalSpeed;
            // When the best score is at or below game score plus bonus, the donut stops animating
            // and is added to the scrolled objects. For example, a best of 1000 and a score of 950
            // plus bonus 50 triggers this. HighScored here and on InGameDonut keep later ticks
            // from adding it again.
            if (UserManager.Shared.BestScore <= (UserManager.Shared.GameScore + UserManager.Shared.BonusScore) && HighScored == false)
            {

                if(Donut.GetComponent<InGameDonut>().HighScored == false)
                {
                    this.Donut.GetComponent<Animator>().enabled = false;
                    this.scrollManager.objectsForScroll.Add(Donut);
                    this.Donut.GetComponent<InGameDonut>().DonutAni.Play("DonutIdle");
                    HighScored = true;
                }
            }
        }

        if (this.eGameState == GameState.E_GAME_CONTINUE)
        {
            //이어하기 비용보다 코인이 적으면 비활성화, 충분하면 활성화
            if (UserManager.Shared.CoinCount < UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued])
            {
                this.ContinueBTN.GetComponent<UIPanel>().alpha = 0.7f;
                this.ContinueBTN.GetComponent<UIPanel>().alpha = 0.7f;
                this.ContinueBG.GetComponent<UIButton>().normalSprite = "UI_BTN_BG9";
                this.ContinueBG.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG9";
                this.ContinueBG.GetComponent<UIButton>().pressedSprite = "UI_BTN_BG9";
                this.ContinueLabel.text = UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued].ToString();
            }
            else
            {
                this.ContinueBG.GetComponent<UIButton>().normalSprite = "UI_BTN_BG7";
                this.ContinueBG.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG7";
                this.ContinueBG.GetComponent<UIButton>().pressedSprite = "UI_BTN_BG7_On";
                this.ContinueBTN.GetComponent<UIPanel>().alpha = 1f;
                this.ContinueBTN.GetComponent<UIPanel>().alpha = 1f;
                this.ContinueLabel.text = UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued].ToString();
            }

            this.scrollManager.scrollSpeed = 0;
            this.Continue.SetActive(true);
        }

        //게임 오버 되면 배경화면 정지 스크린에 텍스트 적용
        //애니메이션은 여기
        if (this.eGameState == GameState.E_GAME_OVER)
        {

            // OverBoxState is set only after the over box is shown, so the box, the sound and the
            // achievement checks run once. Later ticks just hold the scroll at zero.
            if (OverBoxState == false)
            {
                // The game goes to RATING instead of the over box when all of these hold: the dead
                // count is divisible by 11 (0 included), no rating has been shown, rating is not
                // enabled, and RateState is false. The RATING branch below then shows the Rating
                // object.
                if (GameDataManager.Shared.GetDeadCount() % 11 == 0 && ShowRate == false && !GameDataManager.Shared.isEnableRate() && UserManager.Shared.RateState == false)
                {
                    UserManager.Shared.RateState = true;
                    eGameState = GameState.E_GAME_RATING;
                }
                else
                {
                    // This test is strict, unlike the one in NORMAL: a score equal to the best
                    // counts there but gets no new-record box here.
                    if (UserManager.Shared.BestScore < UserManager.Shared.GameScore + UserManager.Shared.BonusScore)
                    {
                        NewRecord.SetActive(true);
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_NEWRECORD);
                        GameDataManager.Shared.RecordCountPlus();
                        Debug.Log(GameDataManager.Shared.GetRecordCount().ToString());

                        // Achievements 15, 16 and 17 are reported on every new record once the
                        // record count reaches 1, 10 and 100. At a count of 12, both 15 and 16 are
                        // reported.
                        if(GameDataManager.Shared.GetRecordCount() >= 1)
                        {
                            SDKManager.instance._gpgsManager.ArchievementProgress(15);
                        }
                        if(GameDataManager.Shared.GetRecordCount() >= 10)
                        {
                            SDKManager.instance._gpgsManager.ArchievementProgress(16);
                        }
                        if(GameDataManager.Shared.GetRecordCount() >= 100)
                        {
                            SDKManager.instance._gpgsManager.ArchievementProgress(17);
                        }
                    }
                    else
                    {
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_POPUP);
                    }

                    Over.SetActive(true);
                    MenuEveryShareButton shareButton = GameObject.Find("EveryShareButton").GetComponent<MenuEveryShareButton>();
                    shareButton.StartCoroutine(shareButton.evUpdate());
                    Continue.SetActive(false);
                    this.scrollManager.scrollSpeed = 0;
                    OverBoxState = true;
                }
            }
            // Holds the scroll at zero on every OVER tick, including ticks after the box is
            // already shown.
            this.scrollManager.scrollSpeed = 0;
        }
        //생선 획득 지역
        if (this.eGameState == GameState.E_GAME_FISH)
        {
            Continue.SetActive(false);
        }

        if (this.eGameState == GameState.E_GAME_PAUSE)
        {
            Resume.SetActive(true);
            this.scrollManager.scrollSpeed = 0;
        }
        else if(this.eGameState == GameState.E_GAME_RATING && isShowRate == false)
        {
            isShowRate = true;
            Rating.SetActive(true);
        }
    }


    /// <summary>
    /// On pause, a normal game becomes PAUSE, a local notification with id 1 is scheduled, and the
    /// ad timer records its sleep time. isGamePause makes the resume branch run only after such a
    /// pause, and that branch cancels the same notification id.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause) //앱이 정지됬을 경우
        {
            if (this.eGameState == GameState.E_GAME_NORMAL)
            {
                this.eGameState = GameState.E_GAME_PAUSE;
            }
            LocalNotification.SendNotification(1, 259200, "DonutCat", "Do you want a Donut?", new Color32(255, 68, 68, 255), "none", true, true, true, string.Empty);
            MenuAdsTimer.Shared.SetSleepTime(); //Pause상태일 경우 게임 slpeeTime에 현재 시간 설정
            isGamePause = true;
        }
        else if (isGamePause)
        {
            // A normal game is set to PAUSE here as well, so returning to the app leaves the
            // resume panel showing instead of continuing play.
            if (this.eGameState == GameState.E_GAME_NORMAL)
            {
                this.eGameState = GameState.E_GAME_PAUSE;
            }
            isGamePause = false;
            MenuAdsTimer.Shared.GetSleepTime(); //일시정지 상태에서 pause가 풀리면 게임 sleepTime과 타이머를 조건에 대입해 광고처리
            LocalNotification.CancelNotification(1);
        }
    }

    /// <summary>
    /// Called from the eGameState setter before the new value is stored; only FISH and OVER have
    /// actions.
    /// </summary>
    public void onChangedState(GameState preState, GameState nextState)
    {
        Debug.Log(string.Format("[InGameState] onChangedState - preState:{0},nextState:{1}", preState.ToString(), nextState.ToString()));

        switch (nextState)
        {
            case GameState.E_GAME_FISH:
                {
                    // Entering FISH, not OVER, is what sends the custom analytics event named
                    // "GameOver" with the current game score.
                    Analytics.CustomEvent("GameOver", new Dictionary<string, object>() { { "Score", UserManager.Shared.GameScore } });
                }
                break;
            case GameState.E_GAME_OVER:
                {
                    // The count is tested before it is incremented. The first OVER sees 0 and
                    // shows no ad; the ad shows when the count is 5, 10 and so on, which is the
                    // 6th, 11th and later game overs. The static counter keeps counting across
                    // scene reloads.
                    if (GameDoneCount != 0 && GameDoneCount % GameDoneAdsInterval == 0)
                    {
                        SDKManager.instance._unityAdsManager.ShowContent(UnityAds.StageResult);
                    }

                    GameDoneCount++;
                }
                break;
        }
    }

    public static int GameDoneCount = 0;

    private int GameDoneAdsInterval = 5; //게임종료 5번마다 광고 생성
}
