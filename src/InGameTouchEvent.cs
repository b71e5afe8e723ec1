/*
 * Turns touches into cat moves during a game and tracks how long no touch has come. Each frame it
 * makes the two cloud panels opaque in NORMAL state, adds to an idle timer, and reports
 * achievements 0 and 1 once idle time passes 60 and 180 seconds. Any touch that begins resets the
 * idle timer. In NORMAL or FEVER state, it also plays a tap sound, flips the cat to the other side
 * and replays its tap animation. When the Found object's isCool is set, it further adds
 * BasicComboScore to RealScore and 1 to ComboStack, with a bonus popup. The state is read from the
 * InGameState on the object named GameState, found in Start.
 */
using UnityEngine;

public class InGameTouchEvent : MonoBehaviour {

    public GameObject Cat; //고양이 정보
    public GameObject gameState; //게임의 상태 저장
    public GameObject _Continue;
    public GameObject Found;
    public GameObject CLFound;
    public GameObject CRFound;


    public int BasicComboScore;

    public float notouchTime;

    public MenuStageWobble stageWooble;

    /// <summary>
    /// Each flag is set once its achievement is reported and is reset only in Start, so each
    /// achievement is reported at most once per component lifetime.
    /// </summary>
    public bool Check10;
    public bool Check60;

    public int tapCount; //유저의 클릭수

    //게임 시작시 Cat,Logs,gameState 오브젝트의 정보 저장
    void Start()
    {
        Check10 = false;
        Check60 = false;

        // The combo bonus per cool tap is fixed at 10 here, replacing any inspector value.
        BasicComboScore = 10;
        notouchTime = 0;
        Cat = GameObject.Find("Cat"); //Cat 오브젝트의 정보 저장
        gameState = GameObject.Find("GameState"); //gameState 를 찾아라
    }

    void Update()
    {
        //클라우드 애니메이션 실행
        if (this.gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_NORMAL)
        {
			// Only NORMAL raises the cloud panels to full alpha; nothing here lowers them again.
			CLFound.GetComponent<UIPanel> ().alpha = 1;
			CRFound.GetComponent<UIPanel> ().alpha = 1;
		}

        notouchTime += Time.deltaTime;

        // notouchTime drops back to 0 only on a touch that begins or a mouse press on this object.
        if(notouchTime > 60f && Check10 == false)
        {
            SDKManager.instance._gpgsManager.ArchievementProgress(0);
            Check10 = true;
        }
        if (notouchTime > 180f && Check60 == false)
        {
            SDKManager.instance._gpgsManager.ArchievementProgress(1);
            Check60 = true;
        }

        //치기 시작 했을 때 작동
        tapCount = Input.touchCount; //유저의 클릭수
        // Each touch that begins is handled separately, so two fingers landing in the same frame
        // flip the cat twice and can score twice.
        for (int i = 0; i < tapCount; i++) //터치된 수 조사
        {

            //터치시 정보 가져오기
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                notouchTime = 0;

                //게임이 일반적인 상태일 경우 애니메이션 실행, 오버일때는 X
                if ((this.gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_NORMAL) || (this.gameState.GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_FEVER))
                {
                    this.stageWooble.distance = 0;
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAPS);
                    
                    // If CatTap is still the current animation, the Animator is rebound first so
                    // the animation restarts. The else branch does the same scoring, flip and move
                    // without the rebind.
                    if (this.Cat.GetComponent<InGameCat>().catAni.GetCurrentAnimatorStateInfo(0).IsName("CatTap"))
                    {
                        //모션 재생이 완료되지 않았을 경우 처리
                        this.Cat.GetComponent<InGameCat>().catAni.Rebind();
                        if (this.Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT)
                        {
                            // On a cool tap, the popup shows on the side the cat moves to: a cat
                            // leaving the left gets its bonus on the right.
                            if (this.Found.GetComponent<InGameFound>().isCool)
                            {
                                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                                UserManager.Shared.RealScore += this.BasicComboScore;
                                UserManager.Shared.ComboStack += 1;
                                InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                            }
                            this.Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_RIGHT; //오른쪽으로 이동
                            
                            this.Cat.GetComponent<InGameCat>().catAni.Play("CatTap");
                            // Rotating 180 degrees about x flips the cat. The move back uses
                            // Vector3.left, so two taps return it to its starting orientation.
                            this.Cat.transform.Rotate(Vector3.right, 180);
                        }
                        else if (this.Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_RIGHT)
                        {
                            if (this.Found.GetComponent<InGameFound>().isCool)
                            {
                                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                                UserManager.Shared.RealScore += this.BasicComboScore;
                                UserManager.Shared.ComboStack += 1;
                                InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                            }
                            this.Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_LEFT; //왼쪽으로 이동

                            this.Cat.GetComponent<InGameCat>().catAni.Play("CatTap");
                            this.Cat.transform.Rotate(Vector3.left, 180);
                        }
                    }
                    //모션 재생이 완료시 처리
                    else
                    {
                        if (this.Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT)
                        { //고양이 위치가 왼쪽이면
                            if (this.Found.GetComponent<InGameFound>().isCool)
                            {
                                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                                UserManager.Shared.RealScore += this.BasicComboScore;
                                UserManager.Shared.ComboStack += 1;
                                InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                            }
                            this.Cat.GetComponent<InGameCat>().catAni.Play("CatTap"); //터치시 고양이 동작
                            this.Cat.transform.Rotate(Vector3.right, 180);
                            this.Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_RIGHT; //오른쪽으로 이동

                        }
                        else if (this.Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_RIGHT)
                        { //고양이 위치가 오른쪽이면
                            if (this.Found.GetComponent<InGameFound>().isCool)
                            {
                                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_BONUSGET);
                                UserManager.Shared.RealScore += this.BasicComboScore;
                                UserManager.Shared.ComboStack += 1;
                                InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_10);
                            }
                            this.Cat.GetComponent<InGameCat>().catAni.Play("CatTap"); //터치시 고양이 동작
                            this.Cat.transform.Rotate(Vector3.left, 180);
                            this.Cat.GetComponent<InGameCat>().eCatPosition = InGameCat.CatPosition.E_CAT_LEFT; //왼쪽으로 이동
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mouse presses on this object's collider also count as activity for the idle timer.
    /// </summary>
    void OnMouseDown()
    {
        notouchTime = 0;
    }
}
