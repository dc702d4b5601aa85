/*
 * Shows a label's text in one language, chosen from a list of language, text and resize entries.
 * At runtime Start reads the language from GameManager, or the system language when there is none.
 * Traduci then writes the matching entry to a TextMeshProUGUI or, failing that, to the Scritta
 * component. The list comes from either the global StringaTradotta or the assigned asset, and is
 * loaded only when it is empty. Debug mode keeps an inspector-edited copy of the list and a fixed
 * language.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class Traduzione_UI : MonoBehaviour
{
    [Header("MODALITA' DEBUG")] [OnValueChanged(nameof(CambiaValoreDebug))] public bool debug = false;
    [EnableIf(nameof(debug))] [Tooltip("Lingua obbligatoria da impostare")] public SystemLanguage lingua;
    [SerializeField] [ButtonInspector(nameof(PopolaLista))] private bool inspector_bottone_44;
    [Header("TRADUZIONE")] [ToggleSinistra]
    public bool usaStringaGlobale = true; // true = ignora i valori della stringaTradotta e usa la stringa globale degli scriptableObject
    [NoLabel] [EnableIf(nameof(usaStringaGlobale))] public StringaTradotta assetTraduzione;
    [SerializeField] [Space] [EnableIf(nameof(debug))] [HeaderStackable("stringhe in inspector")] private bool inspector_header_52 = false;
    [Serializable] public class ListaTraduzioni { [Reordable] public Traduzione[] listaElementi; }
    [EnableIf(nameof(debug))] public ListaTraduzioni listaTraduzioni;
    private Scritta scritta;

    /// <summary>
    /// Translates the label with this string's texts instead.
    /// </summary>
    public StringaTradotta testo
    {
        set
        {
            assetTraduzione = value;
            // Clearing the global flag makes later reloads read from this asset instead of the
            // global string.
            usaStringaGlobale = false;
            // Filling the list here keeps it non-empty, so Traduci uses these entries without
            // reloading.
            listaTraduzioni.listaElementi = value.listaTraduzioni;
            PrendiReferences();
            Traduci();
        }
    }

    void Start()
    {
        // In debug mode nothing runs at start, so lingua keeps its inspector value and the text
        // stays as set in the editor.
        if (debug) return;
        PrendiReferences();
        Traduci();
    }

    private void PrendiReferences()
    {
        scritta = GetComponent<Scritta>();
        // Outside debug the label shows the game's language.
        lingua = GameManager.Instance != null ? GameManager.Instance.linguaScelta : Application.systemLanguage;
    }

    private void SetScritta(string testo, int resize)
    {
        TextMeshProUGUI tmproUGUI = GetComponent<TextMeshProUGUI>();
        // A TextMeshProUGUI on the same object takes precedence and ignores resize. Otherwise the
        // Scritta found by PrendiReferences is used, so that method must run first.
        if (tmproUGUI)
            tmproUGUI.text = testo;
        else
            scritta.SetTesto(testo, resize);
    }

    [ContextMenu(nameof(Traduci))]
    public void Traduci()
    {
        // Only an empty list triggers loading, so an edited debug list is used as is.
        if (listaTraduzioni.listaElementi.Length == 0)
            CaricalistaTraduzioniDaAsset();

        foreach (Traduzione traduzione in listaTraduzioni.listaElementi)
        {
            // Every match is applied in order, so with duplicate languages the last one wins. With
            // no match the text is left unchanged.
            if (traduzione.lingua == lingua)
                SetScritta(traduzione.testo, traduzione.resize);
        }
    }

    private void CaricalistaTraduzioniDaAsset()
    {
        if (usaStringaGlobale)
        {
            listaTraduzioni.listaElementi = StringaTradotta.globale.listaTraduzioni;
        }
        else
        {
            listaTraduzioni.listaElementi = assetTraduzione.listaTraduzioni;
        }
    }

    private void Reset()
    {
        PopolaLista();
    }

    private void PopolaLista()
    {
        if (StringaTradotta.globale == null) { Debug.LogWarning("non esiste stringa globale"); return; }
        // With the global source chosen, a different local asset stops the copy with a warning and
        // leaves debug as it was.
        if (usaStringaGlobale && assetTraduzione && StringaTradotta.globale != assetTraduzione) { Debug.LogWarning("Ip stringa locale diversa da globale"); return; }
        if (!debug) { Debug.Log("Si entra in modalita debug per modificare le stringhe"); debug = true; }
        StringaTradotta stringa = StringaTradotta.globale;
        if (usaStringaGlobale) stringa = StringaTradotta.globale;
        else stringa = assetTraduzione;

        // Entries are copied into new Traduzione objects, so inspector edits change the copy, not
        // the asset.
        listaTraduzioni.listaElementi = new Traduzione[stringa.listaTraduzioni.Length];

        for (int elemento = 0; elemento < stringa.listaTraduzioni.Length; elemento++)
        {
            string testo = stringa.listaTraduzioni[elemento].testo;
            SystemLanguage linguaAttuale = stringa.listaTraduzioni[elemento].lingua;
            int resize = stringa.listaTraduzioni[elemento].resize;
            Traduzione traduzione = listaTraduzioni.listaElementi[elemento] = new Traduzione(linguaAttuale, resize, testo);
        }
    }

    private void CambiaValoreDebug()
    {
        // Leaving debug replaces the edited copy with the source's array.
        if (!debug)
            CaricalistaTraduzioniDaAsset();
    }
}
