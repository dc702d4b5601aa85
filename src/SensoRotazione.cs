/// <summary>
/// Two rotation directions; Orario has value 0 and so is the default.
/// </summary>
public enum SensoRotazione
{
	Orario,
	Antiorario
}
