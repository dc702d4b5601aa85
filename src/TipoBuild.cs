/// <summary>
/// Build variants with implicit values 0 to 6; Normale is the default.
/// </summary>
public enum TipoBuild
{
	Normale,
	Education,
	BrireVio,
	GovernoCinese,
	Huawei,
	DebugStore,
	ReleaseStore
}
