/*
 * Reports the height, in world units, of the sprite on this object's SpriteRenderer.
 */
using UnityEngine;

public class InGameBlock : MonoBehaviour {
     
     Sprite sprite;
     
     public float GetBlockHeight(){
         sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
         float height = sprite.bounds.size.y;
         // Dividing back out gives the bounds height: a 200-pixel rect with bounds 2 gives
         // pixelsPerUnit 100, then a height of 2.
         float pixelsPerUnit = sprite.rect.height / height;
         height = sprite.rect.height/pixelsPerUnit;
         return height;
     }
 }
