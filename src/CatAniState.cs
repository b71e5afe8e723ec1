using UnityEngine;

/// <summary>
/// Holds the cat's animator, which plays its run, tap, surprise and dump states.
/// </summary>
public class CatAniState : MonoBehaviour
{
	public Animator thisAni;
}
