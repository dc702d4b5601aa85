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
    
    //Inizializza valori base
    public void Inizializza() {
        isAttiva = true;
    }
    
    public void InserisciCacciavite() {
        // Aligns the screw with the hole and recentres it on X and Y, keeping only its depth.
        mesh.transform.rotation = posizioneInnesto.transform.rotation;
        mesh.transform.localPosition = new Vector3(0, 0, mesh.transform.localPosition.z);
    }
    
    public void TogliCacciavite() {
        mesh.localRotation = Quaternion.identity;
    }
    
    //Aggiorna la posizione per avvitare
    public bool Avvita(float velocita) {
        var dentro = Vector3.MoveTowards(mesh.localPosition, posizioneDentro.localPosition, velocita * modificatoreAvvitamento * Time.deltaTime);

        // Measured before the move, so it lags one frame; it is a negative distance from the
        // engage point, not a 0 to 1 fraction.
        percentualeAvvitamento = -Vector3.Distance(posizioneInnesto.localPosition, mesh.localPosition);
        
        mesh.localPosition = dentro;
        return true;
    }
    
    //Aggiorna la posizione per svitare
    public bool Svita(float velocita) {
        var fuori = Vector3.MoveTowards(mesh.localPosition, posizioneFuori.localPosition, velocita * modificatoreAvvitamento * Time.deltaTime);

        percentualeAvvitamento = -Vector3.Distance(posizioneInnesto.localPosition, mesh.localPosition);
        
        mesh.localPosition = fuori;
        return true;
    }
}
