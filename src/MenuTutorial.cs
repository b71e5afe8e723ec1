using UnityEngine;

public class MenuTutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		GetComponent<Animator>().Play("TutorialShow");
	}
	
	// Update is called once per frame
	void Update () {
		
		// Below y -1.3 the tutorial destroys itself and leaves the scroll list.
		if(transform.position.y < -1.3f)
		{
			Destroy(this.gameObject);
			scrollManager._shared.objectsForScroll.Remove(this.gameObject);

		}
	}
}
