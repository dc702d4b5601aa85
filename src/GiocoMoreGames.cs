/*
 * Stores, as an asset created from the Assets menu, the data for one extra game: its title and
 * bundle id, a local video clip or a video URL, a thumbnail, the Android and iOS store links, a
 * PlayerPrefs key, and the minimum RAM and excluded graphics APIs that gate it.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Video;

[CreateAssetMenu]
public class GiocoMoreGames : ScriptableObject
{
    [Tooltip("Il nome del gioco aggiuntivo")] public string titoloGioco;
    [Tooltip("Il bundle id del gioco. Se è un'app già presente nello store, il bundle id dovrà corrispondere a quella dell'app in modo da nasconderla dalla lista dei giochi")] public string bundleId;

    [Space]
    [Tooltip("VideoClip impostato nella Scena in assenza di connessione.")] public VideoClip videoClip;

    [Space]
    [Tooltip("URL video del gioco. Verrà sovrascritto da quello scaricato dal file JSON su Firebase."), EnableIf("VideoClipNonImpostato")] public string urlVideoClip;
    public Texture thumbnail;

    [Space]
    [Tooltip("Link store Android"), Space] public string linkAndroid;
    [Tooltip("Link store iOS")] public string linkIOS;

    [Space]
    [Tooltip("La chiave della PlayerPrefs dove memorizzare un numero che indica quante volte il gioco viene proposto al giocatore nello scroll View. Per impostazione di default dovrebbe stare lasciato vuoto, in quanto un valore viene calcolato dallo script.")]
    public string chiavePlayerPrefs;

    [Header("Quest'app non dev'essere mostrata ai dispositivi che non hanno i seguenti requisiti minimi")]
    [Header("Ram in gigabyte")] public int ramMinima;
    public GraphicsDeviceType[] apiEscluse;

    /// <summary>
    /// Serialized so the ButtonInspector attribute, given the name aggiungiGiocoALista, has a field
    /// to attach to; nothing in this class reads its value.
    /// </summary>
    [SerializeField, ButtonInspector("aggiungiGiocoALista", "", "")] private bool inspector_bottone_41;

    /// <summary>
    /// Named by the EnableIf attribute on urlVideoClip; returns true only while no videoClip is
    /// assigned.
    /// </summary>
    private bool VideoClipNonImpostato() { return videoClip == null; }

    public bool ControllaSeRequisitiOK(){

        return true;

    }

}
