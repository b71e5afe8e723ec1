/*
 * Drives a label chosen by its object name. The score, coin and user-coin labels copy UserManager
 * values each frame, and any other label cycles its colour through targetColors.
 */
using UnityEngine;

public class MenuScoreLabel : MonoBehaviour
{
	public int currentScore = 0;
	public int toScore = 0;
	public float interval = 0;
	public float totalTime = 0;

	public Color[] targetColors;
	public int colorIndex;
	public float term;
	UILabel thisLabel;
	float NowTime;

	int changeColor;

	void Start()
	{
		if (Application.loadedLevelName == "TestScene" && name != "EndScoreLabel")
		{
			currentScore = GameObject.Find("ScoreManager").GetComponent<InGameScore>().GameScore;
		}

		changeColor = 0;
		interval = 12.0f;
		// interval is the number of colour steps per second: 12 gives about 0.083 s per colour,
		// and "CountDown" uses 5, which is 0.2 s per colour.
		if (name == "CountDown")
		{
			interval = 5;
		}
		totalTime = 0;
		term = 0.0f;
		colorIndex = 0;

		thisLabel = GetComponent<UILabel>();
	}

	void Update()
	{
		if (name == "ScoreLabel")
		{
			currentScore = UserManager.Shared.BonusScore + UserManager.Shared.GameScore;

			thisLabel.text = currentScore.ToString();
		}
		
		else if (name == "CoinLabel")
		{
			thisLabel.text = UserManager.Shared.GameCoin.ToString();
		}

		else if (name == "UserCoinLabel")
		{
			thisLabel.text = UserManager.Shared.CoinCount.ToString();
		}
		
		else
		{
			if (name == "EndScoreLabel")
			{
				// term is the Lerp fraction from the current colour, so a colour may not be fully
				// reached before the next one starts.
				this.gameObject.GetComponent<UILabel>().color = Color.Lerp(this.gameObject.GetComponent<UILabel>().color, targetColors[colorIndex], term);
			}
			
			else
			{
				this.gameObject.GetComponent<UILabel>().color = Color.Lerp(this.gameObject.GetComponent<UILabel>().color, targetColors[colorIndex], term);
			}
			
			totalTime += Time.deltaTime;
			
			term += interval * Time.deltaTime;
			if (term > 1.0f)
			{
				colorIndex++;
				// Wraps back to the first colour, so targetColors needs at least one entry.
				colorIndex = colorIndex % targetColors.Length;
				term = 0.0f;
			}
		}
	}
}
