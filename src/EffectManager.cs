/*
 * Places pooled fever effect objects at requested positions and replays their GetEffect animation,
 * with bEffect holding one in-use flag per slot.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

	public GameObject[] FeverEffect;
	public bool[] bEffect;
	int AniIndex;
	bool isActived = false;

	// Use this for initialization
	void Start () {

		AniIndex = 0;
		isActived = false;
		for(int i =0 ; i < FeverEffect.Length;++i)
		{
			// Start clears a flag for each effect, so bEffect needs at least as many entries as
			// FeverEffect.
			bEffect[i] = false;
		}
	}
		
	// Update is called once per frame
	void Update () {

		for(int i =0 ; i < FeverEffect.Length;++i)
		{
			if(bEffect[i])
			{
				if(FeverEffect[i].transform.position.y < -10.0f)
				{
					Debug.Log(i.ToString() + "ActiveFalse");

				}
			}
		}
	}

	public int ActiveFeverEffect(Vector3 nVector)
	{

		// Claims the first free slot among the first nine and returns 0 whether or not one was
		// found.
		for(int i = 0; i< 9;++i)
		{
			if(bEffect[i] == false)
			{
				bEffect[i] = true;
				FeverEffect[i].transform.position = new Vector3(nVector.x , nVector.y ,nVector.z);
				FeverEffect[i].GetComponent<InGameEffect>()._animator.Rebind();
				FeverEffect[i].GetComponent<InGameEffect>()._animator.Play("GetEffect");

				FeverEffect[i].GetComponent<InGameEffect>()._animator.Play("GetEffect");

				isActived = true;
				return 0;
			}

		}
		return 0;


	}

}
