/*
 * Clicking the object named "MenuButton" or "EveryPlayButton" plays the tap sound and flips
 * ButtonState on the matching button group. That group then opens or closes its buttons.
 */
using UnityEngine;

public class MenuFolderButton : MonoBehaviour
{
	MenuMenuButtons menuButtons;
	MenuEveryPlayButtons everyButtons;

	void	Start()
	{
		// Both groups are found once by object name, so they must exist when this starts.
		menuButtons = GameObject.Find("MenuButtons").GetComponent<MenuMenuButtons>();
		everyButtons = GameObject.Find("EveryPlayButtons").GetComponent<MenuEveryPlayButtons>();
	}

	void OnClick()
	{
		if (name == "MenuButton")
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			if (!menuButtons.ButtonState)
			{
				menuButtons.ButtonState = true;
			}

			else if (menuButtons.ButtonState)
			{
				menuButtons.ButtonState = false;
			}
		}

		else if (name == "EveryPlayButton")
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			if (!everyButtons.ButtonState)
			{
				everyButtons.ButtonState = true;
			}

			else if (everyButtons.ButtonState)
			{
				everyButtons.ButtonState = false;
			}
		}
	}
}
