/*
 * On wake-up, takes the device RAM in megabytes (or ramDebug when usaRamDebug is set) and fires
 * the callback of each listed event whose inclusive range contains it; ranges may overlap, so
 * several callbacks can run. OnValidate marks each event with its index and whether it is first or
 * last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;

public class RamPerformanceChecker : MonoBehaviour
{
    [Header("DEBUG")] 
    public bool usaRamDebug;
    [EnableIf(nameof(usaRamDebug), true)] public int ramDebug;
    
    public List<EventoRamPerformance> listaEventiRam;
    
    void Awake()
    {
        // Sets the first/last flags in builds too, since Unity calls OnValidate only in the
        // editor.
        OnValidate();
        
        int ram = usaRamDebug ? ramDebug : SystemInfo.systemMemorySize;
        for (int i = 0; i < listaEventiRam.Count; i++)
        {
            var evento = listaEventiRam[i];

            // Both bounds are inclusive: with 4096, an event 2048–4096 fires, one 4097–8192
            // doesn't.
            if (ram < evento.ramMinima) continue;
            
            if (ram > evento.ramMassima) continue;

            evento.callback?.Invoke();
        }
    }

    private void OnValidate()
    {
        // Index of the last entry: with 3 events it is 2, so only index 2 gets isUltimo.
        int numeroEventi = listaEventiRam.Count - 1;
        for (int i = 0; i < listaEventiRam.Count; i++)
        {
            var evento = listaEventiRam[i];
            evento.Riordina(i, numeroEventi);
        }
    }
    
    [Serializable]
    public class EventoRamPerformance
    {
        [SerializeField] [HeaderStackable("EVENTI")] bool inspector_header_16;

        [EnableIf(nameof(inspector_header_16), true)] public int ramMinima;
        [EnableIf(nameof(inspector_header_16), true)] public int ramMassima;

        public UnityEvent callback;
        
        int indiceEvento;
        int numeroEventi;
        
        bool isPrimo;
        public bool IsPrimo() => isPrimo;
        
        bool isUltimo;
        public bool IsUltimo() => isUltimo;
        
        public void Riordina(int indice, int numeroEventi)
        {
            indiceEvento = indice;
            this.numeroEventi = numeroEventi;
            isPrimo = indice == 0;
            isUltimo = indice == numeroEventi;
        }
    }
}
