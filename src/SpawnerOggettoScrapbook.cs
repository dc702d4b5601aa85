using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000392")]
public class SpawnerOggettoScrapbook : MonoBehaviour
{
	[Token(Token = "0x4001F03")] [FieldOffset(Offset = "0x18")] public ControllerScrapbook controllerScrapbook;
	[Token(Token = "0x4001F04")] [FieldOffset(Offset = "0x20")] public GameObject prefabOggettoDaSpawnare;
	[Token(Token = "0x4001F05")] [FieldOffset(Offset = "0x28")] public Transform contenitoreOggetti;
	/// <summary>
	/// Private per-spawner flag. Nothing here resets it, so any reset has to happen in the touch
	/// handlers.
	/// </summary>
	[Token(Token = "0x4001F06")] [FieldOffset(Offset = "0x30")] private bool oggettoSpawnato;

	/// <summary>
	/// Touch handlers OnBeginDrag, OnPress, OnKeep, OnTap and OnRelease, each receiving the current
	/// Tocco.
	/// </summary>
	[Token(Token = "0x6001793")]
	[Address(RVA = "0x8BACB0", Offset = "0x8BACB0", VA = "0x8BACB0")]
	public void OnBeginDrag(Tocco tocco)
	{
	}

	[Token(Token = "0x6001794")]
	[Address(RVA = "0x8BACB4", Offset = "0x8BACB4", VA = "0x8BACB4")]
	public void OnPress(Tocco tocco)
	{
	}

	[Token(Token = "0x6001795")]
	[Address(RVA = "0x8BACD4", Offset = "0x8BACD4", VA = "0x8BACD4")]
	public void OnKeep(Tocco tocco)
	{
	}

	[Token(Token = "0x6001796")]
	[Address(RVA = "0x8BB088", Offset = "0x8BB088", VA = "0x8BB088")]
	public void OnTap(Tocco tocco)
	{
	}

	[Token(Token = "0x6001797")]
	[Address(RVA = "0x8BB0B0", Offset = "0x8BB0B0", VA = "0x8BB0B0")]
	public void OnRelease(Tocco tocco)
	{
	}

	/// <summary>
	/// Takes the spawn position and a Tocco to hand to the new object. prefabOggettoDaSpawnare and
	/// contenitoreOggetti are the prefab and parent set in the inspector.
	/// </summary>
	[Token(Token = "0x6001798")]
	[Address(RVA = "0x8BADE0", Offset = "0x8BADE0", VA = "0x8BADE0")]
	public void SpawnaOggetto(Vector3 posizione, Tocco toccoDaIniettare)
	{
	}
}
