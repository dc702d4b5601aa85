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

    private void Start()
    {
        transObj = new Transform[obj.Length];
        for (int i = 0; i < obj.Length; i++)
            transObj[i] = obj[i].transform;
    }

    /// <summary>
    /// Pools every other frame.
    /// </summary>
    private void Update()
    {
        if (++frame % 2 == 0)
            Pooling();
    }

    /// <summary>
    /// Keeps active only the objects between giu and su; the others are scrolled out of sight.
    /// </summary>
    public void Pooling()
    {
        for (int i = 0; i < obj.Length; i++)
        {
            float y = transObj[i].position.y;
            obj[i].SetActive(y <= su.position.y && y >= giu.position.y);
        }
    }
}
