/*
 * Routes UI clicks by the name of the GameObject the component sits on. OnClick compares that name
 * against a fixed set and calls the matching ButtonManager method. For a few buttons it instead
 * plays the tap sound itself and calls an SDK, Everyplay or Application method directly. OnPress
 * alternates between two Animator clips on every button except the one named "Start".
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
	/// <summary>
	/// Starts true, so the first OnPress plays "ButtonOverAni" and the next plays "ButtonClickAni".
	/// </summary>
	public bool Pressed;


	void Start()
	{
		Pressed = true;
	}

	/// <summary>
	/// Case-sensitive whole-name match, so a copy named "Start(Clone)" matches none of the branches
	/// below.
	/// </summary>
	bool CheckName(string str)
	{
		if (string.Compare(this.name, str) == 0)
		{
			return true;
		}

		return false;
	}

	void OnClick()
	{
		// Only the first matching name runs, and a name that matches none does nothing.
		if (CheckName("Start"))
		{
			ButtonManager.instance.StartButton();
		}

		else if (CheckName("ReStart"))
		{
			ButtonManager.instance.ReStartButton();
		}
		
		else if (CheckName("OptionButton"))
		{
			ButtonManager.instance.OptionButton();
		}
		
		else if (CheckName("OptionBackButton"))
		{
			ButtonManager.instance.OptionBackButton();
		}
		
		else if (CheckName("CloseBtn"))
		{
			ButtonManager.instance.CloseButton();
		}
		
		else if (CheckName("AD"))
		{
			ButtonManager.instance.ADButton();
		}
		
		else if (CheckName("RECButton"))
		{
			ButtonManager.instance.RecordButton();
		}
		
		else if (CheckName("EveryShareButton"))
		{
			ButtonManager.instance.EveryShareButton();
		}

		else if (CheckName("FacebookButton"))
		{
			ButtonManager.instance.FacebookButton();
		}

		else if (CheckName("FacebookSButton"))
		{
			// These branches bypass ButtonManager and play the tap sound themselves around the
			// service call.
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			SDKManager.instance._facebookNativeManager.PostMessage();
		}

		else if (CheckName("StreamButton"))
		{
			Everyplay.Show();
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
		}

		else if (CheckName("MoreGamesButton"))
		{
			ButtonManager.instance.MoreGamesButton();
		}
		
		else if (CheckName("MusicButton"))
		{
			ButtonManager.instance.MusicButton();
		}
		
		else if (CheckName("SoundButton"))
		{
			ButtonManager.instance.SoundButton();
		}
		
		else if (CheckName("GooglePlayButton"))
		{
			ButtonManager.instance.GPGSButton();
		}
		
		else if (CheckName("ContinueBtn"))
		{
			ButtonManager.instance.ContinueButton();
		}
		
		else if (CheckName("GoStart"))
		{
			ButtonManager.instance.GoStartButton();
		}
		
		else if (CheckName("Resume"))
		{
			ButtonManager.instance.ResumButton();
		}
		
		else if (CheckName("CameraButton"))
		{
			ButtonManager.instance.FaceCamButton();
		}
		
		else if (CheckName("TwitterButton"))
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			SDKManager.instance._twitterManager.TwitterPostScreenShot(false);
		}
		
		else if (CheckName("YesButton"))
		{
			ButtonManager.instance.YesButton();
		}
		
		else if (CheckName("RemindButton"))
		{
			ButtonManager.instance.ReMindButton();
		}
		
		else if (CheckName("NoButton"))
		{
			ButtonManager.instance.NoButton();
		}
		
		else if (CheckName("ToMain"))
		{
			ButtonManager.instance.ToMainButton();
		}
		
		else if (CheckName("LeaderB"))
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			SDKManager.instance._gpgsManager.ShowLeaderboard();
		}
		
		else if (CheckName("AchivementB"))
		{
			SDKManager.instance._gpgsManager.ShowAchievement();
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
		}

		else if (CheckName("CreditButton"))
		{
			ButtonManager.instance.CreditButton();
		}

		else if (CheckName("OKThxButton"))
		{
			ButtonManager.instance.OKThxButton();
		}
		
		else if (CheckName("ShopButton"))
		{
			ButtonManager.instance.ShopButton();
		}

		else if(CheckName("RestoreButton"))
		{

		}

		else if (CheckName("Yes"))
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			Application.Quit();
		}

		else if (CheckName("No"))
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			ButtonManager.instance._backKey.SetTime();
		}
	}

	void OnPress()
	{
		// The "Start" button never animates here and leaves Pressed unchanged.
		if (!CheckName("Start"))
		{
			if (Pressed)
			{
				Pressed = false;
				// Rebind resets the Animator, so the chosen clip plays from a fresh state even if
				// the other clip was mid-way.
				GetComponent<Animator>().Rebind();
				GetComponent<Animator>().Play("ButtonOverAni");
			}
			
			else if (!Pressed)
			{
				Pressed  = true;
				GetComponent<Animator>().Rebind();
				GetComponent<Animator>().Play("ButtonClickAni");
			}
		}
	}
}
