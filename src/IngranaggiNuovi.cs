/*
 * Drives a hand crank that turns a set of gears. While a touch holds the knob, OnKeep turns the
 * drag into knob tilt, a roll angle and a yaw. Update then reads how far the roll turned since the
 * last frame, spins each unblocked gear by that amount and clicks a tooth sound. Accelerometer
 * events also lean the knob while it is held. OnPress unblocks the gears and seeds their axes.
 * OnRelease blocks them again, resets the roll and the knob, and animates the knob collider back
 * to its size.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngranaggiNuovi : MonoBehaviour
{
    /// <summary>
    /// The roll's z change this frame, clamped and scaled. Update passes it to every free gear.
    /// </summary>
    private float deltaAngolo;
    private Vector3 vettoreAngolo;
    /// <summary>
    /// Stored on every Update, held or not, so it always holds the previous frame's roll.
    /// </summary>
    private Vector3 oldVettoreAngolo;

    /// <summary>
    /// Degrees turned since the last tooth click. Absolute values are summed, so turning either way
    /// clicks.
    /// </summary>
    private float timerDente;

    private bool tutorialTolto = false;
    
    [Header("Modificatore velocita manovella")]
    public float modificatoreVelocitaManovella = 1.5f;
    public float velocitaLerpRotazioneCamera;
    public float modificatoreInerzia = 0.5f;
    /// <summary>
    /// Degrees of crank per tooth click. It also scales how far OnKeep turns the roll.
    /// </summary>
    public float angoloDente = 9f;
    public float valoreAngoloMassimoFrame = 25f;

    [Header("Assegnazioni")]
    public Transform manopola;
    public Transizione istruzioni;
    public Transizione istruzioniManopola;
    public Transform roll;
    public Transform yaw;
    public Transform rotazioneMinimaYaw;
    public Transform rotazioneMassimaYaw;
    
    public Transform rotazioneMassimaRoll;
    public Transform rotazioneMinimaRoll; 
    public List<Ingranaggio> listaIngranaggi;

    /// <summary>
    /// The largest axis of the world scale, taken in Start. OnRelease animates the knob collider's
    /// radius back to it.
    /// </summary>
    private float dimensioneColliderIniziale;
    public CircleCollider2D colliderManopola;
    
    public ParticleSystem particelleBlocco;
    
    public AudioClip suonoDente;
    public AudioClip[] suoniClang;
    
    
    private bool preso = false;

    void Start()
    {
        dimensioneColliderIniziale = Mathf.Max(
            Mathf.Max(transform.lossyScale.x, transform.lossyScale.y),
            transform.lossyScale.z);

        foreach (Ingranaggio ingr in listaIngranaggi)
        {
            // Gears start blocked, so Update leaves them still until the knob is pressed.
            ingr.isBlocked = true;
        }
        ControllerGenerico.i.AccelerometroMosso.AddListener(AccelerometroMosso);
    }

    public void AccelerometroMosso(Vector3 accelerazione)
    {
        if (preso)
        {
            // Reads tocco, which OnPress sets together with preso.
            Vector3 direzionePresa = tocco.posizioneMondo - manopola.transform.position;
            Vector3 direzionePresaInizialeNormalizzata = tocco.posizioneMondo - tocco.posizioneMondoIniziale;
            Vector2 midAcc = new Vector2(direzionePresa.x, direzionePresa.z);
            Vector2 midPrec = new Vector2(direzionePresaInizialeNormalizzata.x, direzionePresaInizialeNormalizzata.z);
            float angoloTra = Vector2.SignedAngle(midAcc, midPrec);

            angoloTra = angoloTra / 360f;
            
            float vectorCameraAngle = Vector2.SignedAngle(midAcc, Vector2.up);

            Vector3 inclinazione = new Vector3(accelerazione.x * 0.6f, 0,
                (accelerazione.y));
            
            // Turns the tilt about Y by the grab direction's angle from up. For example, with an
            // angle of 90 and acceleration (1,0,0), the tilt (0.6,0,0) becomes (0,0,0.6).
            inclinazione = Quaternion.AngleAxis(-vectorCameraAngle,Vector3.up)*inclinazione;
            
            // Uses res_x and res_z, taken from the rotated tilt, so the knob leans with the tilt.
            res_x = inclinazione.x;
            res_z = inclinazione.z;
            // inclinazione.y is 0 from its construction, so the up vector's height is the fixed
            // 0.080. In the example above the knob points along (0,0.08,0.6).
            manopola.up = new Vector3(res_x, inclinazione.y * 1.8f + 0.080f, res_z);
            
            Debug.DrawRay(manopola.transform.position, inclinazione,Color.red,1f);
            Debug.DrawRay(Vector3.zero, -Vector3.forward, Color.red, 5);
            
            Debug.Log(angoloTra);
        }
    }

    /// <summary>
    /// While the knob is held, turns the free gears by the roll's change since the last frame (at
    /// most valoreAngoloMassimoFrame) and clicks a tooth every angoloDente degrees.
    /// </summary>
    void Update()
    {
        vettoreAngolo = roll.localEulerAngles;
        // Example: if the old z is 350 and the new z is 10, DeltaAngle gives 20, which is within
        // the clamp of 25, and multiplying by 1.5 gives 30. A 40° jump would instead be clamped to
        // 25 and give 37.5.
        deltaAngolo = Mathf.Clamp(Mathf.DeltaAngle(oldVettoreAngolo.z, vettoreAngolo.z), -valoreAngoloMassimoFrame, valoreAngoloMassimoFrame) * modificatoreVelocitaManovella;
        oldVettoreAngolo = vettoreAngolo;
        // The old angle is saved before this return, so the first held frame measures only that
        // frame's turn.
        if (!preso) return;

        foreach (Ingranaggio ingr in listaIngranaggi)
            if (!ingr.isBlocked) ingr.Gira(deltaAngolo);

        timerDente += Mathf.Abs(deltaAngolo);
        if (timerDente >= angoloDente)
        {
            // The timer is reset to 0 instead of being reduced by one tooth, so there is at most
            // one click per frame and the rest is dropped. With angoloDente 9, a 30° frame gives a
            // single click.
            timerDente = 0;
            AudioManager.Instance.Play(suonoDente);
        }
    }
    
    /// <summary>
    /// The touch saved in OnPress. AccelerometroMosso reads its positions while preso is true.
    /// </summary>
    private Tocco tocco;
    public void OnPress(Tocco tocco)
    {
        preso = true;
        this.OnKeep(tocco);
        this.tocco = tocco;
        RuotazioniLibere.countMaxIngranaggi++;
        tutorialTolto = false;
        
        foreach (Ingranaggio ingr in listaIngranaggi)
        {
            ingr.isBlocked = false;
            // Each gear's axis points from the gear to this object. currentAngle is the gear's
            // direzione, with x,y taken as x,z, measured from world right about that axis, and
            // lastFrameAxyAngle is seeded with the same value.
            ingr.axis = (this.transform.position - ingr.transform.position).normalized;
            ingr.currentAngle = Vector3.SignedAngle(Vector3.right.normalized, 
                new Vector3(ingr.direzione.x, 0, ingr.direzione.y), 
                ingr.axis);
            ingr.lastFrameAxyAngle = ingr.currentAngle;
        }
    }

    private float res_x;
    private float res_z;

    /// <summary>
    /// angoloTra is the signed angle on the XZ plane between grab-from-knob and grab-from-start. It
    /// sets the knob's z and drives the roll. The grab's pitch about X places the knob's x between
    /// the two roll bounds.
    /// </summary>
    public void OnKeep(Tocco tocco)
    {
        Camera cam = ControllerGenerico.i.cameraMain;

        Vector3 direzionePresa = tocco.posizioneMondo - manopola.transform.position;
        Vector3 direzionePresaInizialeNormalizzata = tocco.posizioneMondo - tocco.posizioneMondoIniziale;
        Vector2 midAcc = new Vector2(direzionePresa.x, direzionePresa.z);
        Vector2 midPrec = new Vector2(direzionePresaInizialeNormalizzata.x, direzionePresaInizialeNormalizzata.z);
        float angoloTra = Vector2.SignedAngle(midAcc, midPrec);
        float angoloManopola = Vector3.SignedAngle(Vector3.forward, new Vector3(0, direzionePresa.y, direzionePresa.z), Vector3.right);
        Debug.Log(angoloTra);
        manopola.localEulerAngles =
            new Vector3(
                Mathf.Lerp(rotazioneMassimaRoll.localEulerAngles.x,
                    rotazioneMinimaRoll.localEulerAngles.x,
                    -angoloManopola / 90f),
                0,
                angoloTra);
        // Example: with angoloTra 45, angoloDente 9 and mod_velocitaRotazione 1, the roll z is
        // 45/90*9*-1 = -4.5. Update reads this change.
        roll.localEulerAngles = new Vector3(roll.localEulerAngles.x, roll.localEulerAngles.y,
            (angoloTra / 90) * angoloDente * -RuotazioniLibere.i.mod_velocitaRotazione);

        float yawAngle = Vector3.SignedAngle(new Vector3(direzionePresaInizialeNormalizzata.x, 0, direzionePresaInizialeNormalizzata.z), new Vector3(direzionePresa.x, 0, direzionePresa.z), cam.transform.up);
        // Only a negative yawAngle moves the yaw. A yawAngle of -45 gives 0.5, halfway between the
        // bounds, and any positive angle gives 0, the minimum.
        float valoreLerpYaw = Mathf.Lerp(0, 1, -yawAngle / 90); 

        float valueYaw = Mathf.Lerp(rotazioneMinimaYaw.transform.localEulerAngles.y, rotazioneMassimaYaw.transform.localEulerAngles.y, valoreLerpYaw);

        yaw.transform.localEulerAngles = new Vector3(rotazioneMassimaYaw.transform.localEulerAngles.x,
            valueYaw, rotazioneMassimaYaw.transform.localEulerAngles.z);
    }
    
    public void OnRelease(Tocco tocco)
    {
        preso = false;
        RuotazioniLibere.i.RimozioneIngranaggi();
        
        foreach (Ingranaggio ingr in listaIngranaggi)
            ingr.isBlocked = true;
        
        manopola.localEulerAngles =
            new Vector3(rotazioneMassimaRoll.localEulerAngles.x,0,0);
        // Update will see this jump back to 0 as a turn, but preso is already false and the gears
        // are blocked, so none of them move.
        roll.localEulerAngles =
            new Vector3(roll.localEulerAngles.x, roll.localEulerAngles.y,0);

        // Grows or shrinks the collider radius from its current value to
        // dimensioneColliderIniziale over 0.5 seconds.
        StartCoroutine(Utility.CambiaFloatOverTime(0.5f, valore => colliderManopola.radius = valore,
            colliderManopola.radius, dimensioneColliderIniziale));
    }
    
    
    public void OnPressBlocco(Tocco tocco)
    {
        // Emits a burst of 10 particles where the touch hit.
        particelleBlocco.transform.position = tocco.posizioneMondo;
        particelleBlocco.Emit(10);
    }
}
