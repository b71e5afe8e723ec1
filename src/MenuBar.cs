using UnityEngine;

/// <summary>
/// Holds shared menu flags.
/// </summary>
public class MenuBar : MonoBehaviour
{
	public bool buttonclicked;
	public bool GameStarted;
	public bool isOption;


	public static MenuBar Instance
	{
		get;
		private set;
	}

	private void Awake()
	{
		// A duplicate is destroyed and leaves Instance as it is.
		if (Instance != null && Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		
		Instance = this;
	}
	void Start()
	{
		buttonclicked = false;
		GameStarted = false;
		isOption = false;
	}

	void Update()
	{
	}
}
