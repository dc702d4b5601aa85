/// <summary>
/// The age range the player set, which decides how rough some toys may be.
/// </summary>
public class RangeTimer : SingletonIstanziabile<RangeTimer>
{
	public enum TipoEta
	{
		Buono,
		Cattivo
	}

	public TipoEta etaAttuale;
}
