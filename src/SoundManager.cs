/*
 * Plays background music and sound effects and keeps their on/off switches in step with the saved
 * settings in GameDataManager. Awake restores the saved switches, so GameDataManager.Shared must
 * already exist. Each toggle saves the new value and shows its indicator object while that sound
 * is off.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundManager: MonoBehaviour
{
    /// <summary>
    /// 오디오 재생컨테이너
    /// </summary>
    public AudioSource SFX_Source;
    public AudioSource BGM_Source;
    /// <summary>
    /// 오디오 리소스 리스트
    /// </summary>
    public AudioClip[] BGM_Sound;
    public AudioClip[] SFX_Sound;

    public bool SFXState;
    public bool BGMState;
    public bool isPlayingDuckDown;

    public GameObject BGMSprite;
    public GameObject SFXSprite;

    public enum eBGM
    {
        E_BGM_MAINTITLE,
        E_BGM_ALCHOL,
        E_BGM_CREDIT,
    };

    public enum eSFX
    {
        E_SFX_TAP,
        E_SFX_DIE,
        E_SFX_COIN,
        E_SFX_DOUBLE,
        E_SFX_FEAT1,
        E_SFX_FEAT2,
        E_SFX_IRISIN,
        E_SFX_IRISOUT,
        E_SFX_NEWRECORD,
        E_SFX_POPUP,
        E_SFX_CLOSETAP,
        E_SFX_FUP,
        E_SFX_DONUTRUN,
        E_SFX_START,
        E_SFX_TAPS,
        E_SFX_USECOIN,
        E_SFX_OKNEW,
        E_SFX_BONUSGET,
    }

    private static SoundManager _shared = null;
    public static SoundManager Shared
    {
        get
        {
            return _shared;
        }
    }

    /// <summary>
    /// Each new instance replaces Shared without a duplicate check. Re-applying the loaded switches
    /// also writes them back and saves.
    /// </summary>
    private void Awake()
    {
        _shared = this;
        
        PlayBGMSound(eBGM.E_BGM_MAINTITLE);

        SFXState = GameDataManager.Shared.isEnableSFX();
        BGMState = GameDataManager.Shared.isEnableBGM();

        SetVolSFXSound(SFXState);
        SetVolBGMSound(BGMState);

        BGMSprite.SetActive(!BGMState);
        SFXSprite.SetActive(!SFXState);
        isPlayingDuckDown = false;
    }

    /// <summary>
    /// Adds 0.02 per call with no cap here; ten calls take the pitch from 1.0 to 1.2.
    /// </summary>
    public void IncreasePitchBGM()
    {
        BGM_Source.pitch += 0.02f;
    }

    public void SetVolSFXSound(bool enable)
    {
        GameDataManager.Shared.SetEnableSFX(enable);
        SFXState = enable;
        SFXSprite.SetActive(!SFXState);
        // Muting sets the volume to 0 rather than stopping playback, so clips keep playing
        // silently.
        if (enable)
        {
            SFX_Source.volume = 1f;
        }
        else if(!enable)
        {
            SFX_Source.volume = 0f;
        }
    }

    public void SetVolBGMSound(bool enable)
    {
        GameDataManager.Shared.SetEnableBGM(enable);
        BGMState = enable;
        BGMSprite.SetActive(!BGMState);
        if (enable)
        {
            BGM_Source.volume =  1f;
        }
        else if (!enable)
        {
            BGM_Source.volume = 0f;
        }
    }

    /// <summary>
    /// The clip arrays are indexed by the enum value, so their order must match the enums.
    /// PlayOneShot lets effects overlap, while PlayBGMSound replaces and restarts the single music
    /// clip.
    /// </summary>
    public void PlaySFXSound(eSFX index)
    {        
        SFX_Source.PlayOneShot(SFX_Sound[(int)index]);
    }

    public void PlayBGMSound(eBGM index)
    {
        BGM_Source.clip = BGM_Sound[(int)index];
        BGM_Source.Play();
    }
}
