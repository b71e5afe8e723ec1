using UnityEngine;

/// <summary>
/// Android's back key opens the quit prompt, whose Yes and No buttons MenuButton handles.
/// </summary>
public class AndroidBackKey : MonoBehaviour
{
	public GameObject _quitPopUp;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_POPUP);
			_quitPopUp.SetActive(true);
		}
	}

	/// <summary>
	/// Closes the prompt, so that the next back key opens it again.
	/// </summary>
	public void SetTime()
	{
		_quitPopUp.SetActive(false);
	}
}
