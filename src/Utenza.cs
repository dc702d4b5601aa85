/// <summary>
/// What the user's touch does on the toy's touchable: press it or spray at it.
/// </summary>
public static class Utenza
{
	public enum AzioneTouchable
	{
		Premi,
		Spruzza
	}

	public static AzioneTouchable azioneTouchable;

	public static void CambiaAzioneTouchable(AzioneTouchable azione)
	{
		azioneTouchable = azione;
	}
}
