using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200038F")]
public static class SoundFireflyExtensionMethod
{
	/// <summary>
	/// Extension on SoundFirefly[], so an array such as the one PrendiCerchio returns can call
	/// EsplodiCatena(cerchio) directly.
	/// </summary>
	[Token(Token = "0x6001785")]
	[Address(RVA = "0x8B96BC", Offset = "0x8B96BC", VA = "0x8B96BC")]
	public static void EsplodiCatena(this SoundFirefly[] fireflies, int cerchio)
	{
		foreach (SoundFirefly firefly in fireflies) firefly.EsplodiCatena(cerchio);
	}
}
