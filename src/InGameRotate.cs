/*
 * Holds an inspector-set combo label object and a distance value.
 */
using UnityEngine;

public class InGameRotate : MonoBehaviour {

	public GameObject ComboLabel;
	public float distance;
}
