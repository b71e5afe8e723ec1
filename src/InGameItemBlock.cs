/*
 * A pickup block that reacts when an object named "Cat" enters its 2D trigger, and that can switch
 * between a coin look and a fever (donut) look. ActivateCoin hides every fever object and shows
 * the coin; ActivateFever hides the coin and shows one fever object chosen by wrapping an index.
 * On contact, each assigned part is handled in turn: beer, then item, then coin. Each plays an
 * animation and a sound, shows a bonus popup on the side given by the block's x position, and adds
 * score or coins to UserManager.Shared. The coin part keeps a run of quick pickups in
 * UserManager.Shared.CoinStack and GetCoinTime, which every block shares.
 */
using UnityEngine;

public class InGameItemBlock : MonoBehaviour {

    public GameObject[] feverObjs; //도넛 갯수만큼 배열 설정
    public GameObject coinObjs;
    public GameObject itemObj;

    public GameObject beerObj;
    public GameObject beerEffect;

    public int Score;

    public void ActivateCoin()
    {
        if(feverObjs != null && feverObjs.Length > 0) {
            foreach(GameObject donut in feverObjs)
            {
                donut.SetActive(false);
            }
        }

        if (coinObjs) {
            coinObjs.SetActive(true);
        }
    }

    public void ActivateFever(int index)
    {
        if (coinObjs)
        {
            coinObjs.SetActive(false);
        }

        if(feverObjs != null && feverObjs.Length > 0) {
            // Wrapping keeps a non-negative index inside the array: with 3 fever objects, index 7
            // picks 7 % 3 = 1.
            int feverObjIndex = index % feverObjs.Length; //도넛의 갯수가 식빵입으니 인덱스 나머지로 돌림
            feverObjs[feverObjIndex].SetActive(true);
        }
    }

    //충돌이 일어난 게임 오브젝트의 정보를 전달
    public void OnTriggerEnter2D(Collider2D other)
    {
        //충돌한 물체의 이름이 Cat일 떄
        if(other.name == "Cat")
        {
            //비어 오브젝트가 존재할 때
            if(beerObj != null)
            {
                // Rebind resets the child Animator so "ItemCrop" starts again from its first frame
                // even when it was already playing.
                this.GetComponentInChildren<Animator>().Rebind();
                this.GetComponentInChildren<Animator>().Play("ItemCrop");
                // The first beer while isPlayingDuckDown is false switches the background music
                // and sets the flag. Later beers only play the double sound effect, because the
                // flag is not cleared here.
                if(SoundManager.Shared.isPlayingDuckDown == false)
                {
                    SoundManager.Shared.isPlayingDuckDown = true;
                    SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_ALCHOL);
                }
                else
                {
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DOUBLE);
                }
                // A block right of x = 0 shows its popup on the right; any other block, including
                // one at exactly 0, shows it on the left.
                if (this.transform.position.x > 0)
                {
                    InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_500);
                }
                else
                {
                    InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_500);
                }
                // Turns the camera wobble on and restarts its timer. The camera object must be
                // named "Main Camera" and carry MenuStageWobble.
                GameObject.Find("Main Camera").GetComponent<MenuStageWobble>().RotateState = true;
                GameObject.Find("Main Camera").GetComponent<MenuStageWobble>().RotateTime = 0f;
                beerEffect.SetActive(true);

                // Beer adds 500 to the game score and 50 to the combo stack; the item branch below
                // adds 100 coins instead.
                UserManager.Shared.PlusGameScore(500);

                UserManager.Shared.ComboStack += 50;
            }

            if(itemObj != null)
            {
                this.GetComponentInChildren<Animator>().Rebind();
                this.GetComponentInChildren<Animator>().Play("ItemCrop");
                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DOUBLE);
                if (this.transform.position.x > 0)
                {
                    InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_100);
                }
                else
                {
                    InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_100);
                }
                UserManager.Shared.GameCoin += 100;
                UserManager.Shared.CoinCount += 100;
            }

            if(coinObjs != null)
            {
                //코인 애니메이션 처리
                if(UserManager.Shared.CoinStack == 0) //먹은 코인이 없으면
                {
                    // The first coin of a run plays the coin sound, stamps the pickup time and
                    // starts the stack at 1.
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_COIN);
                    UserManager.Shared.GetCoinTime = Time.time; //코인흭득 시간 저장
                    UserManager.Shared.CoinStack += 1; //코인 흭득

                    this.GetComponentInChildren<Animator>().Rebind();
                    this.GetComponentInChildren<Animator>().Play("GetEffect");
                }
                else if(UserManager.Shared.CoinStack >= 1 && (UserManager.Shared.GetCoinTime + 0.4f) > Time.time) //먹은 코인이 있으면
                {
                    // A coin taken within 0.4 seconds of the previous one continues the run. When
                    // the stack already holds 4, this fifth quick coin ends the run and pays 5
                    // extra coins on top of the 1 added below. For example, coins at t = 0, 0.3,
                    // 0.6, 0.9 and 1.2 give 5 + 5 = 10 coins.
                    if (UserManager.Shared.CoinStack == 4 && (UserManager.Shared.GetCoinTime + 0.4f) > Time.time)
                    {
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DOUBLE);
                        // Both values go back to 0, so the next coin takes the CoinStack == 0 path
                        // as a fresh run.
                        UserManager.Shared.GetCoinTime = 0;
                        UserManager.Shared.CoinStack = 0; //먹은 코인 리셋
                        this.GetComponentInChildren<Animator>().Rebind();
                        this.GetComponentInChildren<Animator>().Play("GetEffect");
                        UserManager.Shared.GameCoin += 5;
                        UserManager.Shared.CoinCount += 5;
                        //5개의 추가 코인 지급
                        if (this.transform.position.x > 0)
                        {
                            InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_DOUBLE);
                        }
                        else
                        {
                            InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_DOUBLE);
                        }
                    }
                    else
                    {
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_COIN);

                        UserManager.Shared.GetCoinTime = Time.time; //코인흭득 시간을 갱신
                        UserManager.Shared.CoinStack += 1; //코인 흭득

                        this.GetComponentInChildren<Animator>().Rebind();
                        this.GetComponentInChildren<Animator>().Play("GetEffect");
                    }
                }
                else
                {
                    // This branch runs when the stack is non-zero but the last coin came 0.4
                    // seconds or more ago. The run restarts at 1 with the current time, just like
                    // a first coin.
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_COIN);
                    UserManager.Shared.CoinStack = 0; //먹은 코인 리셋
                    UserManager.Shared.GetCoinTime = Time.time; //코인흭득 시간을 갱신
                    UserManager.Shared.CoinStack += 1; //코인 흭득

                    this.GetComponentInChildren<Animator>().Rebind();
                    this.GetComponentInChildren<Animator>().Play("GetEffect");
                }

                // Every coin contact adds 1 to both counters, whichever branch above ran.
                UserManager.Shared.GameCoin += 1; //코인 흭득 카운트
                UserManager.Shared.CoinCount += 1;
            }
        }
    }
}
