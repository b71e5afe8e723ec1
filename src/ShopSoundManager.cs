using UnityEngine;

/// <summary>
/// Plays the shop's one-shot effects on SFX_Source, muted when effects are off. eSFX indexes
/// SFX_Sound by position.
/// </summary>
public class ShopSoundManager : MonoBehaviour
{
	public AudioSource SFX_Source;
	public AudioClip[] SFX_Sound;

	public enum eSFX
	{
		E_SFX_TAP,
		E_SFX_BUY,
		E_SFX_DRAG,
	}

	private static ShopSoundManager _shared = null;
	public static ShopSoundManager Shared
	{
		get
		{
			return _shared;
		}
	}

	private void Awake()
	{
		_shared = this;
		SFX_Source.volume = GameDataManager.Shared.isEnableSFX() ? 1f : 0f;
	}

	public void PlaySFXSound(eSFX index)
	{
		SFX_Source.PlayOneShot(SFX_Sound[(int)index]);
	}
}
