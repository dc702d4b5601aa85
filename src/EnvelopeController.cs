using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvelopeController : MonoBehaviour
{
    public GameObject[] listaBustePrefab;
    public GameObject[] listaBusteCuorePrefab;
    public GameObject[] listaBusteObj;
    public int bustaScelta = 0;
    public Transform limiteSu;
    public Transform limiteGiu;
    public Transform limiteDx;
    public Transform limiteSx;
    public int busteDaCreare = 30;

    public GameObject cuore;
    public Transform postoLetteraDaCercare;
    private GameObject letteraDaCercare;
    public Shake shakeScript;
    public AudioClip suonoTrovato;
    public AudioClip suonoShake;
    public Transform container;
    public GameObject bloccoIsResetting;
    float z = -115.8619f;
    // Start is called before the first frame update
    void Start()
    {
        Crea();
    }
    void Crea()
    {
        for(int i = 0; i < busteDaCreare; i++)
        {
            float x = Random.RandomRange(limiteSx.position.x, limiteDx.position.x);
            float y = Random.RandomRange(limiteGiu.position.y, limiteSu.position.y);
            // Each envelope spawns at a random x and y inside the four limit transforms, at the
            // fixed depth z and a fixed rotation. bustaScelta must be a valid index into
            // listaBusteObj.
            // The first is the heart one, from listaBusteCuorePrefab: a tap on it finds it.
            GameObject envelope = Instantiate(i == 0 ? listaBusteCuorePrefab[bustaScelta] : listaBusteObj[bustaScelta], new Vector3(x, y, z), new Quaternion(0.4736149f, -1.122285e-08f, 2.511768e-08f, 0.8808832f));
            envelope.transform.parent = container;
            if (i == 0) envelope.GetComponent<Touchable>().eventi.onTap.AddListener(tocco => Trovato());
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Reset()
    {
        StartCoroutine(ResetCoroutine());
    }

    IEnumerator ResetCoroutine()
    {
        // Stays active for the whole coroutine, about 1.8 seconds, and is turned off only at the
        // end.
        bloccoIsResetting.SetActive(true);
        yield return new WaitForSeconds(1f);
        if (letteraDaCercare)
        {
            Destroy(letteraDaCercare);
        }
       // Unity overloads == null, but Destroy takes effect only at the end of the frame, so
       // straight after Destroy this test is still false. letteraDaCercare is never assigned in
       // this class, so while it stays null a new heart is created on every reset.
       if(letteraDaCercare == null){ 
            GameObject cuoreCreato = Instantiate(cuore, new Vector3(-2.788197f, -0.804f, -6.63f), new Quaternion(0.4573866f, -0.08113599f, 0.02261969f, 0.8851091f));
            cuoreCreato.transform.parent = postoLetteraDaCercare;
            // The world pose given to Instantiate is replaced by a zero local position under
            // postoLetteraDaCercare; only the rotation is kept.
            cuoreCreato.transform.localPosition = new Vector3(0, 0, 0);
       }
            yield return new WaitForSeconds(0.8f);
            bloccoIsResetting.SetActive(false);
    }

    public void Trovato()
    {
        // The new index is drawn from listaBustePrefab's length but is used to index listaBusteObj
        // in Crea, so both arrays need at least as many entries.
        bustaScelta = Random.Range(0, listaBustePrefab.Length);
        AudioManager.Instance.Play(suonoTrovato);
    }

    public void RumoreShake()
    {
        AudioManager.Instance.Play(suonoShake);
    }
}
