/*
 * Sends a chaser object upward once the run is under way. When it is below y 0 in normal play, it
 * plays its run sound and animation and starts climbing faster and faster. It destroys itself
 * above y 30. Trigger enter and exit toggle HighScored, and three public hooks start or stop the
 * dust particles or play the run sound.
 */
using UnityEngine;

public class InGameDonut : MonoBehaviour {

	public bool HighScored;
	public bool Run;

	public InGameState gameState;
	public float ThisVec, distance;
	public bool PlayRunSound, FirstSound;

	public ParticleSystem _Dust;
	public Animator DonutAni;

	// Use this for initialization
	void Start () {
		FirstSound = false;
		PlayRunSound = false;
		HighScored = false;
		Run = false;
		ThisVec = 0;
		distance = 0;

		DonutAni.Play ("Run");
		_Dust.Pause ();
	}
	
	private float _totalTime = 0;

	// Update is called once per frame
	void Update () {
		_totalTime += Time.deltaTime;
		// With so small a gate, this passes on nearly every frame.
		if (_totalTime < 0.001) {
			return;
		}

		if (gameObject.transform.position.y > 30) {
			Destroy(this.gameObject);
		}

		
		_totalTime = 0;

		if(gameObject.transform.position.y < 0 && !Run && gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
		{
			SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DONUTRUN);
			Run = true;
			DonutAni.Play ("Run");
			ThisVec = gameObject.transform.position.y;
		}

		if (Run)
		{
			// distance grows by 0.1 per second and is added whole each frame. At 60 fps, one
			// second in, a frame adds about 0.017 + 0.1, so speed depends on frame rate.
			distance += 0.1f * Time.deltaTime;
			ThisVec += 1 * Time.deltaTime + distance;
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, ThisVec, gameObject.transform.position.z);
		}

	}

	public void EventDustActive()
	{
		_Dust.Play ();
	}

	public void EventDustDisable()
	{
		_Dust.Stop ();
	}

	public void EventSound()
	{
		SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DONUTRUN);
	}

	void OnTriggerEnter2D(Collider2D other) {
		HighScored = true;
	}
	
	void OnTriggerExit2D(Collider2D other){
		HighScored =false;
	}
}
