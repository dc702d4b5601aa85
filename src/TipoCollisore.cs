/// <summary>
/// Implicit values 0 to 2; saved Inspector values shift if members are reordered.
/// </summary>
public enum TipoCollisore
{
	RacchettaNord,
	RacchettaSud,
	Tavolo
}
