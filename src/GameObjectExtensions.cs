using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Puts the object and all its children on a layer.
    /// </summary>
    public static void SetLayerRecursively(this GameObject go, int layer)
    {
        go.layer = layer;

        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetLayerRecursively(layer);
        }
    }
}
