/*
 * Runs the end-of-run sequence. In state E_GAME_FISH, Update enables the Animator and plays
 * "FishAttack", copies CameraWooble into the camera wobble flag and hides the cat once CatDead is
 * set. Once FishActive is true, it requests a fade to "RecordScene". After 0.2 seconds it does one
 * bookkeeping pass: death count, score and death achievements, best score and leaderboard, saved
 * coins, then E_GAME_OVER. Obstacles and coins that touch the trigger get their rigidbodies
 * switched to dynamic.
 */
using UnityEngine;

public class InGameFish : MonoBehaviour {

	public InGameState gameState;
	public bool isEnd;
	public GameObject Cat;
	public bool CatDead;
	public bool CameraWooble;
	public bool FishActive;
	public bool FishEat;
	public bool FishEatBf;
	public bool FishUp;
	public GameObject wCamera;
	/// <summary>
	/// Seconds accumulated since FishActive became true.
	/// </summary>
	public float Count;
	/// <summary>
	/// Ensures the bookkeeping pass happens only once.
	/// </summary>
	public bool ChangedState;

	// Use this for initialization
	void Start () {
		Count = 0;

		isEnd = false;
		FishActive = false;

		FishEat = false;
		FishEatBf = false;
		
		ChangedState = false;

		FishUp = false;
	}

	// Update is called once per frame
	void Update () {

		if (gameState.eGameState == InGameState.GameState.E_GAME_FISH) {

			GetComponent <Animator>().enabled = true;
			GetComponent<Animator>().Play("FishAttack");
			
			if (CameraWooble) {
				wCamera.GetComponent<MenuStageWobble>().WoobleState = true;
			} else {
				wCamera.GetComponent<MenuStageWobble>().WoobleState = false;
			}
			
			if (CatDead) {
				Cat.SetActive(false);
			}
		}

		if (FishActive)
		{
			var fadeObj = GameObject.Find("MenuAutoFade").GetComponent<MenuAutoFade>();
			fadeObj.LoadLevel("RecordScene", 0.2f, 0.2f, Color.white);
				Count += Time.deltaTime;

				if(Count > 0.2f && !ChangedState)
				{
				GameDataManager.Shared.DeadCountPlus();

                  // Achievement thresholds use game score plus bonus, the same total used for the
                  // best score.
                  int score = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;

				// Thresholds are independent: 12000 reports 19, 20 and 21, while exactly 999
				// reports only 13.
				if(score >= 1000)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(19);
				}
				
				if(score == 999)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(13);
				}
				
				if(score >= 5000)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(20);
				}
				
				if(score >= 10000)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(21);
				}
				
				if(score >= 50000)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(22);
				}
				
				if(score >= 100000)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(23);
				}

				// The count is read after the increment above, so the first death already meets
				// the threshold of 1.
				if(GameDataManager.Shared.GetDeadCount() >= 1)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(2);
				}
				
				if(GameDataManager.Shared.GetDeadCount() >= 10)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(3);
				}
				
				if(GameDataManager.Shared.GetDeadCount() >= 50)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(4);
				}
				
				if(GameDataManager.Shared.GetDeadCount() >= 100)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(5);
				}
				
				if(GameDataManager.Shared.GetDeadCount() >= 1000)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(6);
				}
				
				if(GameDataManager.Shared.GetDeadCount() >= 10000)
				{
					SDKManager.instance._gpgsManager.ArchievementProgress(7);
				}
					
				ChangedState = true;

				// The best score is replaced only when strictly beaten, and the leaderboard is
				// updated only when signed in.
				if(UserManager.Shared.BestScore < score)
				{
					UserManager.Shared.BestScore = score;
					GameDataManager.Shared.SetBestScore(score);
					if(SDKManager.instance._gpgsManager.IsSignIn())
						SDKManager.instance._gpgsManager.LeaderboardProgress(score);

				}
				GameDataManager.Shared.SetCoin(UserManager.Shared.CoinCount);
				gameState.eGameState = InGameState.GameState.E_GAME_OVER;
				gameState._totalTime = 0.45f;
			}
		}

		// Hides the fish once isEnd is set while the state is still the fish stage.
		if (isEnd && gameState.eGameState == InGameState.GameState.E_GAME_FISH) {
			gameObject.SetActive(false);
		}

	}

	public void EventFishEat()
	{
		SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_FEAT2);
	}

	public void EventFishEatBf()
	{
		SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_FEAT1);
	}

	public void EventFishUp()
	{
		SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_FUP);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if ((other.CompareTag("blocks")) || (other.CompareTag("Coin"))) {
			// Turning kinematic off lets physics move the touched objects.
			other.GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}
}
