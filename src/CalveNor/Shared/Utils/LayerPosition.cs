namespace CalveNor.Shared.Utils
{
    /// <summary>
    /// Sorting orders for layers put in front: topmost sits above everything else and leaves room for
    /// the one step per level of depth that UpdateLayerOrder adds below it.
    /// </summary>
    internal static class LayerPosition
    {
        internal const int topmost = 30000;
    }
}
