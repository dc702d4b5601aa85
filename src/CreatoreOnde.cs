/*
 * Leaves ripples behind a moving object. Update sums the distance travelled and, on every second
 * elapse of intervalloOnde, tries to place a ripple from a pool built in Awake. A ripple is placed
 * only if more than distanzaOnde was travelled since the last placement.
 */
using UnityEngine;

public class CreatoreOnde : MonoBehaviour
{
    public float distanzaOnde;
    public float intervalloOnde;
    public int numeroPool;
    public GameObject[] poolOnde;
    public GameObject prefabOnda;
    public Transform parent;
    public AudioClip[] suoniAcqua;

    private Vector3 oldPos;
    float timer;
    bool canRipple=true;
    private float distanza;

    private void Awake()
    {
        CreaPool();
    }
    void Update()
    {
        if (gameObject.transform.position != oldPos)
        {
            distanza += Vector3.Distance(gameObject.transform.position, oldPos);
            oldPos = gameObject.transform.position;
        }

        if (intervalloOnde > timer)
        {
            timer += Time.deltaTime;
        }
        else
        {
            // Resetting to zero drops any overshoot, and canRipple alternates each time, so with
            // intervalloOnde 0.5 an attempt comes roughly once a second.
            timer = 0;

            if (canRipple)
            {
                AttivaOnda();
                canRipple = false;
            }
            else
            {
                canRipple = true;
            }
        }
    }
    private void AttivaOnda()
    {
        if (distanza > distanzaOnde)
        {
            // The distance is cleared even when every pooled ripple is active and none gets
            // placed.
            distanza = 0;

            for (int i = 0; i < poolOnde.Length; i++)
            {
                if (poolOnde[i].active == false)
                {
                    poolOnde[i].SetActive(true);
                    // The ripple takes this object's x and z but the parent's height.
                    Vector3 pos = new Vector3(gameObject.transform.position.x, parent.position.y, gameObject.transform.position.z);
                    poolOnde[i].transform.position = pos;
                    int casuale = Random.Range(0, suoniAcqua.Length);
                    AudioManager.Instance.Play(suoniAcqua[casuale], 1f, 0.2f);
                    break;
                }
            }
        }
    }
    private void CreaPool()
    {
        poolOnde = new GameObject[numeroPool];

        for (int i = 0; i < numeroPool; i++)
        {
            GameObject g = Instantiate(prefabOnda, parent);
            g.SetActive(false);
            poolOnde[i] = g;
        }
    }
}
