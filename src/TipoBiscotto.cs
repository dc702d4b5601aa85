public enum TipoBiscotto
{
	/// <summary>
	/// Members keep implicit values 0 to 7; reordering changes serialized data.
	/// </summary>
	Albero,
	Fiocco,
	Guanto,
	Stella,
	Palla,
	Bastoncino,
	Male,
	/// <summary> No type: a slot of this type takes no cookie </summary>
	@null
}
