/*
 * Drives the player cat. Awake applies the saved costume sprites and animator, and Update keeps
 * the cat in one of two lanes during play. An obstacle hit in normal state, when the continue
 * grace period is not active, mutes the music, plays the surprise animation and the die sound,
 * switches to stop and sets CollState. Wooble then waits 0.7 seconds and either offers a continue
 * or moves to the fish sequence. Hits on "FirstBlock" add to a consecutive-death count used for
 * achievements, while any other obstacle resets that count.
 */
using UnityEngine;

public class InGameCat : MonoBehaviour {

	private float CollTime = 0;
	private float DeadX = 0.4f;

	public MenuStageWobble gameCamera;
	public GameObject effectManager;
	public CatAniState catAniState;
	public InGameState gameState;

	public Animator catAni;
	public enum CatPosition
	{
		E_CAT_RIGHT = -1,
		E_CAT_LEFT = 1
	};
	public CatPosition eCatPosition;

	public GameObject _FeverParticle;
	public ParticleSystem _Evasion;

	/// <summary>
	/// A continue is offered only when game score plus bonus is strictly above this value.
	/// </summary>
	private int MinScoreForContinue = 500;

	/// <summary>
	/// isCon marks the continue grace period: the cat is drawn at half alpha and collisions are
	/// ignored until it is cleared.
	/// </summary>
	public bool FeverState, CollState, isTap, isSurp, isCon;
	private float ContinuedTime;

	//--costume
	public SpriteRenderer _glassSprite;
	public SpriteRenderer _hatSprite;
	public SpriteRenderer _hairSprite;

	void Awake()
	{
		_glassSprite.sprite = GameDataManager.Shared._userCostumeData.GetGlassCostume ();
		_hatSprite.sprite = GameDataManager.Shared._userCostumeData.GetHatCostume ();
		_hairSprite.sprite = GameDataManager.Shared._userCostumeData.GetHairCostume ();
		catAni.runtimeAnimatorController = GameDataManager.Shared._userCostumeData.GetCatCostume ();
	}

	// Use this for initialization
	void Start () {
		CatYPosition = -1.201f;
		eCatPosition = CatPosition.E_CAT_LEFT;
		FeverState = false;
		CollState = false;
		isTap = false;
		isSurp = false;
		isCon = false;
		ContinuedTime = 0;
		_Evasion.Stop ();
	}

	private float CatYPosition;
	public SpriteRenderer _AniAlpha;
	
	// Update is called once per frame
	void Update () {
		if (isCon)
		{
			_AniAlpha.color = new Color (1f, 1f, 1f, 0.5f);
			ContinuedTime += Time.deltaTime;
		}

		// After 3 seconds of accumulated grace time, full opacity returns and collisions count
		// again.
		if (ContinuedTime > 3) {
			_AniAlpha.color = new Color (1f, 1f, 1f, 1f);
				ContinuedTime = 0;
				isCon = false;
		}

		Wooble ();

		// The intro ends once the cat rises above CatYPosition with isSurp set: the intro Animator
		// is disabled and normal play begins.
		if (gameObject.transform.position.y > CatYPosition && gameState.eGameState == InGameState.GameState.E_GAME_INTRO && isSurp == true)
		{
			GetComponent <Animator>().enabled = false;
			gameState.eGameState = InGameState.GameState.E_GAME_NORMAL;
			catAni.Play ("CatRun");
			catAni.speed = 0.8f;
		}

		if (gameState.eGameState != InGameState.GameState.E_GAME_OVER &&
		    gameState.eGameState != InGameState.GameState.E_GAME_STOP &&
		    gameState.eGameState != InGameState.GameState.E_GAME_INTRO) {
			// Lane snap: left puts x at -0.19 and right at 0.32, both just below CatYPosition.
			if(eCatPosition == CatPosition.E_CAT_LEFT)
			{
				if(gameObject.transform.position.x != -0.19f)
				{
					gameObject.transform.position =  new Vector3 (-0.19f, CatYPosition - 0.01f, 0);
				}
			}

			if(eCatPosition == CatPosition.E_CAT_RIGHT)
			{
				if(gameObject.transform.position.x != 0.32f)
				{
					gameObject.transform.position = new Vector3 (0.32f, CatYPosition - 0.01f, 0);
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("blocks"))
		{
			if(other.name == "FirstBlock" && gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
			{
				if(!isCon)
				{
					SoundManager.Shared.BGM_Source.volume = 0f;
					GameDataManager.Shared.conDeadCountPlus ();
					Debug.Log(GameDataManager.Shared.GetconDeadCount());
					// Each threshold is checked on its own, so a count of 10 reports achievements
					// 8, 9 and 10 together.
					if(GameDataManager.Shared.GetconDeadCount() >= 3)
					{
						SDKManager.instance._gpgsManager.ArchievementProgress(8);
					}
					
					if(GameDataManager.Shared.GetconDeadCount() >= 5)
					{
						SDKManager.instance._gpgsManager.ArchievementProgress(9);
					}
					
					if(GameDataManager.Shared.GetconDeadCount() >= 10)
					{
						SDKManager.instance._gpgsManager.ArchievementProgress(10);
					}
					
					if(GameDataManager.Shared.GetconDeadCount() >= 20)
					{
						SDKManager.instance._gpgsManager.ArchievementProgress(11);
					}
					// The rename stops the same object from counting as "FirstBlock" again.
					other.name = "99";
					Debug.Log ("FirstBlock");
					catAniState.thisAni.Play ("CatSurp");
					SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_DIE);
					gameState.eGameState = InGameState.GameState.E_GAME_STOP;
					CollState = true;
				}
			}
			else if(gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
			{
				if(!isCon)
				{
					SoundManager.Shared.BGM_Source.volume = 0f;
					GameDataManager.Shared.ResetconDeadCount ();
					catAniState.thisAni.Play ("CatSurp");

					SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_DIE);

					gameState.eGameState = InGameState.GameState.E_GAME_STOP;

					CollState = true;
				}
			}
		}
	}


	void Wooble()
	{
		if (CollState) {
			CollTime += Time.deltaTime;
			// The 0.7 second delay applies only if the state is still stop at that point.
			if (CollTime > 0.7f && gameState.eGameState == InGameState.GameState.E_GAME_STOP) {
				
				// Example: 2 continues used and 450 + 60 = 510 points offers a continue; exactly
				// 500 points goes to the fish instead.
				if (UserManager.Shared.ContinuedCount < 3 &&
					UserManager.Shared.GameScore + UserManager.Shared.BonusScore > MinScoreForContinue) {
					gameState.eGameState = InGameState.GameState.E_GAME_CONTINUE;
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_POPUP);
                    
                } else {
					gameState.eGameState = InGameState.GameState.E_GAME_FISH;
				}
                

                //game Over
                CollState = false;
				// Clearing both lets the next hit start a fresh 0.7 second timer.
				CollTime = 0;
			}
		}
	}
}
