using UnityEngine;

public class InGameBlock : MonoBehaviour {
     
     Sprite sprite;
     
     public float GetBlockHeight(){
         sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
         float ppu = sprite.bounds.size.y;
         float rectSize = sprite.rect.height / ppu;
         ppu = sprite.rect.height/rectSize;
         return ppu;
     }
 }
