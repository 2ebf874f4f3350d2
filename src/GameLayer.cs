using UnityEngine;

public class GameLayer
{
    /// <summary>
    /// Sorting layers of the 2D renderers, back to front; the names are the layer names.
    /// </summary>
    public enum SortingLayers
    {
        Default,
        BG,
        Object2D,
        Object2D_UI,
    }


    public static string GetString(SortingLayers _layer)
    {
        return _layer.ToString();
    }

}
