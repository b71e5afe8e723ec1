/*
 * Drives an iris transition by resizing a panel's square clip region each frame. It opens toward
 * 6000 from the starting clip height; once gameEnd is set, it closes toward 0 and then loads
 * "LoadScene".
 */
using UnityEngine;
using System.Collections;

public class MenuCropIRIS : MonoBehaviour
{
	private float Size;
	private float toSize;
	private Vector4 currentVec;

	public UIPanel _current;

	public float Speed;

	public bool gameEnd;

	public InGameState _state;

	private bool isTest;

	void Start()
	{
		currentVec = _current.baseClipRegion;
		Size = currentVec.w;
		
		Speed = 0.1f;
		gameEnd = false;

		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_IRISIN);
		toSize = 6000;

		StartCoroutine(IRISUpdate());
	}

	public IEnumerator IRISUpdate()
	{
		while (true)
		{
			Debug.Log("IRIS Update : " + Size + " Region " + _current.baseClipRegion);

			if (gameEnd == true)
			{
				// isTest makes the scene load start only once, after the size drops below 1.
				if (isTest == false && Size < 1)
				{
					System.GC.Collect();
					isTest = true;
					Application.LoadLevelAsync("LoadScene");
				}

				toSize = 0;
			}

			if (_state.eGameState == InGameState.GameState.E_GAME_MENU ||
			    _state.eGameState == InGameState.GameState.E_GAME_INTRO)
			{
				Speed = 0.1f;
			}

			else
			{
				Speed = 0.2f;
			}

			// With t 0.1 about 2.8% of the gap closes per frame, and with t 0.2 about 10.4%.
			Size = Mathf.SmoothStep(Size, toSize, Speed);
			_current.clipRange = new Vector4(0, 0, Size, Size);
			_current.CallClip(new Vector4(0, 0, Size, Size));

			yield return null;
		}
	}
}
