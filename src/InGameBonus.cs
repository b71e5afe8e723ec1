/*
 * Plays bonus pop-ups on either side through a singleton set in Awake, activating an object,
 * rebinding its Animator and playing "Bonus".
 */
using UnityEngine;

public class InGameBonus : MonoBehaviour {

	public enum BonusInfo
	{
		/// <summary>
		/// Each value is used as an array index, so all four arrays need at least four entries in
		/// this order.
		/// </summary>
		E_BONUS_500 = 0,
		E_BONUS_100,
		E_BONUS_10,
		E_BONUS_DOUBLE
	};
	public GameObject[] Left;
	public GameObject[] Right;

	public Animator[] LeftAni;
	public Animator[] RightAni;

	public static InGameBonus Shared = null;

	void Awake()
	{
		Shared = this;
	}

	public void LeftAniPlay(BonusInfo eInfo)
	{
		Left [(int)eInfo].SetActive (true);
		LeftAni [(int)eInfo].Rebind ();
		LeftAni [(int)eInfo].Play ("Bonus");
	}

	public void RightAniPlay(BonusInfo eInfo)
	{
		Right [(int)eInfo].SetActive (true);
		RightAni [(int)eInfo].Rebind ();
		RightAni [(int)eInfo].Play ("Bonus");
	}
}
