// ShopScene: the costume shop.
using UnityEngine;

public static partial class Scenes
{
    static void ShopScene()
    {
    }

    /// <summary>The player's `drag DX`: moves the visible category scroll by DX.</summary>
    public static void Drag(float dx)
    {
    }
}
