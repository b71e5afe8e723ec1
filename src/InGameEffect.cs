using UnityEngine;

/// <summary>
/// Clears EffectState once the object falls below y = -10.
/// </summary>
public class InGameEffect : MonoBehaviour {

	public bool EffectState;
	public Animator _animator;
	// Use this for initialization
	void Start () {
		EffectState = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (EffectState)
		{
			if(gameObject.transform.position.y < -10.0)
			{
				EffectState = false;
			}
		}
	}
}
