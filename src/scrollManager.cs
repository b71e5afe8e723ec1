/*
 * Scrolls the play field and awards distance score in the normal or fever state. Start reads the
 * stage, coin and fever intervals and the maximum speed from GameDataManager, and finds the score
 * and state objects by name. Update scales scrollSpeed by the stage speed, moves each listed
 * object down, and adds score every 0.1 s. FirstStatge moves on to the next stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class scrollManager : MonoBehaviour 
{
	public List<GameObject> objectsForScroll;
		
	public float _scrollSpeed = 0.0f;
	
	public double speedIncreased_Value = 0.0;
	
	public InGameScore gameScore;
	public  InGameState gameStateMgr;


	public float scoreTime = 0;
	public float scoreInterval = 0.1f;
	
	public double stageMaxSpeed = 0;
	
	public int nextStage_Interval = 0, nextCoin_Interval = 0, nextFever_Interval = 0;
	public int targetStageStep = 0,targetCoinStep = 0 , targetFeverStep = 0;
	
	public InGameBlockManager blockManager;

	public static scrollManager _shared = null;
	public scrollManager Shared
	{
		get { return _shared; }
	}

	void Awake()
	{				
		// Each new instance replaces the static reference, and nothing keeps it across scenes.
		_shared = this;
	}

	public float scrollSpeed
	{
		set { _scrollSpeed = value; }
		get { return _scrollSpeed; }
	}

	// Use this for initialization
	void Start () 
	{
		_scrollSpeed = 0;

		scoreTime = 0;
		scoreInterval = 0.1f;

		nextStage_Interval = System.Convert.ToInt32(GameDataManager.Shared.GetConfigValue("speedIncreased_Interval"));
		targetStageStep = nextStage_Interval;
		nextCoin_Interval =  System.Convert.ToInt32(GameDataManager.Shared.GetConfigValue("coin_Interval"));
		targetCoinStep = nextCoin_Interval;
		nextFever_Interval = System.Convert.ToInt32(GameDataManager.Shared.GetConfigValue("fever_Interval"));
		targetFeverStep = nextFever_Interval;

		stageMaxSpeed = GameDataManager.Shared.GetMaxMoveSpeed();

		gameScore = GameObject.Find("ScoreManager").GetComponent<InGameScore>();
		gameStateMgr = GameObject.Find("GameState").GetComponent<InGameState>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		InGameState.GameState eGameState = gameStateMgr.eGameState;

		if (eGameState == InGameState.GameState.E_GAME_NORMAL ||
		    eGameState == InGameState.GameState.E_GAME_FEVER)
		{
			scoreTime += Time.deltaTime;

			// smoothDeltaTime makes this a per-frame distance averaged over recent frames.
			float newBackGroundspeed = scrollSpeed*gameStateMgr.Stage.speed * Time.smoothDeltaTime;

			if (scoreTime > scoreInterval) 
			{
				// While scrollSpeed is 0, scoreTime keeps growing, so scoring fires on the first
				// frame the speed becomes nonzero.
				if(scrollSpeed != 0)
				{
					scoreTime = 0;
					// Convert.ToInt32 rounds to nearest with ties to even: a step of 0.125 gives
					// 2.5, which adds 2.
					gameScore.GameScore += System.Convert.ToInt32(newBackGroundspeed*20);

					// Outside fever, each time the score passes targetFeverStep, the target moves
					// up by one fever interval.
					if(gameScore.GameScore  > targetFeverStep && eGameState != InGameState.GameState.E_GAME_FEVER)
					{
						targetFeverStep +=nextFever_Interval;
					}
				}
			}

			for(int i = 0; i < objectsForScroll.Count; i++)
			{
				if (objectsForScroll[i] != null)
				{
					if (objectsForScroll[i].CompareTag("BottomTree"))
					{
						objectsForScroll[i].transform.position += (Vector3.down)* (newBackGroundspeed);
					}
					else if (objectsForScroll[i].CompareTag("Star"))
					{
						// Objects tagged "Star" move at 1% of the speed; every other tag moves at
						// full speed.
						objectsForScroll[i].transform.position += (Vector3.down)*( newBackGroundspeed*0.01f);
					}
					else
					{		
						objectsForScroll[i].transform.position += (Vector3.down)* (newBackGroundspeed);
					}
				}
			}
		}
	}
	public void FirstStatge()
	{
		StageData newStage;

		newStage = GameDataManager.Shared.GetNextStage(gameStateMgr.Stage); 
		SoundManager.Shared.IncreasePitchBGM();
		
		gameStateMgr.Stage = newStage ;
		// The next stage threshold moves up by one interval each time this runs.
		targetStageStep += nextStage_Interval;
	}
}
