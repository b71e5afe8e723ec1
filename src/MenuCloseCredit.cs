/*
 * Closing the credits plays a tap sound, restores the title music, hides the panel and clears
 * UserManager's CreditState.
 */
using UnityEngine;

public class MenuCloseCredit : MonoBehaviour {

    public GameObject Credit;

    public void CloseCredit()
    {
        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_CLOSETAP);
        SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_MAINTITLE);
        this.Credit.SetActive(false);
        UserManager.Shared.CreditState = false;
    }
}
