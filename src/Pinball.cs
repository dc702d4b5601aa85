/*
 * Runs a touch-driven pinball table: held touches on each half of the screen drive the left or
 * right flipper hinge motor, balls are spawned at a spawner and respawned a second after being
 * lost, and a target jumps between preset positions when taken. Score changes update a text mesh
 * with a short pulse, and Tilt jitters the camera for a set number of frames. The flipper sound
 * and the pulse return are scheduled by method name with Invoke, so those names must stay in step
 * with the strings.
 */
using CalveNor.Shared.Utils;
using UnityEngine;

public class Pinball : MonoBehaviour
{
    public enum Braccio { Sx, Dx }

    public int punteggio;
    public TextMesh scrittaPunti;


    public HingeJoint2D braccioSx;
    public HingeJoint2D braccioDx;
    public float potenzaAlzata;
    public float potenzaRitorno;
    /// <summary>
    /// Template ball that SpawnaPallina copies; the template itself is never moved.
    /// </summary>
    public Transform pallina;
    public Rigidbody2D pallinaRigid;
    public Transform spawner;
    public Transform lineaMorte;
    public Transform telecamera;
    public float potenzaShake;
    public int frameShake;
    public Transform obiettivo;
    public Transform[] posizioniObiettivo;
    /// <summary>
    /// Index of the current target position; it starts at 0, so with two or more positions the
    /// first target never lands on position 0.
    /// </summary>
    private int indiceObiettivo;
    public ParticleSystem particelle;
    /// <summary>
    /// Camera rest position, recorded in Start and restored after each tilt.
    /// </summary>
    private Vector3 posTelecameraIniziale;

    public AudioClip suonoBumper;
    public AudioClip suonoMorte;
    public AudioClip suonoLancio;
    public AudioClip suonoShake;
    public AudioClip suonoObiettivo;
    public AudioClip suonoBraccio;
    public bool toccoSx;
    public bool toccoDx;

    private void Start()
    {
        CambioAspectRatio.CambioProporzioni();
        posTelecameraIniziale = telecamera.transform.position;
        SpawnaPallina();
        SpawnaObiettivo();
    }

    private void Update()
    {
        // A finger held on the left half of the screen raises the left flipper, on the right half
        // the right one.
        toccoSx = toccoDx = false;
        foreach (Touch touch in InputUtil.touches)
        {
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                continue;
            if (touch.position.x < Screen.width / 2f)
                toccoSx = true;
            else
                toccoDx = true;
        }

        // Braccio Sx
        if (toccoSx)
        {
            // Motors are only reassigned when the speed changes, so the flipper sound plays once
            // per press or release instead of every frame.
            if (braccioSx.motor.motorSpeed != potenzaAlzata)
                AlzaBraccio(Braccio.Sx);
        }
        else
        {
            if (braccioSx.motor.motorSpeed != -potenzaRitorno)
                AbbassaBraccio(Braccio.Sx);
        }

        // Braccio Dx
        if (toccoDx)
        {
            // The right flipper mirrors the left: it rises with negative speed and returns with
            // positive speed.
            if (braccioDx.motor.motorSpeed != -potenzaAlzata)
                AlzaBraccio(Braccio.Dx);
        }
        else
        {
            if (braccioDx.motor.motorSpeed != potenzaRitorno)
                AbbassaBraccio(Braccio.Dx);
        }
    }

    private void PlaySuonoBraccio()
    {
        if (suonoBraccio != null)
            AudioManager.Instance.Play(suonoBraccio);
    }

    public void AlzaBraccio(Braccio tipoBraccio)
    {
        if (tipoBraccio == Braccio.Dx)
        {
            braccioDx.useMotor = true;
            // A new JointMotor2D is built and assigned whole because the motor property returns a
            // copy of the struct.
            JointMotor2D motor = new JointMotor2D() { motorSpeed = -potenzaAlzata, maxMotorTorque = 10000 };
            braccioDx.motor = motor;
        }
        else if (tipoBraccio == Braccio.Sx)
        {
            braccioSx.useMotor = true;
            JointMotor2D motor = new JointMotor2D() { motorSpeed = potenzaAlzata, maxMotorTorque = 10000 };
            braccioSx.motor = motor;
        }

        // Called by name after 0.03 seconds.
        Invoke("PlaySuonoBraccio", 0.03f);
    }

    public void AbbassaBraccio(Braccio tipoBraccio)
    {
        if (tipoBraccio == Braccio.Dx)
        {
            braccioDx.useMotor = true;
            JointMotor2D motor = new JointMotor2D() { motorSpeed = potenzaRitorno, maxMotorTorque = 10000 };
            braccioDx.motor = motor;
        }
        else if (tipoBraccio == Braccio.Sx)
        {
            braccioSx.useMotor = true;
            JointMotor2D motor = new JointMotor2D() { motorSpeed = -potenzaRitorno, maxMotorTorque = 10000 };
            braccioSx.motor = motor;
        }

        Invoke("PlaySuonoBraccio", 0.03f);
    }

    public void Perdi()
    {
        if (suonoMorte != null)
            AudioManager.Instance.Play(suonoMorte);

        // The next ball arrives one second later; the lost ball itself is not removed here.
        Invoke("SpawnaPallina", 1f);
    }

    public void SpawnaPallina()
    {
        // Every call adds a new ball, so two calls in quick succession put two balls in play.
        GameObject palla = Instantiate(pallina.gameObject, spawner.position, Quaternion.identity);

        if (suonoLancio != null)
            AudioManager.Instance.Play(suonoLancio);

        // Wires the copy to the death line and to this table; the copy needs a PallinaPinball
        // component, otherwise GetComponent returns null here.
        palla.GetComponent<PallinaPinball>().lineaMorte = lineaMorte;
        palla.GetComponent<PallinaPinball>().pinball = this;
    }

    public void AddPunti(int punti)
    {
        // Points only count while the interface leaves the toys their touches, for example not
        // during the reset overlay.
        if (!UiManager.Instance.CantTouch)
        {
            punteggio += punti;
            scrittaPunti.text = punteggio + "";

            AnimazioneScritta();
        }
    }

    public void TogliPunti(int punti)
    {
        // Unlike AddPunti, subtraction ignores the touch guard, has no pulse and can take the
        // score below zero.
        punteggio -= punti;
        scrittaPunti.text = punteggio + "";
    }

    private void AnimazioneScritta()
    {
        // Grows the text to 1.5 over 0.1 seconds, then AnimazioneScrittaTorna shrinks it back over
        // 0.2.
        iTween.ScaleTo(scrittaPunti.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.1f);
        Invoke("AnimazioneScrittaTorna", 0.1f);
    }

    private void AnimazioneScrittaTorna()
    {
        iTween.ScaleTo(scrittaPunti.gameObject, new Vector3(1, 1, 1), 0.2f);
    }

    public void Tilt()
    {
        StartCoroutine(TiltCoroutine());
    }

    System.Collections.IEnumerator TiltCoroutine()
    {
        for (int i = 0; i < frameShake; i++)
        {
            // One random offset per frame within plus or minus potenzaShake on x and y, keeping z;
            // overlapping tilts each end by restoring the rest position.
            telecamera.transform.position = new Vector3(Random.Range(posTelecameraIniziale.x - potenzaShake, posTelecameraIniziale.x + potenzaShake), Random.Range(posTelecameraIniziale.y - potenzaShake, posTelecameraIniziale.y + potenzaShake), posTelecameraIniziale.z);
            yield return new WaitForEndOfFrame();
        }

        telecamera.transform.position = posTelecameraIniziale;
    }

    public void PrendiObiettivo()
    {
        if (suonoObiettivo != null)
            AudioManager.Instance.Play(suonoObiettivo);

        particelle.transform.position = obiettivo.position;
        particelle.Play();

        SpawnaObiettivo();
    }

    public void SpawnaObiettivo()
    {
        // Needs at least one position; with exactly one, the target stays there and
        // indiceObiettivo is left unchanged.
        if (posizioniObiettivo.Length <= 1)
        {
            obiettivo.position = posizioniObiettivo[0].position;
        }
        else
        {
            int indice;
            // Redraws until the index differs from the current one. Example with three positions
            // and current index 1: draws of 1 repeat, and the first 0 or 2 is kept.
            do
            {
                indice = Random.Range(0, posizioniObiettivo.Length);
            } while (indice == indiceObiettivo);

            indiceObiettivo = indice;
            obiettivo.position = posizioniObiettivo[indice].position;
        }
    }
}
