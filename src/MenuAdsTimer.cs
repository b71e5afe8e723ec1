/*
 * Runs the ad cooldown as one persistent object. StartTimer clears AdsEnable and counts Minute and
 * Second down once a second until ads are allowed again. SetSleepTime saves the current time and
 * the time left to PlayerPrefs. On the next Awake, AwakeGetSleepTime subtracts the time that has
 * passed and either re-enables ads or resumes the countdown; GetSleepTime does the same on a
 * resume but starts no timer. A saved time is overwritten with "0" once it has been used.
 */
using UnityEngine;
using System.Collections;
using System;
public class MenuAdsTimer : MonoBehaviour
{
	public int Minute;
	public int Second;

	public bool RunFirstTime;
	public bool RunTimer;

	public bool AdsEnable = true;

	private static MenuAdsTimer _shared = null;
	public static MenuAdsTimer Shared
	{
		get { return _shared; }
	}

	void Awake()
	{
		AdsEnable = true;
		// The first instance is kept across scenes and published through Shared, and later ones
		// are destroyed.
		if (_shared == null)
		{
			DontDestroyOnLoad (this.gameObject);
			_shared = this;
		}

		else if (_shared != this)
		{
			Destroy(this.gameObject);
		}

		AwakeGetSleepTime();
	}

	public void SetTimer()
	{
		Minute = 3;
		Second = 0;
	}

	public void StartTimer()
	{
		RunTimer = true;
		AdsEnable = false;
		StartCoroutine(UpdateTimer());
	}

	public void SetSleepTime()
	{
		PlayerPrefs.SetString("LastPlayTime", DateTime.Now.ToBinary().ToString()); 
		PlayerPrefs.SetInt("CurrentLeftMin", Minute);
		PlayerPrefs.SetInt("CurrentLeftSec", Second);
	}
	
	public void AwakeGetSleepTime()
	{
		// "NULL" is the default when nothing was ever saved, so there is nothing to restore.
		string OldTime = PlayerPrefs.GetString("LastPlayTime", "NULL");

		if (OldTime == "NULL")
		{
			return;
		}

		long oldTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("LastPlayTime"));
		
		int sleepTime = 0;
		// A stored "0" converts to 0, so no time is subtracted and the saved minutes and seconds
		// are used as they are.
		if (oldTimeBinary != 0)
		{
			
			DateTime newTime = DateTime.Now;
			DateTime oldTime = DateTime.FromBinary(oldTimeBinary);
			
			print("oldDate: " + oldTime);
			TimeSpan difference = newTime.Subtract(oldTime);
			
			print("Difference: " + difference.TotalSeconds);
			
			sleepTime = (int)difference.TotalSeconds;
		}

		int timeLeft = 0;
		// Example: a saved 2:30 is 150 s. After 40 s away it becomes 110, so Minute is 1 and
		// Second is 50. After 200 s away it becomes -50, and ads are enabled instead.
		timeLeft += PlayerPrefs.GetInt("CurrentLeftMin") * 60;
		timeLeft += PlayerPrefs.GetInt("CurrentLeftSec");

		Debug.Log("TempTime : " + timeLeft);
		
		timeLeft -= sleepTime;

		if (timeLeft <= 0)
		{
			AdsEnable = true;
		}

		else
		{
			Minute = timeLeft / 60;
			Second = timeLeft %60;
			// The cooldown goes on from the time left.
			StartTimer();
		}

		PlayerPrefs.SetString("LastPlayTime", "0");
	}

	/// <summary>
	/// Same as AwakeGetSleepTime on a resume, but it never starts a timer: a sleep longer than the
	/// time left sets it to 0:00, so the running cooldown ends at its next tick. A "0" timestamp
	/// (already used) changes nothing.
	/// </summary>
	public void GetSleepTime()
	{
		string OldTime = PlayerPrefs.GetString("LastPlayTime", "NULL");

		if (OldTime == "NULL" || OldTime == "0")
		{
			return;
		}

		long oldTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("LastPlayTime"));
		
		int sleepTime = 0;
		if (oldTimeBinary != 0)
		{
			
			DateTime newTime = DateTime.Now;
			DateTime oldTime = DateTime.FromBinary(oldTimeBinary);
			
			print("oldDate: " + oldTime);
			TimeSpan difference = newTime.Subtract(oldTime);
			
			print("Difference: " + difference.TotalSeconds);
			
			sleepTime = (int)difference.TotalSeconds;
		}
		
		int timeLeft = 0;
		timeLeft += PlayerPrefs.GetInt("CurrentLeftMin") * 60;
		timeLeft += PlayerPrefs.GetInt("CurrentLeftSec");

		Debug.Log("TempTime : " + timeLeft);

		timeLeft -= sleepTime;

		if (timeLeft <= 0)
		{
			Minute = 0;
			Second = 0;
		}
		
		else
		{
			Minute = timeLeft / 60;
			Second = timeLeft %60;
		}

		PlayerPrefs.SetString("LastPlayTime", "0");
	}

	public IEnumerator UpdateTimer()
	{
		while (RunTimer == true)
		{
			yield return new WaitForSeconds(1);
			
			if (!AdsEnable)
			{
				Second--;

				if (Second < 0)
				{
					Minute--;
					
					// The countdown ends one tick after 0:00, when Second and then Minute both
					// drop below zero; from 0:01 it takes two more ticks.
					if (Minute < 0)
					{
						AdsEnable = true;
						RunTimer = false;
					}

					else
					{
						Second = 59;
					}
				}
			}
		}
		yield return null;
	}
}
