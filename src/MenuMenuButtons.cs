/*
 * While ButtonState is set, opens the menu buttons one by one, 0.1 s apart, until all four are
 * active. Clearing it closes the open ones at once and hides GPGS as well.
 */
using UnityEngine;

public class MenuMenuButtons : MonoBehaviour
{
	public enum eButtons
	{
		E_OPTION,
		E_GOOGLEPLAY,
		E_FACEBOOK,
		E_MOREGAMES,
		E_LENGTH
	};

	public GameObject[] Buttons;
	public bool[] state;
	public bool ButtonState;
	public GameObject GPGS;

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
		if (ButtonState)
		{
			currentTime += Time.deltaTime;
			
			// With four entries, the full set is open about 0.4 s after ButtonState turns on.
			if (currentTime > 0.1f && Buttonindex < (int)eButtons.E_LENGTH)
			{
				if (Buttonindex == (int)eButtons.E_GOOGLEPLAY)
				{
					// The Google Play button's sprites are reset each time it opens.
					Buttons[Buttonindex].GetComponent<UIButton>().hoverSprite = "UI_BTN_BG";
					Buttons[Buttonindex].GetComponent<UIButton>().normalSprite = "UI_BTN_BG";
				}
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
			GPGS.SetActive(false);

			// Buttons open from index 0 upward, so each true entry counted closes the next one in
			// that run.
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
