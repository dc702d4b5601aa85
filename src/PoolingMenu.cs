using UnityEngine;

public class PoolingMenu : MonoBehaviour
{
    public GameObject[] obj;
    /// <summary>
    /// Private and not serialized, so the Inspector never assigns it.
    /// </summary>
    private Transform[] transObj;
    public Transform su;
    public Transform giu;
    private int frame;

    private void Start() { }

    private void Update() { }

    public void Pooling() { }
}
