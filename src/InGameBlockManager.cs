/*
 * Keeps obstacle and item objects coming up from a spawn marker. Every 0.3 seconds Update adds up
 * the left and right obstacle pools, and starts GenerateBlockPattern when fewer than 10 are in use
 * and no run is active. That coroutine gets a random pattern sequence for the current stage from
 * GameDataManager. It walks each pattern's lines and takes a free object from the matching
 * InGameCollectionBlock pool for each side, placing it at the marker's height. After each line it
 * waits 0.05 seconds and raises the marker by one block spacing, so the marker's position carries
 * over from one run to the next.
 */
using UnityEngine;
using System.Collections;  
using System.Collections.Generic;  

public class InGameBlockManager : MonoBehaviour {

	public InGameCollectionBlock 		RBlocks;
	public InGameCollectionBlock 		LBlocks;
	public InGameCollectionBlock 		Coins;
	public InGameCollectionBlock 		Food;
	public InGameCollectionBlock 		Beer;
	public InGameCollectionBlock 		Tutorial;

	public int blockCount;
	public GameObject itemBlock;
	public List<GameObject> itemBlocks;
	public GameObject upOutside;
	public GameObject bottomOutside;
	public GameObject respawnArea;
	InGameState gameStateMgr;
	scrollManager scrollMgr;
	/// <summary>
	/// Set once the first obstacle has been renamed "FirstBlock"; InGameCat handles hits on that
	/// name separately.
	/// </summary>
	public bool FirstBlockState;
	public float dummySpacePerBlock;

	/// <summary>
	/// Keeps Update from starting a second pattern run while one is still in progress; the
	/// coroutine clears it when it finishes.
	/// </summary>
	public bool isGenerating;
	/// <summary>
	/// While false, each obstacle placed also places a tutorial object beside it; it becomes true
	/// after the first full run.
	/// </summary>
	public bool CreatedTutorial;

	private List<int> patternSeq;
	
	void Start () 
	{
		isGenerating = false;
		CreatedTutorial = false;
		FirstBlockState = false;
		blockCount = 0;
		dummySpacePerBlock = 0f;
		// This object's y moves up after every pattern line, so it holds the running spawn height.
		respawnArea = GameObject.FindGameObjectWithTag ("Respawn");
		bottomOutside = GameObject.Find ("BottomOutside");
		gameStateMgr = GameObject.Find ("GameState").GetComponent<InGameState>();
		scrollMgr = GameObject.Find("ScrollManager").GetComponent<scrollManager> ();
	}

	private float _totalTime = 0;
	
	void Update () {
		_totalTime += Time.deltaTime;
		// Accumulated frame time gates the check, so it runs at most about once per 0.3 seconds.
		if (_totalTime < 0.3) {
			return;
		}
		_totalTime = 0;
		

		blockCount = LBlocks.Count + RBlocks.Count;
		
		// Ten is the low-water mark: with 6 left and 3 right obstacles in use (9), a new run
		// starts.
		if (blockCount < 10 && !isGenerating) {
			StartCoroutine (GenerateBlockPattern());
			isGenerating = true;
		}
	}

	IEnumerator GenerateBlockPattern()	
	{
		patternSeq = GameDataManager.Shared.GetRandomPatternSeqByStage (gameStateMgr.Stage);
		for (int i = 0; i < patternSeq.Count; ++i) {
			int patternId = patternSeq[i];
			List<BlockLine> blockPattern = GameDataManager.Shared.GetPattern (patternId);
			for(int j=0; j<blockPattern.Count; ++j)	{
				GameObject blockObj = null;
				float defaultGap = GameDataManager.Shared.GetSpacePerBlock();
				Vector3 blockGap = new Vector3 (0f, defaultGap, 0f);
				
				// Left codes: 0 takes from LBlocks, 1 from Coins, 2 from Food and 3 from Beer; any
				// other value leaves that side empty.
				switch (blockPattern [j].left) {
				case 0:
					blockObj = LBlocks.GetNoCreatedBlock();
					// A null means the pool has no free object, so this slot is skipped, but the
					// marker still advances.
					if (blockObj != null) {
						blockObj.SetActive(true);
						
						// Only the first obstacle placed from either side ever gets this name.
						if(FirstBlockState == false)
						{
							blockObj.name = "FirstBlock";
							FirstBlockState = true;
						}
						
						blockObj.transform.position = new Vector3 (-0.97f, respawnArea.transform.position.y, 0f);
						if(!CreatedTutorial)
						{
							// blockObj is reused for the tutorial object, which goes 1.4 below and
							// slightly outside the obstacle.
							blockObj = Tutorial.GetNoCreatedBlock();
							if (blockObj != null) 
							{
								blockObj.SetActive(true);
								
								blockObj.transform.position = new Vector3 (-1.27f, respawnArea.transform.position.y - 1.4f, 0f);
							}
						}
					}
					break;
				case 1:
					blockObj = Coins.GetNoCreatedBlock();
					if (blockObj != null) 
					{
						blockObj.SetActive(true);
						blockObj.transform.position = new Vector3 (-0.5f, respawnArea.transform.position.y, 0f);
					}
					break;
				case 2:
					blockObj = Food.GetNoCreatedBlock();
					if (blockObj != null) 
					{
						blockObj.SetActive(true);
						blockObj.transform.position = new Vector3 (-0.55f, respawnArea.transform.position.y, 0f);
					}
					break;
				case 3:
					blockObj = Beer.GetNoCreatedBlock();
					if (blockObj != null) 
					{
						blockObj.SetActive(true);
						blockObj.transform.position = new Vector3 (-0.5f, respawnArea.transform.position.y, 0f);
					}
					break;
				default:
					break;
				};
				
				// The right side uses the same codes as the left, with positive x offsets and
				// RBlocks for obstacles.
				switch (blockPattern [j].right) {
				case 0:
					blockObj = RBlocks.GetNoCreatedBlock();
					if (blockObj != null) {
						blockObj.SetActive(true);
						
						if(FirstBlockState == false)
						{
							blockObj.name = "FirstBlock";
							FirstBlockState = true;
						}
						blockObj.transform.position = new Vector3 (1.092f, respawnArea.transform.position.y, 0f);
						if(!CreatedTutorial)
						{
							blockObj = Tutorial.GetNoCreatedBlock();
							if (blockObj != null) 
							{
								blockObj.SetActive(true);
								
								blockObj.transform.position = new Vector3 (1.29f, respawnArea.transform.position.y - 1.4f, 0f);
							}
						}
					}
					break;
				case 1:
					blockObj = Coins.GetNoCreatedBlock();
					if (blockObj != null) 
					{ 
						blockObj.SetActive(true);
						blockObj.transform.position = new Vector3 (0.65f, respawnArea.transform.position.y, 0f);
					}
					break;
				case 2:
					blockObj = Food.GetNoCreatedBlock();
					if (blockObj != null) 
					{
						blockObj.SetActive(true);
						blockObj.transform.position = new Vector3 (0.65f, respawnArea.transform.position.y, 0f);
					}
					break;
				case 3:
					blockObj = Beer.GetNoCreatedBlock();
					if (blockObj != null) 
					{
						blockObj.SetActive(true);
						blockObj.transform.position = new Vector3 (0.6f, respawnArea.transform.position.y, 0f);
					}
					break;
				default:
					break;
				};
				
				// The marker is raised after the wait, so with a spacing of 1.5 the next line
				// lands 1.5 higher than this one.
				yield return new WaitForSeconds(0.05f);
				respawnArea.transform.position += blockGap;
			} 
		}
		// Tutorial objects therefore appear only during the first completed run.
		if (!CreatedTutorial) {
			CreatedTutorial = true;
		}
		scrollMgr.Shared.FirstStatge ();
		isGenerating = false;
	}
}
