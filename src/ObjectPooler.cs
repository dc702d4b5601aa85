using UnityEngine;

/// <summary>
/// Marks a pooled object: Return gives it back to the pool, inactive.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
    public void Return()
    {
        gameObject.SetActive(false);
    }
}
