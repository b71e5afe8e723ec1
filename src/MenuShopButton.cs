/*
 * Blinks the shop button by swapping its normal and hover sprites once a second while the
 * component is active and enabled.
 */
using UnityEngine;
using System.Collections;

public class MenuShopButton : MonoBehaviour
{
	public UIButton _button;

	bool _type = false;

	void OnEnable()
	{
		// Set to true so the first tick after enabling always shows the plain sprite.
		_type = true;

		StartCoroutine(blinkShop());
	}

	IEnumerator blinkShop()
	{
		while (this.isActiveAndEnabled == true)
		{
			yield return new WaitForSeconds(1);

			if (_type == true)
			{
				_type = false;
				_button.normalSprite = "UI_BTN_BG";
				_button.hoverSprite = "UI_BTN_BG";
			}
			
			else
			{
				_type = true;
				_button.normalSprite = "UI_BTN_BG10_On2";
				_button.hoverSprite = "UI_BTN_BG10_On2";
			}
		}
	}
}
