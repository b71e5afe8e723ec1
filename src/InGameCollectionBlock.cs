/*
 * A fixed pool of preassigned objects, handed out by GetNoCreatedBlock and reclaimed in Update.
 * Start parks each object at y -6, names it by its index, adds it to the scroll manager's list and
 * marks it free. Count holds the number of objects in use, and Index is a rotating search cursor.
 * Every 0.3 seconds Update frees any in-use object that has scrolled below y -6, except in the
 * pool named "TutorialObject", which does not reclaim.
 */
using UnityEngine;

public class InGameCollectionBlock : MonoBehaviour {
	
	private InGameCollectionBlock CheckLoaded;
	public GameObject[] Blocks;
	/// <summary>
	/// Indexed in step with Blocks, so it must be at least as long.
	/// </summary>
	public bool[] isCreated;
	public int Index;
	public int Count;

	private GameObject Dummy;
	private Vector3 ResetVector;

	private bool isLoaded = false;

	void Start () {
		if(!isLoaded)
		{// once

			ResetVector = new Vector3(0,-6.0f,0);

			Index = 0;

			for(int i=0; i<Blocks.Length; ++i)
			{
				Blocks[i].transform.position = ResetVector;
				Blocks[i].name = i.ToString();
				scrollManager._shared.objectsForScroll.Add(Blocks[i]);
				isCreated[i] = false;
				Blocks[i].SetActive(false);

				if(this.name == "BeerObject"){
					Blocks[i].GetComponent<InGameItemBlock>().beerEffect.SetActive(false);
				}

			}

			Count = 0;
			Index = 0;

			isLoaded = true;
		} else if(isLoaded == true)
		{

			ResetVector = new Vector3(0,-6.0f,0);

			Index = 0;

			for(int i=0; i<Blocks.Length; ++i)
			{
				Blocks[i].transform.position = ResetVector;
				Blocks[i].name = i.ToString();
				scrollManager._shared.objectsForScroll.Add(Blocks[i]);
				isCreated[i] = false;
				if (this.name == "BeerObject") {
					Blocks [i].GetComponent<InGameItemBlock> ().beerEffect.SetActive (false);
				}
			}
			
			Count = 0;
			Index = 0;

		}
	}

	private float _totalTime = 0.0f;

	// Update is called once per frame
	void Update () {
		_totalTime += Time.deltaTime;
		if (_totalTime < 0.3) {
			return;
		}
		_totalTime = 0;

		if (this.name != "TutorialObject")
		{
			for(int i=0; i<Blocks.Length; ++i)
			{
				if(isCreated[i])
				{
					// The comparison is strict, so an object sitting exactly at -6 is not
					// reclaimed.
					if(Blocks[i].transform.position.y < -6.0f)
					{
						// The marker name is dropped on recycle so a reused object is not treated
						// as the first block.
						if(Blocks[i].name == "FirstBlock")
						{
							Blocks[i].name = "99";
						}
						isCreated[i] = false;
						--Count;
						
						if(this.name == "CoinObjects")
						{
							// Coin objects get their scale reset and their coin animation
							// restarted before being hidden.
							Blocks[i].GetComponent<InGameItemBlock>().feverObjs[0].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
							Blocks[i].GetComponent<InGameItemBlock>().coinObjs.GetComponentInChildren<Animator>().Rebind();
							Blocks[i].GetComponent<InGameItemBlock>().coinObjs.GetComponentInChildren<Animator>().Play("Coin");

						}

						if(this.name == "BeerObject"){
							Blocks[i].GetComponent<InGameItemBlock>().beerEffect.SetActive(false);
						}

						Blocks[i].SetActive(false);
					}
				} 
			}
		}
	}

	public GameObject GetNoCreatedBlock()
	{
		// Search example: 5 slots, Index 3, slots 3 and 4 busy and slot 0 free. Index moves 3, 4,
		// wraps to 0, returns Blocks[0] and leaves Index at 1; Count < Length means a free slot
		// exists, so the search ends within one lap.
		if(Count < Blocks.Length)
		{
			if(Index == Blocks.Length)
			{
				Index = 0;
			}

			if(!isCreated[Index])
			{
				isCreated[Index] = true;
				++Count;
				return Blocks[Index++];
			} else {
				++Index;
				return GetNoCreatedBlock();
			}
		}else if(Count == Blocks.Length)
		{
			return null;
		}
		
		return null;
	}

	public int GetActiveBlocks()
	{
		return Count;
	}


}
