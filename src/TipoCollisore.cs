/// <summary>
/// Implicit values 0 to 4; saved Inspector values shift if members are reordered.
/// </summary>
public enum TipoCollisore
{
	RacchettaNord,
	RacchettaSud,
	Tavolo,
	BorderPallina,
	Terra
}
