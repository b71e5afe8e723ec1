/*
 * Scrolls two rows of three objects in opposite directions at Speed units per second. Any object
 * that leaves its side is sent back to a fixed start point. Both arrays need at least three
 * entries.
 */
using UnityEngine;

public class MenuRainBowLoop : MonoBehaviour
{
	public GameObject[] Loop1;
	public GameObject[] Loop2;

	public float Speed;
	void Update()
	{
		for(int i = 0; i < 3; i++)
		{
			Loop1[i].transform.localPosition += (Vector3.left * Time.deltaTime * Speed);

			if (Loop1[i].transform.localPosition.x < -530)
			{
				Loop1[i].transform.localPosition = new Vector3(1050,545,0);
			}
		}

		for(int i = 0; i < 3; i++)
		{
			Loop2[i].transform.localPosition += (Vector3.right * Time.deltaTime * Speed);
			if (Loop2[i].transform.localPosition.x > 1050)
			{
				Loop2[i].transform.localPosition = new Vector3(-510,-545,0);
			}
		}

	}
}
