using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200031D")]
public class OverlayQuietPack : MonoBehaviour
{
	/// <summary>
	/// Editor-only scene drawing, no effect in builds.
	/// </summary>
	private void OnDrawGizmos()
	{
	}
}
