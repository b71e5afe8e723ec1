/*
 * Shows the comment object and restarts its Animator on "ShowComment", resetting it first with
 * Rebind.
 */
using UnityEngine;

public class ShopShopBoy : MonoBehaviour {
    public GameObject _shopboyComment;

    public void ShowCommentFirst()
    {
        _shopboyComment.SetActive(true);
        _shopboyComment.GetComponent<Animator>().Rebind();
        _shopboyComment.GetComponent<Animator>().Play("ShowComment");
    }
}
