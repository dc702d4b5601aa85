/// <summary>
/// Chooses Update, LateUpdate, FixedUpdate or Nessuno, the last having value 3.
/// </summary>
public enum TipoUpdate
{
	Update,
	LateUpdate,
	FixedUpdate,
	Nessuno
}
