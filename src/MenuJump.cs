/*
 * Bobs the object up and down around its starting height while the game is in the menu and the
 * options screen is closed.
 */
using UnityEngine;

public class MenuJump : MonoBehaviour
{
	public float rot;
	public float speed;

	private float originY;

	public static float interval = 5;
	// Use this for initialization
	void Start ()
	{
		originY = transform.position.y;
		speed = 5;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameObject.Find("GameState").GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_MENU && !MenuBar.Instance.isOption)
		{
			// The offset scales with deltaTime, so at 60 fps the swing is about ±0.08 units; rot
			// advances 5° per frame.
			float newY = originY + (interval * Mathf.Sin(rot)) * Time.deltaTime;
			transform.position = new Vector3(transform.position.x, newY, transform.position.z);
			rot += speed * Mathf.Deg2Rad;
		}
	}
}
