using UnityEngine;

/// <summary>
/// Prepares the objects a pool has just made before the toy uses them.
/// </summary>
public class PoolSystemInitializers : MonoBehaviour
{
	/// <summary>
	/// A fireworks trail starts free to be drawn, its sparkles and trail on.
	/// </summary>
	public void InitScia(SciaFirework scia)
	{
		scia.Attiva();
	}
}
