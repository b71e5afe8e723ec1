/*
 * Makes a button blink while Everyplay is recording by swapping its sprite every 0.5 s. Once
 * recording stops, it restores the plain sprite and ends.
 */
using UnityEngine;
using System.Collections;

public class MenuEveryShareButton : MonoBehaviour
{
	bool UpdateState = true;

	public IEnumerator evUpdate()
	{
		Debug.Log("Update");
		while (UpdateState == true)
		{
			yield return new WaitForSeconds(0.5f);

			if (Everyplay.IsRecording())
			{
				if (GetComponent<UIButton>().hoverSprite	==	"UI_BTN_BG")
				{
					GetComponent<UIButton>().normalSprite = "UI_BTN_BG_On";
					GetComponent<UIButton>().hoverSprite = "UI_BTN_BG_On";
				}

				else if (GetComponent<UIButton>().hoverSprite == "UI_BTN_BG_On")
				{
					GetComponent<UIButton>().normalSprite = "UI_BTN_BG";
					GetComponent<UIButton>().hoverSprite = "UI_BTN_BG";
				}
			}

			else
			{
				if (GetComponent<UIButton>().hoverSprite == "UI_BTN_BG_On")
				{
					GetComponent<UIButton>().normalSprite = "UI_BTN_BG";
					GetComponent<UIButton>().hoverSprite = "UI_BTN_BG";

					// If recording stops while the plain sprite is showing, nothing changes and
					// the loop keeps polling.
					UpdateState = false;
				}
			}
		}
		
	}
}
