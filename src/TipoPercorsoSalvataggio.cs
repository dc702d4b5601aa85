/// <summary>
/// Save-path modes Automatico, Portable and Manuale; Automatico is the default.
/// </summary>
public enum TipoPercorsoSalvataggio
{
	Automatico,
	Portable,
	Manuale
}
