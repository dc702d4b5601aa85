/*
 * Counts whole days to a target date held as a day/month/year string and shows one of three UI
 * blocks. Scrivi runs on Start and on every inspector change, parses the string, writes the count
 * and activates one block. Inside the giorniInCuiTenereNotifica window it shows the "coming" block
 * with giorniDaAggiungere when that is positive, otherwise the notification block; outside the
 * window it shows the countdown block. Any exception leaves giorniMancanti at 0 and the blocks as
 * they were.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ContatoreGiorni : MonoBehaviour
{
    private void Start()
    {
        this.Scrivi();
    }

    private void Scrivi()
    {
        try
        {
            // Parts are read as day, then month, then year; fewer than three parts throws, and the
            // catch handles it.
            int giornoAggiornamento = int.Parse(this.dataProssimoAggiornamento.Split(new char[] { '/' })[0]);
            int meseAggiornamento = int.Parse(this.dataProssimoAggiornamento.Split(new char[] { '/' })[1]);
            int annoAggiornamento = int.Parse(this.dataProssimoAggiornamento.Split(new char[] { '/' })[2]);
            // A day past the month's length throws here too, although giorno's range allows up to
            // 31 for any month.
            DateTime dataAggiornamento = new DateTime(annoAggiornamento, meseAggiornamento, giornoAggiornamento);
            // The days from now to the date; the notice window only picks the block below.
            DateTime adesso = DateTime.Now;
            // The cast truncates toward zero: 2.7 days gives 2, and -0.5 gives 0.
            this.giorniMancanti = (int)(dataAggiornamento - adesso).TotalDays;
            // At zero or below, less than a day is left.
            if (this.giorniMancanti <= 0)
            {
                // Runs before the text is written, so a failure here leaves the display unchanged.
                UnityEngine.Object.FindObjectOfType<ScriptDataNow>().SetDataNow();
            }
            this.scrittaGiorniUnita.text = this.giorniMancanti.ToString();
            // With window 7, 3 days left and 5 to add, the coming block shows 5 and 3; negative
            // counts also fall inside the window.
            if (this.giorniDaAggiungere > 0 && this.giorniMancanti < this.giorniInCuiTenereNotifica)
            {
                this.scrittaGiorniDecine.text = this.giorniDaAggiungere.ToString();
                // All three blocks are cleared first so exactly one ends up active.
                this.DisattivaBlocchiUI();
                this.UI_BloccoNewToyIsComing.SetActive(true);
            }
            else if (this.giorniMancanti < this.giorniInCuiTenereNotifica)
            {
                this.DisattivaBlocchiUI();
                this.UI_BloccoNotificaNewToy.SetActive(true);
            }
            else
            {
                this.DisattivaBlocchiUI();
                this.UI_BloccoGiorniMancanti.SetActive(true);
            }
        }
        catch (Exception)
        {
            // Only the number is reset; the text and blocks keep their previous state.
            this.giorniMancanti = 0;
        }
    }

    private void DisattivaBlocchiUI()
    {
        this.UI_BloccoGiorniMancanti.SetActive(false);
        this.UI_BloccoNotificaNewToy.SetActive(false);
        this.UI_BloccoNewToyIsComing.SetActive(false);
    }

    private void CombinaData()
    {
        // Builds the string in the same day/month/year order that Scrivi parses, with the month
        // enum written as its number.
        this.dataProssimoAggiornamento = string.Concat(new string[]
        {
            this.giorno.ToString(),
            "/",
            ((int)this.mese).ToString(),
            "/",
            this.anno.ToString()
        });
    }

    private void OnValidate()
    {
        this.Scrivi();
    }

    [SerializeField]
    private bool inspector_header_10;

    [Range(1f, 31f)]
    public int giorno = 1;

    public Mese mese;

    public int anno = 2024;

    [SerializeField]
    private bool inspector_spaceAttribute_15;

    [ReadOnly]
    public string dataProssimoAggiornamento;

    public int giorniDaAggiungere;

    public int giorniInCuiTenereNotifica;

    [Header("Blocco Giorni Mancanti")]
    public GameObject UI_BloccoGiorniMancanti;

    public GameObject UI_BloccoNotificaNewToy;

    public GameObject UI_BloccoNewToyIsComing;

    public Text scrittaGiorniDecine;

    public Text scrittaGiorniUnita;

    [ReadOnly]
    public int giorniMancanti;

    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_20;

    [ButtonInspector]
    [SerializeField]
    private bool inspecto2r_bottone_20;
}
