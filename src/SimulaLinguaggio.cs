/*
 * Singleton holding a language, set to the system language on Reset.
 */
using UnityEngine;

public class SimulaLinguaggio : Singleton<SimulaLinguaggio>
{
	private void Reset()
	{
		lingua = Application.systemLanguage;
	}

	public SystemLanguage lingua;
}
