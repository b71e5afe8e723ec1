/*
 * Starts the run at zero score, reads the best score from GameDataManager, and writes it into the
 * UILabel on the object named HighScoreLabel.
 */
using UnityEngine;

public class InGameScore : MonoBehaviour {

    public int GameScore;
    public int BestScore;

    private GameObject gameState;
    private float thisTime;
   
    private UnityEngine.UI.Text text;
    
    void Start()
    {
        GameScore = 0;
        BestScore = GameDataManager.Shared.GetBestScore(); //Database에서 최고점수를 받아옴
        thisTime = Time.time;
        
        gameState = GameObject.Find("GameState");
       
        GameObject.Find("HighScoreLabel").GetComponent<UILabel>().text = BestScore.ToString(); //GameManager의 최고점수를 넣는다
    }
}
