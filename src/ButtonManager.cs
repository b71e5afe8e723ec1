/*
 * Handles the menu, pause, continue, ad, recording, sharing, option and rating buttons for the
 * scene, and other code reaches it through a static instance. Most handlers play a sound effect
 * first. They then change InGameState.eGameState, show or hide popup objects, or set
 * MenuTapped.toMove targets that slide menu pieces between on-screen and off-screen positions.
 * Coins and persistent flags live in UserManager.Shared and GameDataManager.Shared, so handlers
 * that change coins copy the current total into GameDataManager afterwards. Scene changes go
 * through Application.LoadLevel or the fade helper.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonManager : MonoBehaviour {

	/// <summary>
	/// These colliders are disabled together while an ad is requested, so none of these buttons
	/// react during that wait.
	/// </summary>
	public BoxCollider[] _col;

	public InGameCat _cat;
	public CatAniState _catAni;
	public InGameState _state;

	public MenuTapped _logo;
	public MenuTapped _start;
	public MenuTapped _buttons;
	public MenuTapped _info;

	public GameObject _continue;
	public GameObject _credit;
	public GameObject _option;
	public GameObject _thankPopUp;
	public GameObject _ratePopUp;
	public GameObject _puased;
	public GameObject _GPGS;
	public UIButton _GPGSBtn;
	public bool _optionState = false;
	public MenuCropIRIS _iris;
	/// <summary>
	/// Set in Awake, so it reads null before any ButtonManager has awakened, and the last one to
	/// awaken replaces earlier ones.
	/// </summary>
	private static ButtonManager _instance = null;
	public static ButtonManager instance
	{
		get
		{
			return _instance;
		}
	}
	public int _continueCount = 0;
	public AndroidBackKey _backKey;
	public MenuMenuButtons _menuButtons;
	public MenuEveryPlayButtons _menuEveryPlayButtons;
	public MenuAutoFade _autoFade;

	public UISprite _facecamSprite;

	void Awake()
	{
		_instance = this;

	}

	public void StartButton()
	{
		// Acts only from the main menu with the option panel closed, and it also disables the
		// start collider so a second tap cannot rerun the intro.
		if(_state.eGameState == InGameState.GameState.E_GAME_MENU && !MenuBar.Instance.isOption)
		{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_START);

			_state.eGameState = InGameState.GameState.E_GAME_INTRO;
			// MenuTapped slides each piece toward its toMove value. Here 500 and -600 send the
			// logo, start and button row off screen, while the rest positions are the ones
			// OptionBackButton restores.
			_info.toMove = 323f;
			_logo.toMove = 500f;
			_start.toMove = -600f;
			_buttons.toMove = -600f;
			_menuButtons.ButtonState = false;
			_menuEveryPlayButtons.ButtonState = false;
			_start.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void ResumButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		_puased.SetActive(false);
		_state.eGameState = InGameState.GameState.E_GAME_NORMAL;

	}

	public void ReStartButton()
	{


		// Copies the live coin count into saved game data before fading to the result scene.
		GameDataManager.Shared.SetCoin(UserManager.Shared.GetCoin());
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_OKNEW);
	

		_autoFade.m_Fading =false;
		_autoFade.LoadLevel("ResultScene",0.2f,0.2f,Color.black);

	}

	public void GPGSButton()
	{

		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		// The panel's current visibility decides the toggle, and the button's normal and hover
		// sprites switch together to show the on or off look.
		if(_GPGS.activeInHierarchy)
		{
			_GPGS.SetActive(false);
			_GPGSBtn.hoverSprite = "UI_BTN_BG";
			_GPGSBtn.normalSprite = "UI_BTN_BG";
		}
		else
		{
			_GPGS.SetActive(true);

			_GPGSBtn.hoverSprite = "UI_BTN_BG_On";
			_GPGSBtn.normalSprite = "UI_BTN_BG_On";

		}
	}
	public void ContinueButton()
	{

		// The price is the ContinuedValue entry at ContinuedCount minus isContinued. For example,
		// with ContinuedCount 1 and isContinued 0 the cost is ContinuedValue[1], and the increment
		// below makes the next continue read ContinuedValue[2].
		if(UserManager.Shared.CoinCount >= UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount-UserManager.Shared.isContinued])
		{
			UserManager.Shared.CoinCount -= UserManager.Shared.ContinuedValue[UserManager.Shared.ContinuedCount-UserManager.Shared.isContinued];
			GameDataManager.Shared.SetCoin(UserManager.Shared.GetCoin());
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_USECOIN);
			UserManager.Shared.ContinuedCount++;

		// Resumes play: it flags the cat as continued, hides the continue popup, restarts CatRun
		// on the object named CatAni and reapplies the saved music and effect volume settings.
		_cat.isCon = true;
		_continue.SetActive(false);
		_state.eGameState = InGameState.GameState.E_GAME_NORMAL;

		GameObject.Find("CatAni").GetComponent<Animator>().Play("CatRun");

		SoundManager.Shared.SetVolBGMSound(GameDataManager.Shared.isEnableBGM());
		SoundManager.Shared.SetVolSFXSound(GameDataManager.Shared.isEnableSFX());
		string eventName = "Continue";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add ("Score", UserManager.Shared.GameScore);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);

		}
		else
		{
		// With too few coins, only a tap sound plays and nothing else changes.
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		}

	}
	public void ADButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		Debug.Log("[ButtonManager] Step 1");
		// Show the tapjoy interstitial ad.
		if(Debug.isDebugBuild || MenuAdsTimer.Shared.AdsEnable)
		{
			Debug.Log("[ButtonManager] Step 2");
			TapjoyManager.ShowContent("continueButton");

			// Locks the buttons for three seconds after the ad is requested.
			StartCoroutine(CoOnOffButtonAboutADS(3.0f));

		}
	}

	/// <summary>
	/// Shows a native loading indicator, disables every collider in _col, waits waitTime seconds
	/// and then re-enables them.
	/// </summary>
	IEnumerator CoOnOffButtonAboutADS(float waitTime)
	{

		AndroidNativeUtility.ShowPreloader("Loading", "Wait For Seconds");

		foreach(BoxCollider col in _col)
		{
			col.enabled = false;
		}
		yield return new WaitForSeconds(waitTime);

		foreach(BoxCollider col in _col)
		{
			col.enabled = true;
		}


	}
	public void OptionButton()
	{
		_option.SetActive(true);

		_buttons.toMove = -600f;
		_logo.toMove = 500f;
		_start.toMove = -600f;
		_menuButtons.ButtonState = false;
		_menuEveryPlayButtons.ButtonState = false;

		UserManager.Shared.isOption = true;
		MenuBar.Instance.isOption = true;
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_POPUP);

		// Rebind resets the animator to its default pose, so InBoxOpen plays from the start each
		// time the panel opens.
		_option.GetComponent<Animator>().Rebind();
		_option.GetComponent<Animator>().Play("InBoxOpen");
	}

	public void OptionBackButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_CLOSETAP);
		MenuBar.Instance.isOption = false;

		UserManager.Shared.isOption = false;
		// Restores the menu rest positions that StartButton and OptionButton move pieces away
		// from.
		_buttons.toMove = -310.7f;
		_logo.toMove = -3.9f;
		_start.toMove = -65.8f;
		_menuButtons.ButtonState = false;
		_menuEveryPlayButtons.ButtonState = false;

	
		// Rebinding before deactivation leaves the animator reset for the next OptionButton call.
		_option.GetComponent<Animator>().Rebind();
		_option.SetActive(false);

	}
	public void CloseButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_CLOSETAP);
		_state.eGameState = InGameState.GameState.E_GAME_FISH;
	}

	public void RecordButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
		// Starts or stops recording according to the current recording state and mirrors it in
		// EveryRECState, which EveryShareButton reads to choose uploading over opening the viewer.
		if (!Everyplay.IsRecording()) {
			Everyplay.StartRecording();
			UserManager.Shared.EveryRECState = true;
		} else {
			Everyplay.StopRecording();
			UserManager.Shared.EveryRECState = false;
		}
	}

	public void EveryShareButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
		if(UserManager.Shared.EveryRECState)
		{
			EveryPlayManager.Shared.UploadEveryplay();
		}
		else
		{
			Everyplay.Show();
		}
	}
	public void FacebookButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		Application.OpenURL("https://www.facebook.com/examplegamepage");

		// The score sent is GameScore plus BonusScore, and the PlayTime parameter carries
		// GetDeadCount.
		int iScore = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
		
		string eventName = "FanPage";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add ("Score", iScore);
		parameters.Add ("PlayTime", GameDataManager.Shared.GetDeadCount());
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);

		
	}
	public void StreamButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		Everyplay.Show();
	}
	public void MoreGamesButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		SDKManager.instance._phManager.SendContentMoreGames();
	
		int iScore = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
		
		string eventName = "MoreGames";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add ("Score", iScore);
		parameters.Add ("PlayTime", GameDataManager.Shared.GetDeadCount());
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);
		

		
	}
	public void MusicButton()
	{

		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
		if(SoundManager.Shared.BGMState)
			SoundManager.Shared.SetVolBGMSound(false);
		else
			SoundManager.Shared.SetVolBGMSound(true);
	}
	public void SoundButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);
			if(SoundManager.Shared.SFXState)
				SoundManager.Shared.SetVolSFXSound(false);
			else
				SoundManager.Shared.SetVolSFXSound(true);
	}
	public void GoStartButton()
	{
		// Loads the same scene as ToMainButton, but sets UserRestart first.
		GameDataManager.Shared.UserRestart = true;

		Application.LoadLevel("LoadScene");

	}
	public void OKThxButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		UserManager.Shared.ThanksState = false;
	
		_thankPopUp.SetActive(false);
		_state.eGameState = InGameState.GameState.E_GAME_OVER;
		_state.ShowRate = true;
	}
	public void FaceCamButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		EveryPlayManager.Shared.FaceCamStart();

		// Any sprite name other than the Off name switches the icon to Off, so the icon alternates
		// with each FaceCamStart call.
		if(_facecamSprite.spriteName == "UI_BTN_EveryPlay_Camera_Off")
		{
			_facecamSprite.spriteName = "UI_BTN_EveryPlay_Camera_On";
		}
		else
		{
			_facecamSprite.spriteName = "UI_BTN_EveryPlay_Camera_Off";

		}

	}

	public void ShopButton()
	{
		Application.LoadLevel("ShopScene");
	}

	public void UserStartFast()
	{
		// Skips the intro slide by deactivating the logo and start outright instead of moving
		// them, and marks the game as started on the menu bar.
		_info.toMove = 323f;
		_logo.gameObject.SetActive(false);
		_start.gameObject.SetActive(false);
		
		_buttons.toMove = -600f;
		_menuButtons.ButtonState = false;
		_menuEveryPlayButtons.ButtonState = false;
		
		MenuBar.Instance.GameStarted = true;
	}
	
	public void YesButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		UserManager.Shared.RateState = false;
		UserManager.Shared.ThanksState = true;
		// Marks rating as done, hides the popup found by name and shows the thank-you popup, and
		// OKThxButton later returns to the game-over state.
		Application.OpenURL("http://studio.example/redirect.php?game=donutcat");
		GameDataManager.Shared.SetEnableRate(true);
		GameObject.Find("RatePopUp").SetActive(false);
		_thankPopUp.SetActive(true);
	}

	public void ReMindButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		// Unlike NoButton, this does not call SetEnableRate(true).
		UserManager.Shared.RateState = false;
		_ratePopUp.SetActive(false);
		_state.eGameState = InGameState.GameState.E_GAME_OVER;
		_state.ShowRate = true;
	}

	public void NoButton()
	{		
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		UserManager.Shared.RateState = false;
		GameDataManager.Shared.SetEnableRate(true);
		_ratePopUp.SetActive(false);
		_state.eGameState = InGameState.GameState.E_GAME_OVER;
		_state.ShowRate = true;
	}

	public void ToMainButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_IRISOUT);
		Application.LoadLevel("LoadScene");
	}
	public void CreditButton()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_TAP);

		_credit.SetActive(true);
		UserManager.Shared.CreditState = true;
		SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_CREDIT);
	}
}
