using UnityEngine;

public class backgroundBottom : MonoBehaviour {

    //충돌감지
    void OnTriggerEnter2D(Collider2D other) {
        // Blocks that fall below the screen are only deactivated, not destroyed, so they can be
        // reused.
        if (other.CompareTag("screenOusideBottom")) //screenOutsideBottom과 충돌했으면 (화면 스크린 보다 아래)
        {
            this.gameObject.SetActive(false);
        }
    }
}
