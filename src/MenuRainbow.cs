/*
 * Slides the object left at 100 units per second and moves it back to x 444.7 once it passes -122.
 */
using UnityEngine;

public class MenuRainBow : MonoBehaviour
{
	public float Vec3x;

	void Start()
	{
		Vec3x = this.transform.localPosition.x;
	}

	void Update()
	{
		Vec3x -= 100.0f * Time.deltaTime;

		transform.localPosition = new Vector3(Vec3x, transform.position.y, transform.position.z);

		if (Vec3x < -122)
		{
			Vec3x = 444.7f;
		}

	}
}
