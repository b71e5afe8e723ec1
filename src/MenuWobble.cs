/*
 * Makes a menu element drift around a triangle of three points near its start position. Unless it
 * is the score label, countdown or camera, it also cycles its UISprite colour through
 * targetColors. The score label instead shows the combined game and bonus score each frame.
 */
using UnityEngine;

public class MenuWobble : MonoBehaviour {

    public float interval;
    public float totalTime;
    public Color[] targetColors;
    public int colorIndex;
    public float term;

	float NowTime;
	int changeColor;
    float Speed;

    public Vector3 TempVec;
    public Vector3[] TempVecArr;
	
	public float MoveRange;
	
    public int ArrIndex;
	
	// Use this for initialization
	void Start () {

	    TempVec = gameObject.transform.localPosition;
        
        TempVecArr[0] = new Vector3(TempVec.x -MoveRange, TempVec.y + MoveRange, transform.position.z);
        TempVecArr[1] = new Vector3(TempVec.x + MoveRange+MoveRange, TempVec.y, transform.position.z);
        TempVecArr[2] = new Vector3(TempVec.x -MoveRange,TempVec.y -MoveRange, transform.position.z);
        
        NowTime = 0f;
		
		changeColor = 0;

        // Overwrites any inspector value. At 14.1, both Speed and term pass 1 after about 0.07
        // seconds, so the position target and the colour advance roughly fourteen times a second.
        interval = 14.1f;
        totalTime = 0f;
        term = 0f;
        colorIndex = 0;
		
	}
	
	void Update()
	{
		// TempVecArr needs three elements. Speed, which Start leaves at zero, doubles as the lerp
		// factor, so each move starts slow and speeds up.
		gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,TempVecArr[ArrIndex],Speed);
        Speed += interval * Time.deltaTime;
        
        if(Speed > 1)
        {
            ArrIndex ++;
            ArrIndex %= 3;
            Speed = 0;
        }

        if (name == "EndScoreLabel")
        {
            GetComponent<UILabel>().text = (UserManager.Shared.BonusScore + UserManager.Shared.GameScore).ToString();
        }

        if (name != "EndScoreLabel" && name != "CountDown" && name != "Main Camera")
        {
            gameObject.GetComponent<UISprite>().color = Color.Lerp(gameObject.GetComponent<UISprite>().color, targetColors[colorIndex], term);



            totalTime += Time.deltaTime;
            term += interval * Time.deltaTime;

            if (term > 1)
            {
                colorIndex++;
                colorIndex = colorIndex % targetColors.Length;
                term = 0;
            }
        }

	}
}
