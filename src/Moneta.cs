using UnityEngine;

/// <summary>
/// Another game's coin, reached by the toys it lent: once collected it leaves the table.
/// </summary>
public class Moneta : MonoBehaviour
{
    public bool raccolta;

    public void Collect()
    {
        raccolta = true;
        gameObject.SetActive(false);
    }
}
