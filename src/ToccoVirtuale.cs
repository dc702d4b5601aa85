/*
 * Simulates touch input for Touchable objects. A key or an Inspector button produces Press,
 * Release, Cancel, Tap or DoubleTap, and each builds a Tocco and passes it to every Touchable in
 * listaTouchable. Update picks a direction from the arrow keys when tastoAssociato goes down, or
 * from the mouse while its left button is held. Press uses that direction both for the Tocco and
 * for the object's position. PrendiTouchables fills the list at Start and, if
 * cercaTouchablesAdOgniTocco is set, again before each Press; listaTocchiCreati keeps the touches
 * sent by the latest call.
 */
using NaughtyAttributes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToccoVirtuale : MonoBehaviour
{
    
            [Header("IMPOSTAZIONI GENERALI")]
    [Tooltip("Serve a prendere una specifica lista di Touchables solo prendendo un determinato nome")] public bool specificaTouchable;
    [EnableIf("specificaTouchable")] public ListaTouchables listaTouchable;
    [EnableIf("specificaTouchable")]
    [Tooltip("Serve per cercare ogni volta che faccio un tocco di nuovo tutti i touchables del corrispettivo GameObject")] public bool cercaTouchablesAdOgniTocco;
   
            [Space]
            [Header("DEBUG")]
    public bool debug;

    public KeyCode tastoAssociato = KeyCode.None;

    public float velocitaSpostamento = 1;
    [Tooltip("Gli do piu importanza a dove sono diretto sulla x o y in base al tasto premuto")] 
    public bool usaPianoOrizzontale = true;

    [Space]
    private Vector2 direzione;
    /// <summary>
    /// Starts true and goes false after a key-driven Press until that key is released, so holding
    /// the key sends one Press.
    /// </summary>
    private bool haPremuto = true;

    
    [SerializeField] public List<Tocco> listaTocchiCreati;
    bool isTapping;
    private void Start()
    {
        PrendiTouchables();
    }
    /// <summary>
    /// Without specificaTouchable the list is replaced by every Touchable in the scene; with it,
    /// the list is filled from GameObjects tagged Touch only when lista is null, otherwise the
    /// existing list is kept.
    /// </summary>
    public void PrendiTouchables()
    {
        if (!specificaTouchable) listaTouchable.lista = FindObjectsOfType<Touchable>();
        else if(specificaTouchable && listaTouchable.lista == null) {
            var arraydiSchifo = GameObject.FindGameObjectsWithTag("Touch");
            listaTouchable.lista = new Touchable[arraydiSchifo.Length];
            for (int i = 0; i < arraydiSchifo.Length; i++)
            {
                listaTouchable.lista[i] = arraydiSchifo[i].GetComponent<Touchable>();
            }
        }
       
    }
    public void SetPosizione(Vector3 posizione) => transform.position = posizione;

    private void Update()
    {
        if (tastoAssociato != KeyCode.None)
        {
            if (Input.GetKeyDown(tastoAssociato) && haPremuto)
            {
                // The vertical mapping turns each arrow a quarter turn: Left gives up, Up gives
                // right, and so on; with no arrow held the direction is zero.
                if(usaPianoOrizzontale)
                {
                    //usa il piano orizzontale
                    if (Input.GetKey(KeyCode.LeftArrow)) direzione = Vector2.left;
                    else if (Input.GetKey(KeyCode.RightArrow)) direzione = Vector2.right;
                    else if (Input.GetKey(KeyCode.UpArrow)) direzione = Vector2.up;
                    else if (Input.GetKey(KeyCode.DownArrow)) direzione = Vector2.down;
                    else direzione = Vector2.zero;
                    
                }
                else
                {
                    //Usa il piano verticale
                    if (Input.GetKey(KeyCode.LeftArrow)) direzione = Vector2.up;
                    else if (Input.GetKey(KeyCode.RightArrow)) direzione = Vector2.down;
                    else if (Input.GetKey(KeyCode.UpArrow)) direzione = Vector2.right;
                    else if (Input.GetKey(KeyCode.DownArrow)) direzione = Vector2.left;
                    else direzione = Vector2.zero;
                }

                Press();
                haPremuto = false;
                


            }else if (Input.GetKeyUp(tastoAssociato))
            {   
                haPremuto = true;
                Release();
            }
        }
        if (Input.GetMouseButton(0))
        {
            //qui per ogni frame dove tengo premuto leggo dove sta andando il mouse
            Vector3 posizioneMouse = Input.mousePosition;
            // Depth from the camera to the object, so the mouse is projected onto the object's z
            // plane; with the camera at z -10 and the object at 0 it is 10.
            posizioneMouse.z = transform.position.z - Camera.main.transform.position.z;
            direzione = ((Vector2)(Camera.main.ScreenToWorldPoint(posizioneMouse) - transform.position)).normalized;
        }

        

    }
    [Button]
    public void Press()
    {

        if(debug) Debug.Log("Premuto");
        
        Tocco tocco = new Tocco(Tocco.TipoTocco.Press);
        tocco.direzione = direzione;
        tocco.velocita = velocitaSpostamento;

        // The object is moved to the point given by direzione, keeping its own z; a direction of
        // (0,1) puts it at (0,1,z).
        Vector3 posizioneTocco = direzione;
        posizioneTocco.z = transform.position.z;
        transform.position = posizioneTocco;
       
        if (listaTocchiCreati.Count != 0) listaTocchiCreati.Clear();
        
        if (cercaTouchablesAdOgniTocco) PrendiTouchables();
        // The same tocco goes to every Touchable and is added once per Touchable, so the list ends
        // with as many entries as there are Touchables.
        for (int i = 0; i < listaTouchable.lista.Length; i++)
        {
            listaTouchable.lista[i].PressInvoke(tocco);
            listaTocchiCreati.Add(tocco);
        }

    }
    [Button]
    public void Release()
    {
        
        if (debug) Debug.Log("Rilasciato");

        Tocco tempTocco = new Tocco(Tocco.TipoTocco.Release);

        // Unlike Press, the list ends with the single release touch.
        listaTocchiCreati.Clear();
        listaTocchiCreati.Add(tempTocco);

        for (int i = 0; i < listaTouchable.lista.Length; i++)
        {
            listaTouchable.lista[i].ReleaseInvoke(tempTocco);
        }
    }
    [Button]
    public void Cancel()
    {
        if (debug) Debug.Log("Cancellato");

        Tocco tempTocco = new Tocco(Tocco.TipoTocco.Cancel);

        listaTocchiCreati.Clear();
        listaTocchiCreati.Add(tempTocco);

        for (int i = 0; i < listaTouchable.lista.Length; i++)
        {
            listaTouchable.lista[i].CancelInvoke(tempTocco);
        }
    }
    [Button]
    public void Tap()
    {
        isTapping = true;
        StartCoroutine(TapCoroutine());
    }
    [Button]
    public void DoubleTap ()
    {
        isTapping = true;
        StartCoroutine(DoubleTapCoroutine());
    }
    /// <summary>
    /// Press and Release 0.1 s apart in game time, since WaitForSeconds is scaled by
    /// Time.timeScale.
    /// </summary>
    IEnumerator TapCoroutine()
    {
        Press();
        yield return new WaitForSeconds(0.1f);
        Release();
    }
    IEnumerator DoubleTapCoroutine ()
    {
        Press();
        yield return new WaitForSeconds(0.1f);
        Release();
        yield return new WaitForSeconds(0.1f);
        Press();
        yield return new WaitForSeconds(0.1f);
        Release();

        isTapping = false;
    }
    private void OnDrawGizmos()
    {
        // Draws direzione as a line from the object in the Scene view.
        Gizmos.DrawLine(transform.position, transform.position + (Vector3)direzione);
    }
    [System.Serializable]
    public class ListaTouchables
    {
        [Reordable(paginate = true, pageSize = 30, elementNameProperty = "name")] public Touchable[] lista;

        [Button]
        public void AggiungiTouchable()
        {

        }
    }
}
