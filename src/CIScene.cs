/*
 * Leaves for the "LoadScene" scene after five seconds, or as soon as any touch begins.
 */
using UnityEngine;

public class CIScene : MonoBehaviour {
	float currentTime = 0;

	void Update () {
		currentTime += Time.deltaTime;
		if (currentTime > 5f) 
			Application.LoadLevel("LoadScene");
		
		foreach (Touch touch in Input.touches) 
		{
			if (touch.phase == TouchPhase.Began) 
				Application.LoadLevel("LoadScene");
		}
	}
}
