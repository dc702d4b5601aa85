/// <summary>
/// Snapping modes: plain Snap, Floor or Ceil, with Snap as the default.
/// </summary>
public enum TipoSnap
{
	Snap,
	Floor,
	Ceil
}
