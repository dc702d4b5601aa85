// Stand-in for SplineMesh's ListChangedEventArgs<T>, the argument of src/SplineMesh's ListChangeHandler<T>; nothing raises it.
using System;

namespace SplineMesh
{
    public class ListChangedEventArgs<T> : EventArgs
    {
    }
}
