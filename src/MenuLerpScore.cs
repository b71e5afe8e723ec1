/*
 * Each frame, copies a value chosen by the object's name into its label. "BonusCount" shows
 * ComboStack times ten, so 7 shows "70", and "BestLabel" is left untouched.
 */
using UnityEngine;

public class MenuLerpScore : MonoBehaviour
{
	public int FromScore;

	void Start()
	{
	}

	void Update()
	{
		if (name == "BestScore")
		{
			FromScore = GameDataManager.Shared.GetBestScore();
		}

		else if (name == "GameCoin")
		{
			FromScore = UserManager.Shared.GameCoin;
		}

		else if (name == "BonusCount")
		{
			FromScore = UserManager.Shared.ComboStack * 10;
		}

		else if (name == "EndScoreLabel")
		{
			FromScore = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
		}

		if (name != "BestLabel")
		{
			GetComponent<UILabel>().text = FromScore.ToString();
		}
	}
}
