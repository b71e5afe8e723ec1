/*
 * Builds one block GameObject with a sprite, a box collider of the given size and a default
 * (dynamic) Rigidbody2D, and keeps references to those parts. The active flag is only stored and
 * returned by SetActiveBlocks; it does not enable or disable the object.
 */
using UnityEngine;

public class Blocks {
    public GameObject thisObj;
    SpriteRenderer thisSprite;
    BoxCollider2D thisCollider2D;
    Rigidbody2D thisRigid;
    bool thisActive;

    public GameObject SetObject(Sprite SetSprite, Vector3 Scale, Vector3 Position, Vector2 CollSize){
        thisObj = new GameObject("blocks");

		thisObj.transform.localScale = new Vector3 (Scale.x, Scale.y, Scale.z);
		thisObj.transform.position = new Vector3(Position.x, Position.y, Position.z);
		thisObj.tag = "blocks";
		thisObj.layer = 3;

		thisSprite = thisObj.AddComponent<SpriteRenderer> ();
		thisSprite.sprite = SetSprite;

		thisCollider2D = thisObj.AddComponent<BoxCollider2D> ();
		thisCollider2D.size = CollSize;

		thisRigid = thisObj.AddComponent<Rigidbody2D> ();

		thisActive = false;
        
        return thisObj;
    }

    public bool SetActiveBlocks(bool Enable){
        thisActive = Enable;
        return thisActive;
    }
}
