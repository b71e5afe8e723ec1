/*
 * Counts down on a label from 3, one step per second of frame time. Once the count falls below
 * zero, it switches the game state to E_GAME_FISH and plays the death sound.
 */
using UnityEngine;

public class MenuContinue : MonoBehaviour
{
	public GameObject gameState;
	public GameObject cat;
	public int Count;

	float TempCount;


	void OnEnable()
	{
		Count = 3;
		TempCount = 0;
	}

	void Update()
	{
		TempCount += Time.deltaTime;

		if (TempCount > 1.0f)
		{
			Count--;
			TempCount = 0;
		}

		if (Count < 0)
		{
			gameState.GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_FISH;
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DIE);
		}

		gameObject.GetComponent<UILabel>().text = Count.ToString();
	}
}
