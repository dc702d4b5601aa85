using UnityEngine;

/// <summary>
/// Holds the textures loaded for the cookies, and which of them the current type uses.
/// </summary>
public class InitTexture : MonoBehaviour
{
	[System.Serializable]
	public class Tima
	{
		public BiscottoNatalizio.ETipoBiscotto tipoTima;
	}

	public Texture[] textureContainer;
	public Tima tima;

	/// <summary>
	/// True when every texture of the container is loaded.
	/// </summary>
	public bool CheckTexture()
	{
		return textureContainer != null && System.Array.TrueForAll(textureContainer, t => t != null);
	}
}
