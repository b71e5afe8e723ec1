/*
 * Reveals the ShowObj objects one every half second, then sets LerpState. With an empty array,
 * LerpState is set on the first frame.
 */
using UnityEngine;

public class MenuResult : MonoBehaviour
{
	public GameObject[] ShowObj;

	public int Index;

	float RTime;

	public bool LerpState;

	void Start()
	{
		LerpState = false;
		Index = 0;
		RTime = 0;
	}

	void Update()
	{
		RTime += Time.deltaTime;
		if (RTime > 0.5f && Index < ShowObj.Length)
		{
			ShowObj[Index++].SetActive(true);
			RTime = 0;
		}

		else if (Index == ShowObj.Length)
		{
			LerpState = true;
		}
	}
}
