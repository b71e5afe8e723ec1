/*
 * Keeps the ad button on a menu panel in step with the shared MenuAdsTimer. While ads are
 * available it shows the ShowAds object with bright sprites at full alpha. During the cooldown it
 * dims the button to 0.7 and shows the minutes and seconds left. OnEnable sets the look at once,
 * then starts a coroutine that rechecks the timer every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class MenuAdsController : MonoBehaviour {

	public UIPanel Button;

	public GameObject Min;
	public GameObject Sec;
	public GameObject ShowAds;
	public GameObject Times;

	public UILabel MinLabel;
	public UILabel SecLabel;

	public UIButton AD;

	bool UpdateState = true;

	/// <summary>
	/// Sets the look itself at once, because the coroutine below waits 0.1 s before its first
	/// check.
	/// </summary>
	void OnEnable ()
	{
		if (!MenuAdsTimer.Shared.AdsEnable)
		{
			Min.SetActive(true);
			Sec.SetActive(true);
			ShowAds.SetActive(false);
			Times.SetActive(true);
			
			AD.normalSprite = "UI_BTN_BG9";
			AD.hoverSprite = "UI_BTN_BG9";
			AD.pressedSprite = "UI_BTN_BG9";
			
			Button.alpha = 0.7f;
		}

		else
		{
			Min.SetActive(false);
			Sec.SetActive(false);
			ShowAds.SetActive(true);
			Times.SetActive(false);
			
			AD.normalSprite = "UI_BTN_BG8";
			AD.hoverSprite = "UI_BTN_BG8";
			AD.pressedSprite = "UI_BTN_BG7_On";

			
			Button.alpha = 1.0f;
		}

		StartCoroutine(UpdateAdsCon());
	}

	/*
	   아이콘의 비활성 활성화를 하는 스크립트
	   시작하면 Update가 시작된다.
	*/
	IEnumerator UpdateAdsCon()
	{
		while (UpdateState == true)
		{
			yield return new WaitForSeconds(0.1f);
			
			if (MenuAdsTimer.Shared.AdsEnable)
			{
				ActiveAD();
			}
			
			else
			{
				CoolDownAD();
			}
		}

		yield return null;
	}


	void ActiveAD()
	{
		Min.SetActive(false);
		Sec.SetActive(false);
		ShowAds.SetActive(true);
		Times.SetActive(false);
		
		AD.normalSprite = "UI_BTN_BG8";
		AD.hoverSprite = "UI_BTN_BG8";
		AD.pressedSprite = "UI_BTN_BG7_On";
		
		Button.alpha = 1.0f;
	}


	void CoolDownAD()
	{
		Min.SetActive(true);
		Sec.SetActive(true);
		ShowAds.SetActive(false);
		Times.SetActive(true);
		
		AD.normalSprite = "UI_BTN_BG9";
		AD.hoverSprite = "UI_BTN_BG9";
		AD.pressedSprite = "UI_BTN_BG9";

		Button.alpha = 0.7f;

		// Minutes always get a leading zero, so 3 shows as "03".
		MinLabel.text = "0" + MenuAdsTimer.Shared.Minute.ToString();

		// Seconds are padded to two digits: 7 shows as "07" and 42 as "42".
		if (MenuAdsTimer.Shared.Second >= 10)
		{
			SecLabel.text = MenuAdsTimer.Shared.Second.ToString();
		}

		else
		{
			SecLabel.text = "0" + MenuAdsTimer.Shared.Second.ToString();
		}
	}


}
