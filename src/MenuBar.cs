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
		// A duplicate is destroyed, but Instance is still set to it below.
		if (Instance != null && Instance != this)
		{
			Destroy(this.gameObject);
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
