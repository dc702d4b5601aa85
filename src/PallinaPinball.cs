using UnityEngine;

/// <summary>
/// A pinball ball: once it falls below lineaMorte it is lost, and pinball sends the next one.
/// </summary>
public class PallinaPinball : MonoBehaviour
{
    public Transform lineaMorte;
    public Pinball pinball;

    private void Update()
    {
        if (transform.position.y < lineaMorte.position.y)
        {
            pinball.Perdi();
            Destroy(gameObject);
        }
    }
}
