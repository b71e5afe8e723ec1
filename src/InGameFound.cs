/*
 * Follows the cat every frame and shifts its box collider to the offset for the cat's lane. isCool
 * is set when an obstacle enters the trigger and cleared when any collider leaves it.
 */
using UnityEngine;

public class InGameFound : MonoBehaviour {

	public bool isCool;
	public GameObject Cat;

	// Use this for initialization
	void Start () {
		isCool = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.position = Cat.transform.position;
		if (Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT) {
			GetComponent<BoxCollider2D>().offset = new Vector2(0.66f, 0.52f);
		} else {
			GetComponent<BoxCollider2D>().offset = new Vector2(0.66f, -0.38f);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("blocks"))
		{
			isCool = true;
		}
	}
	void OnTriggerExit2D(Collider2D other){
		isCool = false;
	}
}
