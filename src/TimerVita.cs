/*
 * Counts elapsed time from Inizializza and, once it reaches tempoVita, calls VitaTerminata, which
 * can deactivate the GameObject and then raises evento. Counting runs in Update unless
 * iniettaUpdate is set, in which case another component must call Aggiorna. Nothing counts until
 * Inizializza has run, either called directly or from OnEnable.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Events;

public class TimerVita : MonoBehaviour
{
    [Header("CODICE PROFESSIONALE!!!")]
    [Tooltip("La vita del timer in secondi")]
    public float tempoVita = 1;
    [Tooltip("Se true appena termina la vita il gameObject si disattiva")]
    public bool disattivaAlTermine = true;
    [Tooltip("Se true il gameObject usera il parentTransizione per settarsi disattivo oppure no")]
    public bool usaTransizione;
    [Tooltip("L'aggiornamento di vita non lo fara piu l'Update interno, ma verra eseguito da uno esterno, avendo la possibilita" +
        "di modificare velocita e altro")]
    public bool iniettaUpdate;
    [Tooltip("Serve per poter fare un Start, cioe chiama il metodo Inizializza quando il gameObject viene attivato")]
    public bool inizializzaOnEnable;
    [Space]
    [Header("EVENTO QUANDO FINISCE IL TIMER")]
    [Tooltip("evento da associare quando finisce il tempo assegnato")]
    public UnityEvent evento;
    [Space]
    [Header("INFO:")]
    [ReadOnly]
    public float timerVita = 0;
    [ReadOnly]
    public bool inizializzato;
    [Button, EnableInPlayMode]
    void PROVAEVENTO()
    {
        Debug.Log("ASDAS");
        evento.Invoke();
    }
    #region Funzioni
    private void OnEnable()
    {
        if (inizializzaOnEnable) Inizializza();   
    }
    public void Inizializza()
    {
        timerVita = 0;
        inizializzato = true;
    }
    private void Update()
    {
        // Aggiorna reads Time.deltaTime itself, so an external caller decides when time advances
        // but not by how much.
        if (inizializzato && !iniettaUpdate) Aggiorna();

    }
    public void Aggiorna()
    {
        // timerVita is never reset here, so once it reaches tempoVita later calls do nothing and
        // VitaTerminata fires only once per Inizializza.
        if (timerVita < tempoVita)
        {
            // With tempoVita 1 and a 60 fps frame time near 0.0167 s, the end fires on about the
            // sixtieth frame.
            timerVita += Time.deltaTime;
            if (timerVita >= tempoVita) VitaTerminata();
        }

    }

    public void VitaTerminata()
    {
        if (usaTransizione)
        {

        }
        else
        {
            if (disattivaAlTermine) {
                gameObject.SetActive(false); 
            }
        }
        // Only listeners saved in the Inspector are counted, so listeners added at runtime with
        // AddListener alone do not trigger the event.
        if (evento.GetPersistentEventCount() != 0) evento.Invoke();
    }
    #endregion 
}
