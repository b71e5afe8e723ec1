/*
 * Moves every listed object down one world unit per second, once per frame.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScrollMNG : MonoBehaviour {
    public List<GameObject> objectsForScroll;

    void Update(){
        for (int i = 0; i < objectsForScroll.Count; i++)
        {
            objectsForScroll[i].transform.position += Vector3.down * Time.deltaTime;
        }
    }
}
