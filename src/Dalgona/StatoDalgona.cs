/*
 * Three dalgona states with implicit values 0 to 2; Incompleto is the default.
 */
namespace Dalgona
{
	public enum StatoDalgona
	{
		Incompleto,
		Completato,
		Rotto
	}
}
