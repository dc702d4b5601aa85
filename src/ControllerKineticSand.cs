/*
 * Builds a block of sand slices under containerFette from prefabFetta, counts the cuts, plays sand
 * sounds through AudioManager and cycles the sand colour. Start applies the current colour to the
 * opaque and particle materials, records the starting positions of the prefab, knife and
 * touchable, and hides the knife. CreaSabbia clears and rebuilds the slices and resets both
 * counters that FettaTagliata compares. Resetta is a coroutine that hides knife and slices, waits,
 * restores the saved positions and turns them back on.
 */
using IK;
using System.Collections;
using UnityEngine;

   public class ControllerKineticSand : MonoBehaviour
  {
    [Header("Settings")]
    public Material materialeOpaco;
    public Material materialeTrasparente;
    public Material materialeParticelle;
    public Material materialeTavolo;

    public Color[] colori;
    public int coloreCorrente = 0;

    [SerializeField][ButtonInspector("CreaSabbia")] private bool inspector_bottone_14;

    [Header("Coltello")]
    public ColtelloKineticSand coltello;

    public Touchable touchableColtello;

    public Vector2Int limitiFette;
    public float spessoreFetta = 0.012f;
    public float altezzaFetta = 0.01f;

    public bool canTap;
    public int fetteTagliate;
    public int numeroFette;

    [Header("Risorse")]
    public GameObject prefabFetta;
    public GameObject telecamera;
    public Camera telecameraOmbre;
    public Transform containerFette;
    
    [Header("Suoni")]
    public AudioClip[] suonoSabbia;

    private Vector3 posizioneFettaIniziale;
    private Vector3 posizioneColtelloIniziale;
    private Vector3 posizioneTouchableIniziale;
    private bool isResettando;

    void Start()
    {
      materialeOpaco.SetColor("_Color2", colori[coloreCorrente]);
      materialeParticelle.SetColor("_Color", colori[coloreCorrente]);

      // Salva posizioni iniziali
      posizioneFettaIniziale = prefabFetta.transform.position;
      posizioneColtelloIniziale = coltello.transform.position;
      posizioneTouchableIniziale = touchableColtello.transform.localPosition;
      
      coltello.gameObject.SetActive(false);
    }
    
    public void CreaSabbia()
    {
      fetteTagliate = 0;
      numeroFette = 0;

      // Distruggi vecchie fette
      foreach (Transform dito in containerFette)
        Destroy(dito.gameObject);

      posizioneFettaIniziale = prefabFetta.transform.position;

      // Plays clip 0 and then a random clip, so suonoSabbia needs at least one entry; the int
      // Random.Range excludes the upper bound, so any index is valid.
      AudioManager.Instance.Play(suonoSabbia[0]);
      AudioManager.Instance.Play(suonoSabbia[Random.Range(0, suonoSabbia.Length)]);

      // Crea fette
      for (int x = 0; x < limitiFette.x; x++)
        for (int y = 0; y < limitiFette.y; y++)
          for (int z = 0; z < limitiFette.x; z++)
          {
            numeroFette++;
            Instantiate(prefabFetta,
              posizioneFettaIniziale + new Vector3(altezzaFetta * x, altezzaFetta * y, altezzaFetta * z),
              Quaternion.identity, containerFette);
          }
    }
    public IEnumerator Resetta()
    {
      // A second call while a reset is running ends at once, so overlapping coroutines cannot
      // interleave the hide and show steps.
      if (isResettando)
        yield break;
      isResettando = true;

      // Posiziona coltello e touchable
      coltello.gameObject.SetActive(false);

      coltello.ResettaTilt();
      coltello.transform.position = posizioneColtelloIniziale;

      touchableColtello.transform.localPosition = posizioneTouchableIniziale;
      
      // Disattiva tutte le fette
      foreach (Transform fetta in containerFette)
        fetta.gameObject.SetActive(false);

      // Everything stays hidden for one second before the positions are restored.
      yield return new WaitForSeconds(1f);

      // Riposiziona parti
      prefabFetta.transform.position = posizioneFettaIniziale;
      prefabFetta.GetComponent<RigidbodySleep>().Awake();

      foreach (Transform fetta in containerFette)
        fetta.gameObject.SetActive(true);

      coltello.gameObject.SetActive(true);

      // The flag stays set for half a second after reactivation, blocking a new reset during that
      // time.
      yield return new WaitForSeconds(0.5f);
      
      isResettando = false;
    }
    public void CambiaColore()
    {
      coloreCorrente++;
      // Wraps around: with three colours, index 2 goes back to 0.
      if (coloreCorrente >= colori.Length)
        coloreCorrente = 0;

      materialeOpaco.SetColor("_Color2", colori[coloreCorrente]);
      materialeParticelle.SetColor("_Color", colori[coloreCorrente]);
    }
    public void FettaTagliata()
    {
      fetteTagliate++;
      // Uses equality, so the sound plays once, when the last slice counted by CreaSabbia is cut;
      // later calls push the count past numeroFette and stay silent.
      if(fetteTagliate == numeroFette)
      {
        // Index 1 is used here and in ImpattoSuolo, so suonoSabbia needs at least two clips.
        AudioManager.Instance.Play(suonoSabbia[1]);
      }
    }
    public void ImpattoSuolo()
    {
      AudioManager.Instance.Play(suonoSabbia[1]);
    }
  }
