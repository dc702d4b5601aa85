/*
 * Kinds of list change: Add, Insert, Remove and clear, with values 0 to 3.
 */
namespace SplineMesh
{
	public enum ListChangeType
	{
		Add,
		Insert,
		Remove,
		clear
	}
}
