using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the tree references across scene loads.
/// </summary>
public class treeManager : MonoBehaviour {

	private static treeManager _shared = null;
	public treeManager Shared
	{
		get { return _shared; }
	}

	public GameObject trees;
	public GameObject lastTreeObj;
	
	public double branchInterval = 0 ;

	void Awake()
	{
		_shared = this;	
		// A second instance overwrites _shared and is also kept alive.
		DontDestroyOnLoad(_shared);
	}
}
