/*
 * Animates a click pen that switches between an up rest and a down rest. A press moves the movable
 * part into tension, and a release or pointer exit moves it to the rest opposite the one it was
 * pressed from. iTween tweens every move. The isReleasing flag and the particles are cleared once
 * the move back to the down rest has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class PenClick : MonoBehaviour
{
    public enum StatoPenna { RiposoSu, RiposoGiu, Tensione }

    public GameObject parteMovibile;
    public StatoPenna statoPenna;
    public AnimationCurve curvaAnimazioneRitorno;
    public AnimationCurve curvaAnimazionePressione;
    public float tempoRitorno, tempoPressione;
    public Transform posizioneRiposoSu;
    public Transform posizioneRiposoGiu;
    public Transform posizioneTensione;
    public AudioClip[] suoniPressione;
    public AudioClip[] suoniRilascio;
    public ParticleSystem particelle;
    public Text scrittaClick;
    public bool isPressing;
    public bool isReleasing;
    public TrailRenderer inchiostro;

    private int click;
    /// <summary>The rest the pen was in when pressed: the release clicks it to the other one.</summary>
    private StatoPenna statoPrimaDellaPressione;

    public void OnPress()
    {
        // The counter goes up on every press, even one that arrives while a press is already held.
        scrittaClick.text = (++click).ToString();
        PremiPenna();

        if (statoPenna == StatoPenna.Tensione)
            isReleasing = true;
    }

    public void OnRelease()
    {
        LasciaPenna();

        // isReleasing stays true until tempoRitorno seconds later, when the RiposoGiu branch of
        // CambiaStatoPenna clears it.
        if (statoPenna == StatoPenna.RiposoGiu)
            isReleasing = true;
    }

    /// <summary>
    /// Same as OnRelease, so dragging off the pen while it is held still completes the click.
    /// </summary>
    public void OnExit()
    {
        LasciaPenna();

        if (statoPenna == StatoPenna.RiposoGiu)
            isReleasing = true;
    }

    private void LasciaPenna()
    {
        // Without a pending press there is nothing to release, so repeated release or exit events
        // do nothing.
        if (!isPressing)
            return;

        // Toggles against the saved rest: a press from RiposoSu ends in RiposoGiu, and any other
        // saved state ends in RiposoSu.
        CambiaStatoPenna(statoPrimaDellaPressione == StatoPenna.RiposoGiu ? StatoPenna.RiposoSu : StatoPenna.RiposoGiu);
        isPressing = false;
    }

    private void PremiPenna()
    {
        // Skipping a second press keeps statoPrimaDellaPressione from being overwritten with
        // Tensione, which would break the toggle.
        if (isPressing)
            return;

        statoPrimaDellaPressione = statoPenna;
        CambiaStatoPenna(StatoPenna.Tensione);
        isPressing = true;
    }

    private void CambiaStatoPenna(StatoPenna stato)
    {
        statoPenna = stato;
        switch (statoPenna)
        {
            case StatoPenna.RiposoSu:
                iTween.MoveTo(parteMovibile, iTween.Hash("position", posizioneRiposoSu.position, "time", tempoRitorno, "easetype", curvaAnimazioneRitorno));
                break;
            case StatoPenna.RiposoGiu:
                iTween.MoveTo(parteMovibile, iTween.Hash("position", posizioneRiposoGiu.position, "time", tempoRitorno, "easetype", curvaAnimazioneRitorno));
                // The delay matches the move time, so particles stop just as the part reaches the
                // down rest.
                this.WaitAndDoAction(tempoRitorno, () =>
                {
                    isReleasing = false;
                    particelle.Stop();
                });
                break;
            case StatoPenna.Tensione:
                iTween.MoveTo(parteMovibile, iTween.Hash("position", posizioneTensione.position, "time", tempoPressione, "easetype", curvaAnimazionePressione));
                break;
        }
    }
}
