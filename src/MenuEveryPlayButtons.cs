/*
 * Each frame, matches the face-cam and recording sprites to Everyplay's state. While ButtonState
 * is set, it opens the first two Buttons one by one at 0.1 s intervals; clearing ButtonState
 * closes them at once.
 */
using UnityEngine;

public class MenuEveryPlayButtons : MonoBehaviour
{
	public enum eButtons
	{
		E_REC,
		E_CAMERA,
		E_STREAM,
		E_LENGTH
	};

	public GameObject[] Buttons;
	public bool[] state;
	public bool ButtonState;

	public UISprite Session;
	public UISprite REC;
	
	int Buttonindex;

	float currentTime;

	void Start()
	{
		ButtonState = false;
		currentTime = 0;
		Buttonindex = 0;
	}

	void Update()
	{
		if (Everyplay.FaceCamIsSessionRunning())
		{
			Session.spriteName = "UI_BTN_EveryPlay_Camera_On";
		}

		else
		{
			Session.spriteName = "UI_BTN_EveryPlay_Camera_Off";
		}

		if (Everyplay.IsRecording())
		{
			REC.spriteName = "UI_BTN_EveryPlay_REC_On";
		}

		else
		{
			REC.spriteName = "UI_BTN_EveryPlay_REC_Off";
		}

		if (ButtonState)
		{
			currentTime += Time.deltaTime;
			
			if (currentTime > 0.1f && Buttonindex < 2)
			{
				Buttons[Buttonindex].SetActive(true);
				state[Buttonindex] = true;

				Buttonindex++;
				currentTime = 0;
			}
		}

		else
		{
			Buttonindex = 0;
			currentTime = 0;

			// Buttons open in index order, so the open ones form a run from index 0, and counting
			// up once per true entry closes exactly that run.
			foreach(bool isOpen in state)
			{
				if (isOpen)
				{
					state[Buttonindex] = false;
					Buttons[Buttonindex].SetActive(false);
					Buttonindex++;
				}
			}
		}
	}
}
