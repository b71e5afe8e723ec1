using UnityEngine;

/// <summary>
/// Replays the combo animation once per frame where ComboState was set, then clears the flag.
/// </summary>
public class InGameCombo : MonoBehaviour {

	public bool ComboState;
	public Animator _Ani;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ComboState) {
			_Ani.Rebind();
			_Ani.Play ("ComboAni");
			ComboState = false;
		}
	}
}
