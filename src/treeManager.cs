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
		// A second instance, from the scene loaded again, takes the place of the one kept.
		if (_shared != null && _shared != this) Destroy(_shared.gameObject);
		_shared = this;	
		DontDestroyOnLoad(_shared);
	}
}
