// Stand-in for Unity's Unity.Collections.LowLevel.Unsafe namespace: the game imports it (and Unity) but calls nothing in it.
namespace Unity.Collections.LowLevel.Unsafe
{
    public static class UnsafeUtility { }
}
