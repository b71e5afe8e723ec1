using UnityEngine;

public class MenuTapped : MonoBehaviour {
	
	public float toMove;
	public float currentMove;
	
	public InGameState gameState;
	// Use this for initialization
	void Start () {
		toMove = gameObject.transform.localPosition.y;
		currentMove = toMove;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Only MENU turns into INTRO here. From NORMAL on, every object but GameInfoObj hides
		// itself.
		if(MenuBar.Instance.GameStarted && gameState.eGameState == InGameState.GameState.E_GAME_MENU) 
		{
			gameState.eGameState = InGameState.GameState.E_GAME_INTRO;
		
		}
		else if(gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
		{
			if (gameObject.activeInHierarchy && name!="GameInfoObj")
			gameObject.SetActive(false);
		}
		
		if(gameState.eGameState == InGameState.GameState.E_GAME_MENU || gameState.eGameState == InGameState.GameState.E_GAME_INTRO)
		{
			// Both branches ease y back toward the height captured in Start, whatever the state.
			currentMove = Mathf.SmoothStep(currentMove, toMove, 0.2f);	
		}
		else
		{

			currentMove = Mathf.SmoothStep(currentMove, toMove, 0.2f);

		}
		
	
		transform.localPosition = new Vector3(transform.localPosition.x, currentMove,0.0f);
	}
}
