/*
 * Every half second, a tree that has fallen below the BottomOutside marker jumps above
 * treeManager's last tree and becomes the new last tree, so the trees leapfrog upward in a loop.
 */
using UnityEngine;

public class treeRepeater : MonoBehaviour {

    public treeManager treeMgr;
    public GameObject bottomOutside;

    private float _totalTime;

	// Use this for initialization
	void Start () {
        this.treeMgr = FindObjectOfType<treeManager>();
        this.bottomOutside = GameObject.Find("BottomOutside");
    }
	
	// Update is called once per frame
	void Update () {
        _totalTime += Time.deltaTime;

        if (_totalTime < 0.5) return;

        _totalTime = 0;

        if (this.transform.position.y < bottomOutside.transform.position.y)
        {
            Vector3 treePos = treeMgr.lastTreeObj.transform.position;
            // A last tree at y = 2 places this tree at y = 7.6.
            treePos += Vector3.up * 5.6f;

            this.transform.position = treePos;
            treeMgr.lastTreeObj = this.gameObject;
        }
	}
}
