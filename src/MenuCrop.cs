/*
 * Once MenuBar reports a button click, eases this object's scale toward 1.2 and then toward 0.
 */
using UnityEngine;

public class MenuCrop : MonoBehaviour
{
	public bool buttonstate;
	public enum ClickedState
	{
		NONE,
		SCALEUP,
		SCALEDOWN
	}


	private ClickedState CState;
	float currentSize;
	float toSize;

	void Start()
	{
		currentSize = 1;
		toSize = 1;

		CState = ClickedState.NONE;
	}

	void Update()
	{
		if (MenuBar.Instance.buttonclicked && CState == ClickedState.NONE)
		{
			toSize = 1.2f;
			CState = ClickedState.SCALEUP;
		}

		else if (CState == ClickedState.SCALEUP && currentSize > 1.19f)
		{
			toSize = 0;
			CState = ClickedState.SCALEDOWN;
		}

		// SmoothStep with t 0.15 covers about 6% of the remaining gap per frame (0.15² × 2.7 ≈
		// 0.061).
		currentSize = Mathf.SmoothStep( this.transform.localScale.x , toSize , 0.15f );

		this.transform.localScale = new Vector3(currentSize, currentSize, 0);
	}
}
