/*
 * Moves a screw's mesh along its local position, stepping from the outside point posizioneFuori
 * toward the inside point posizioneDentro or back, and reports whether it has reached the inside
 * point. A screwdriver engages it through prendiInMano, which aligns the mesh to posizioneInnesto,
 * and releases it through staccaDaCacciavite, which resets the mesh's local rotation. Avvita and
 * Svita scale their step by Time.deltaTime, so they advance evenly only when called once per
 * frame. The local position recorded in Awake is what ritornaAllaPosizioneOriginale restores.
 * attiva switches isAttiva together with the child colliders, while Inizializza and staccaVite set
 * only the flag.
 */
using UnityEngine;

public class Vite : MonoBehaviour {
    [Header("   - AVVITAMENTO"), Space(7)]
    public float modificatoreAvvitamento = 1; //Modificatoe rispetto alla velocita finale
    public Transform mesh; //Vite avvitata
    public float percentualeAvvitamento = 0; //Percentualre di avvitamento (0 - 1)
    public Transform posizioneInnesto; //Posizione allineata con la tana
    public Transform posizioneFuori; //Posizione fuori dalla tana
    public Transform posizioneDentro; //Posizione dentro alla tana
    
    public bool isAttiva;

    [Header("   - SCHEMA"), Space(7)]
    public int indice;
    public float raggioTesta = 0.5f; //Raggio della testa, in x e z
    public bool soluzione; //Vite da svitare dello schema
    public bool svitaVersoDestra = true;

    /// <summary>
    /// Mesh local position captured in Awake, before any call can move the screw;
    /// ritornaAllaPosizioneOriginale puts the mesh back here.
    /// </summary>
    private Vector3 posizioneIniziale;

    private void Awake() {
        posizioneIniziale = mesh.localPosition;
    }
    
    //Inizializza valori base
    public void Inizializza() {
        isAttiva = true;
    }

    public bool eAvvitata() {
        // Exact vector comparison works because Avvita moves with Vector3.MoveTowards, which lands
        // exactly on posizioneDentro once the remaining distance fits in one step; a mesh placed
        // any other way may sit close to it without being equal.
        return mesh.localPosition == posizioneDentro.localPosition;
    }

    public void attiva(bool valore) {
        isAttiva = valore;
        // GetComponentsInChildren without arguments skips colliders on inactive children, so those
        // keep their previous enabled state.
        foreach (Collider collider in GetComponentsInChildren<Collider>())
            collider.enabled = valore;
    }

    public bool HaIncavoPerCacciavite() {
        return posizioneInnesto != null;
    }

    //Punto sopra la vite dove la punta resta sospesa
    public Vector3 ottieniPuntoGalleggiamento() {
        return posizioneFuori.position;
    }

    public bool ContieneXeZ(Vector3 posizione) {
        // Height is ignored; only the distance in the x–z plane from the screw's origin counts.
        // For example, radius 0.5 and a point offset by (0.3, any y, 0.4) gives exactly 0.5, which
        // still counts as on the head.
        return new Vector2(posizione.x - transform.position.x, posizione.z - transform.position.z).magnitude <= raggioTesta;
    }

    public bool eLaSoluzione() {
        return soluzione;
    }

    public bool FacciaSvitataVersoDestra() {
        return svitaVersoDestra;
    }

    public Quaternion ottieniRotazioneQuaternion() {
        return posizioneInnesto.rotation;
    }

    public void prendiInMano(Cacciavite cacciavite, Vector3 punto) {
        InserisciCacciavite();
    }

    public void staccaDaCacciavite(Cacciavite cacciavite) {
        TogliCacciavite();
    }

    public void ritornaAllaPosizioneOriginale(System.Action callback, bool animata) {
        mesh.localPosition = posizioneIniziale;
        mesh.localRotation = Quaternion.identity;
        callback?.Invoke();
    }

    public void aggiornaPosizione() {
        percentualeAvvitamento = -Vector3.Distance(posizioneInnesto.localPosition, mesh.localPosition);
    }

    public bool Avvita() {
        return Avvita(1f);
    }

    public bool Svita() {
        return Svita(1f);
    }

    //Svita del tutto e rimonta la vite fuori dalla tana
    public void svitaEriassembla() {
        TogliCacciavite();
        mesh.localPosition = posizioneFuori.localPosition;
    }

    public System.Collections.IEnumerator staccaVite(float ritardo) {
        yield return new WaitForSeconds(ritardo);
        isAttiva = false;
    }

    public void IniziaStripStach(float ritardo) {
        // Calls Inizializza by name after ritardo seconds, so isAttiva becomes true only then.
        Invoke(nameof(Inizializza), ritardo);
    }

    public void Nascondi() {
        gameObject.SetActive(false);
    }

    //La vite fa parte del gruppo indicato ed e' mostrata
    public void IndicePresente(int gruppo) {
        indice = gruppo;
        gameObject.SetActive(true);
    }
    
    public void InserisciCacciavite() {
        mesh.transform.rotation = posizioneInnesto.transform.rotation;
        // Zeroes the mesh's local x and y but keeps its local z, the depth that Avvita and Svita
        // have reached.
        mesh.transform.localPosition = new Vector3(0, 0, mesh.transform.localPosition.z);
    }
    
    public void TogliCacciavite() {
        mesh.localRotation = Quaternion.identity;
    }
    
    //Aggiorna la posizione per avvitare
    public bool Avvita(float velocita) {
        // Step length is velocita × modificatoreAvvitamento × deltaTime, e.g. 1 × 1 × 0.02 = 0.02
        // units per frame. MoveTowards never overshoots posizioneDentro, so repeated calls come to
        // rest exactly there.
        var dentro = Vector3.MoveTowards(mesh.localPosition, posizioneDentro.localPosition, velocita * modificatoreAvvitamento * Time.deltaTime);

        // Stored as the negated distance from posizioneInnesto, measured at the position before
        // this frame's step is applied.
        percentualeAvvitamento = -Vector3.Distance(posizioneInnesto.localPosition, mesh.localPosition);
        
        mesh.localPosition = dentro;
        return true;
    }
    
    //Aggiorna la posizione per svitare
    public bool Svita(float velocita) {
        // Same step rule as Avvita but toward posizioneFuori, so the two methods move the mesh
        // along the same segment in opposite directions.
        var fuori = Vector3.MoveTowards(mesh.localPosition, posizioneFuori.localPosition, velocita * modificatoreAvvitamento * Time.deltaTime);

        percentualeAvvitamento = -Vector3.Distance(posizioneInnesto.localPosition, mesh.localPosition);
        
        mesh.localPosition = fuori;
        return true;
    }
}
