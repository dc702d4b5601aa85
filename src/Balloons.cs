/*
 * Drives a pump-and-balloon toy: touches on the pump (ToccaPompa and LasciaPompa) set two flags,
 * and Update eases the pump and balloon blend-shape values from those flags each frame. A full
 * pump, or a full balloon once past the last colour, calls StaccaPalloncino, which moves to the
 * next colour and clears the press state. PompaCoroutine runs once per press, after
 * sogliaTempoPompa seconds, to play a pump clip and update the counter text. Colora eases the
 * shown emission colour toward the current target every frame.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Balloons : MonoBehaviour
{
    private void Start()
    {
        this.valorePompa = 0f;
        this.valorePalloncino = 0f;
        this.particelle.Stop();
        this.meshPompa.SetBlendShapeWeight(0, this.valorePompa);
        this.pallonciniScoppiati = 0;
        // Needs 1 <= numPalloncino < colori.Length: the shown colour starts at entry numPalloncino
        // and eases toward entry numPalloncino - 1.
        this.vecchioColore = this.colori[this.numPalloncino];
        this.colore = this.colori[this.numPalloncino - 1];
        this.meshPalloncino.SetBlendShapeWeight(0, this.valorePalloncino);
        this.scrittaPunti.text = "" + this.pallonciniScoppiati;
    }

    private void Update()
    {
        // Three speeds: a press in progress rises at velocitaPressionePompa, pumping alone rises
        // at velocitaSalitaPompa, and idle sinks at velocitaSgonfio. Lerp clamps its factor, so a
        // frame where Time.deltaTime * speed is 1 or more jumps straight to the target.
        if (this.pompaGiu)
        {
            this.valorePompa = Mathf.Lerp(this.valorePompa, 1f, Time.deltaTime * this.velocitaPressionePompa);
        }
        else if (this.isPumping)
        {
            this.valorePompa = Mathf.Lerp(this.valorePompa, 1f, Time.deltaTime * this.velocitaSalitaPompa);
        }
        else
        {
            this.valorePompa = Mathf.Lerp(this.valorePompa, 0f, Time.deltaTime * this.velocitaSgonfio);
        }
        this.meshPompa.SetBlendShapeWeight(0, this.valorePompa);
        // Past the last colour a balloon that fills up is emptied and detached again, each time
        // pushing numPalloncino further.
        if (this.numPalloncino >= this.colori.Length && this.valorePalloncino >= 1f)
        {
            this.valorePalloncino = 0f;
            this.StaccaPalloncino();
        }
        if (this.valorePompa >= 1f)
        {
            this.valorePompa = 0f;
            this.StaccaPalloncino();
        }
        // While the pump is worked the balloon fills toward 1; GonfiaPalloncino's increments take it there.
        if (this.isPumping)
        {
            this.valorePalloncino = Mathf.Lerp(this.valorePalloncino, 1f, Time.deltaTime * this.velocitaGonfio);
        }
        if (!this.pompaGiu && !this.isPumping && this.valorePalloncino > 0f)
        {
            this.valorePalloncino = Mathf.Lerp(this.valorePalloncino, 0f, Time.deltaTime * this.velocitaSgonfio);
        }
        // Blend-shape weight is the fill times 50, so a full balloon gives 50 and a fill of 0.4
        // gives 20.
        this.meshPalloncino.SetBlendShapeWeight(0, this.valorePalloncino * 50f);
        this.Colora();
    }

    public void ToccaPompa()
    {
        // Only the first touch of a press records the time and starts PompaCoroutine; later calls
        // while pompaGiu is set just pump more.
        if (!this.pompaGiu)
        {
            this.timerPompaGiu = Time.time;
            this.pompaGiu = true;
            base.StartCoroutine(this.PompaCoroutine());
        }
        this.isPumping = true;
        this.GonfiaPalloncino();
        // Example step: durataPompaggio 2 gives passoMassimo 0.5, and with deltaTime 0.02 and
        // velocitaPressionePompa 5 the factor 0.1 adds 0.05 to the pump value.
        float passoMassimo = 1f / this.durataPompaggio;
        this.valorePompa += Mathf.Lerp(0f, passoMassimo, Time.deltaTime * this.velocitaPressionePompa);
        this.particelle.Emit(1);
    }

    public void LasciaPompa()
    {
        // Puts the press start more than sogliaTempoPompa seconds in the past; pompaGiu stays set
        // until the coroutine or StaccaPalloncino clears it.
        this.timerPompaGiu = Time.time - (this.sogliaTempoPompa + 1f);
        this.isPumping = false;
    }

    private IEnumerator PompaCoroutine()
    {
        yield return new WaitForSeconds(this.sogliaTempoPompa);
        AudioSource sorgenteAudio = base.GetComponentInChildren<AudioSource>();
        // With no AudioSource among the children the press ends without sound or score change.
        if (sorgenteAudio == null)
        {
            this.pompaGiu = false;
            base.StopAllCoroutines();
        }
        else
        {
            double timerPompaGiu = (double)this.timerPompaGiu;
            double realtimeSinceStartup = (double)Time.realtimeSinceStartup;
            sorgenteAudio.transform.parent.position = Camera.main.transform.position;
            // suonoPompa needs at least one clip; Range(0, Length) picks any of its indices.
            sorgenteAudio.PlayOneShot(this.suonoPompa[UnityEngine.Random.Range(0, this.suonoPompa.Length)]);
            this.pallonciniScoppiati++;
            this.scrittaPunti.text = string.Concat(new object[]
            {
                "Pallocini Scoppiati: ",
                this.pallonciniScoppiati,
                "\nVolume suono",
                realtimeSinceStartup - timerPompaGiu
            });
            this.pompaGiu = false;
            // StopAllCoroutines stops every coroutine on this behaviour, this one included.
            base.StopAllCoroutines();
            yield break;
        }
        yield break;
    }

    public void GonfiaPalloncino()
    {
        this.valorePalloncino += 0.01f;
    }

    public void StaccaPalloncino()
    {
        // The burst sound plays only for a balloon inside the colour list that holds some air.
        if (this.numPalloncino < this.colori.Length && this.valorePalloncino > 0f)
        {
            AudioSource.PlayClipAtPoint(this.suonoEsplosione, base.transform.position);
        }
        this.numPalloncino++;
        // Target colour: an index at or past the end gives the last colour, zero or below gives
        // the first, otherwise colori[numPalloncino - 1]; with four colours, numPalloncino 3 picks
        // colori[2].
        this.colore = ((this.numPalloncino >= this.colori.Length) ? this.colori[this.colori.Length - 1] : ((this.numPalloncino <= 0) ? this.colori[0] : this.colori[this.numPalloncino - 1]));
        // Clearing the coroutine and pompaGiu lets the next touch start a fresh press.
        base.StopAllCoroutines();
        this.pompaGiu = false;
        this.Colora();
    }

    private void Colora()
    {
        // Called every frame, so the colour eases toward the target over a few frames.
        this.vecchioColore = Color.Lerp(this.vecchioColore, this.colore, Time.deltaTime * 7f);
        // Each of the renderer's materials gets the eased colour as _Emission.
        Material[] materials = this.meshPalloncino.materials;
        for (int i = 0; i < materials.Length; i++)
        {
            if ("Palloncino_mesh" + materials[i].name != null)
            {
                materials[i].SetColor("_Emission", this.vecchioColore);
            }
        }
    }

    public SkinnedMeshRenderer meshPompa;

    public SkinnedMeshRenderer meshPalloncino;

    public int numPalloncino;

    public float velocitaSalitaPompa;

    public float velocitaPressionePompa;

    public float durataPompaggio;

    public float velocitaSgonfio;

    public float velocitaGonfio;

    public float sogliaTempoPompa;

    public ParticleSystem particelle;

    public Color[] colori;

    public AudioClip[] suonoPompa;

    public AudioClip suonoEsplosione;

    public Text scrittaPunti;

    private int pallonciniScoppiati;

    private float valorePompa;

    private float valorePalloncino;

    /// <summary>
    /// isPumping is true only between ToccaPompa and LasciaPompa; pompaGiu marks a press from its
    /// first touch until the coroutine ends or a balloon is detached.
    /// </summary>
    private bool isPumping;

    private bool pompaGiu;

    private float timerPompaGiu;

    /// <summary>
    /// Colour currently shown, eased toward colore.
    /// </summary>
    private Color vecchioColore;

    private Color colore;
}
