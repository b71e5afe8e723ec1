/*
 * When a 2D collider enters this trigger, plays the drag sound and stores its ShopObject as
 * ShopManager's center object.
 */
using UnityEngine;

public class ShopDragg : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        ShopSoundManager.Shared.PlaySFXSound(ShopSoundManager.eSFX.E_SFX_DRAG);
        ShopManager._instance._centerObject = other.gameObject.GetComponent<ShopObject>();
    }
}
