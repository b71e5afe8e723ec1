/*
 * When the component starts, builds a pool of 40 block objects, each with a random one of three
 * sprites and its matching collider size. Every block is registered with the ScrollMNG so it
 * scrolls down, and GetBlock hands the blocks out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateBranch : MonoBehaviour {
	public Sprite Block1Sprite, Block2Sprite, Block3Sprite;
	public Vector2 Block1ColSize, Block2ColSize, Block3ColSize;
	public ScrollMNG scManager;
	public float UpScale = 1; 
	CGameObjectPool<GameObject> Block;
	CGameObjectPool<Blocks> Blocks;

	void Start () {
		StartCoroutine (CreateBlock ());
	}
	IEnumerator CreateBlock(){
		Block = new CGameObjectPool<GameObject> (40, ()=>	
		{
			var obj = new GameObject("blocks");

			obj.transform.localScale = new Vector3(3.13f, 3.14f, 0);
			// Pre-increment stacks the blocks one unit apart: with UpScale 1 the first block sits
			// at y 2 and the next at 3, and UpScale keeps its last value.
			obj.transform.position = new Vector3(0, ++UpScale, 0);
			obj.tag = "blocks";
			obj.layer = 3;		

			// Integer Random.Range excludes the max, so BlockPicker is 0, 1 or 2, matching the
			// three cases.
			int BlockPicker = Random.Range(0, 3);

			SpriteRenderer ObjSprite = obj.AddComponent<SpriteRenderer>();
			switch(BlockPicker){
			case 0:
				ObjSprite.sprite = Block1Sprite;
				break;
			case 1:
				ObjSprite.sprite = Block2Sprite;
				break;
			case 2:
				ObjSprite.sprite = Block3Sprite;
				break;
			}

			BoxCollider2D ObjColl = obj.AddComponent<BoxCollider2D>();
			ObjColl.size = (BlockPicker == 0) ? Block1ColSize : (BlockPicker == 1) ? Block2ColSize : Block3ColSize;

			Rigidbody2D ObjRigid = obj.AddComponent<Rigidbody2D>();

			ObjRigid.mass = 1;
			ObjRigid.gravityScale = 1;
			// Kinematic, so gravity does not pull the block; its motion comes from ScrollMNG.
			ObjRigid.isKinematic = true;

			scManager.objectsForScroll.Add(obj);

			return obj;
		});

		yield return null;


	}

	/// <summary>
	/// The pool exists only after Start has run, because the coroutine creates it before its first
	/// yield.
	/// </summary>
	public GameObject GetBlock(){
		return Block.pop ();
	}


}
