public enum TipoBiscotto
{
	/// <summary>
	/// Members keep implicit values 0 to 5; reordering changes serialized data.
	/// </summary>
	Albero,
	Fiocco,
	Guanto,
	Stella,
	Palla,
	Bastoncino,
	Male
}
