/*
 * Animates a stage object in two independent ways each frame. During normal play, setting
 * RotateState tips the stage toward the cat's side and plays the dump animation for ArrTPattern[0]
 * seconds, then restores the title music and the run animation; otherwise the rotation eases back
 * to upright. Separately, WoobleState bobs the local position up and down around the start
 * position, or eases it back when off.
 */
using UnityEngine;

public class MenuStageWobble : MonoBehaviour {
	
	float NowTime;
	
	public InGameScore gameScore;
	public Vector3 TempVec;
	public Vector3[] TempVecArr;
	public GameObject cat;
	public bool WoobleState;
	public InGameState gameState;
	public float rotate;
	
	public float Speed;
	public float MoveRange;
	public int[] ArrSPattern;
	public int[] ArrTPattern;
	public int CurrentScore;
	public int ArrIndex;
	public float RotateTime;
	public bool RotateState;
	public float distance;
	
	int Index;
	
	void Start () {
		
		TempVec = gameObject.transform.localPosition;
		ArrIndex = 0;
		gameState = GameObject.Find("GameState").GetComponent<InGameState>();
		NowTime = 0f;
		rotate = 0;
		RotateTime = 0;
		RotateState = false;
		
	}
	
	void Update () {
		
		
		if (gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
		{
			if (RotateState)
			{
				GameObject.Find("CatAni").GetComponent<Animator>().Play("CatDump");
				RotateTime += Time.deltaTime;
				
				// distance grows at 0.5 per second up to 0.5 and then at 0.1 per second; a value
				// of exactly 0.5 stops it.
				if (distance < 0.5f)
					distance += 0.5f * Time.deltaTime;
				else if (distance > 0.5f)
					distance += 0.1f * Time.deltaTime;
				
				if (cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT)
					rotate = 10f * Time.deltaTime;
				else
					rotate = -10f * Time.deltaTime;
				
				
				transform.Rotate(Vector3.forward, rotate);
				// ArrTPattern needs at least one element. The tilt lasts that many seconds, e.g. 3
				// gives about 30 degrees at 10 per second.
				if (RotateTime > ArrTPattern[0])
				{
					SoundManager.Shared.isPlayingDuckDown = false;
					SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_MAINTITLE);
					RotateTime = 0;
					Index ++;
					RotateState = false;
					GameObject.Find("CatAni").GetComponent<Animator>().Play("CatRun");
				}
			}
			else
			{
				// AngleAxis with 0 degrees is the identity rotation. Lerping 1% of the way each
				// frame makes the return speed depend on the frame rate.
				transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.AngleAxis(0, Vector3.up),0.01f);
			}
		}
		
		
		if(WoobleState)
		{
			TempVecArr[0] = new Vector3(TempVec.x, TempVec.y +MoveRange, transform.position.z);
			TempVecArr[1] = new Vector3(TempVec.x, TempVec.y -MoveRange, transform.position.z);
			
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,TempVecArr[ArrIndex],0.1f);
			NowTime += Speed * Time.deltaTime;
			
			// Speed sets how often the target flips: at Speed 2, NowTime passes 1 after about half
			// a second.
			if(NowTime > 1)
	        {
	            ArrIndex ++;
	            ArrIndex %= TempVecArr.Length;
	            NowTime = 0;
	        }
		}
		
	
		else if (!WoobleState)
		{
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,TempVec,0.1f);
		}
		
	}
}
