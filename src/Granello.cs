using UnityEngine;

/// <summary>
/// A grain of iron sand: while the magnet spins (the component is on) it stands up as a spike,
/// stretched along y by its speed; turned off, it lies flat again.
/// </summary>
public class Granello : MonoBehaviour
{
    public float allungamento = 0.1f;

    Rigidbody rigid;
    Vector3 scalaIniziale;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        scalaIniziale = transform.localScale;
    }

    void Update()
    {
        transform.localScale = new Vector3(scalaIniziale.x, scalaIniziale.y + rigid.velocity.magnitude * allungamento, scalaIniziale.z);
    }

    void OnDisable()
    {
        transform.localScale = scalaIniziale;
    }
}
