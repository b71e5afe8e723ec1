/*
 * Scrolls the credits content upward by a fixed 0.8 units each frame and wraps it between -1900
 * and 1900. A mouse drag moves it by the pointer's vertical travel.
 */
using UnityEngine;

public class MenuCredit : MonoBehaviour
{
	public RectTransform contents;
	float mouseDownPosY = 0.0f;
	float speed = 0.8f;
	float posY = -1900;
	
	void OnEnable()
	{
		posY = -1900;
		contents.anchoredPosition = new Vector2(0, posY);
	}

	public void MouseDown()
	{
		mouseDownPosY = Input.mousePosition.y;
	}
	
	public void MouseDrag()
	{
		// Adds the pointer's movement since the last call, so dragging up 30 pixels moves the
		// content up 30 units.
		posY += Input.mousePosition.y - mouseDownPosY;
		mouseDownPosY = Input.mousePosition.y;
	}

	void Update()
	{
		posY += speed;

		contents.anchoredPosition = new Vector2(0, posY);

		if (posY > 1900)
		{
			posY = -1900;
		}

		if (posY < -1900)
		{
			posY = 1900;
		}
	}
}
