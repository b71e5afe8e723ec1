/*
 * Writes "COL" to the Unity console when OnColliderEnter2D is invoked.
 */
using UnityEngine;

public class InGameBlocks : MonoBehaviour {

	void OnColliderEnter2D () {
		Debug.Log ("COL");	
	}
}
