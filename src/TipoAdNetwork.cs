/// <summary>
/// Selectable ad networks; Nessuno has value 0 and so is the default.
/// </summary>
public enum TipoAdNetwork
{
	Nessuno,
	UnityAds,
	BrireVioAds,
	CalveNor,
	AdMob
}
