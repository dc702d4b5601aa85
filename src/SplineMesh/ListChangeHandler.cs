/*
 * Event delegate receiving the sender and typed list-change arguments.
 */
namespace SplineMesh
{
	public delegate void ListChangeHandler<T2>(object sender, ListChangedEventArgs<T2> args);
}
