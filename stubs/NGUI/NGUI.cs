// Stand-in for NGUI's widgets: UILabel, UISprite, UIButton, UIPanel and UICenterOnChild. They keep
// the values that they are given and draw nothing; the player's `show` prints labels and sprites.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

/// <summary>As NGUI's, setting the normal sprite shows it on the button's sprite.</summary>
public class UIButton : MonoBehaviour
{
    string _normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    /// <summary>The click bindings that a scene sets in the inspector.</summary>
    public readonly System.Collections.Generic.List<System.Action> onClick = new System.Collections.Generic.List<System.Action>();

    public string normalSprite
    {
        get { return _normalSprite; }
        set
        {
            _normalSprite = value;
            UISprite sprite = GetComponentInChildren<UISprite>() ?? GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(value)) sprite.spriteName = value;
        }
    }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector4 baseClipRegion = new Vector4(0, 0, 720, 1280);
    public Vector4 clipRange;
    public Vector2 clipOffset;

    public void CallClip(Vector4 region) { baseClipRegion = region; }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;
}
