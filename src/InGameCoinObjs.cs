/*
 * Holds an isPlaced flag, cleared at Start, and a setter for world position.
 */
using UnityEngine;

public class InGameCoinObjs : MonoBehaviour {

	public bool isPlaced;

	// Use this for initialization
	void Start () {
		isPlaced = false;
	}
	
	public void SetObjVector3(Vector3 toVec) {
		this.transform.position = toVec;
	}
}
