/*
 * Runs a lawn-cutting level. It generates rows of grass blades between two corner transforms and
 * cuts the blades in the row under the shears by removing their joints. The level ends once every
 * blade is cut, or once the container holds as many children as there are blades. Muovi, called
 * with a Tocco, raycasts from the shears, sets the cutting flag and counts blades and points;
 * Update turns that flag into speaker volume and refreshes the score. ResetPratoCoroutine either
 * hands the finish to ControllerPrato or returns the camera and regenerates the lawn, and Emetti
 * places and restarts the grass particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TagliaErba : MonoBehaviour
{
    public Transform cesoie;
    public Transform mesh;
    public float damping;
    public GameObject prefab;
    public Transform containerFili;
    public Transform angoloAltoSx;
    public Transform angoloBassoDx;
    public float gapTraRighe;
    public float distanzaTraFili;
    public GameObject[] fili;
    public int filiTagliati;
    public Transform[] ruote;
    public ParticleSystem particelleErba;
    public AudioSource altoparlante;
    public float volumeMinimo;
    public float volumeMassimo;
    public TextMesh scrittaPunti;

    float metriTagliati = 0;
    float timerUpdateScritta = 0;
    float intervalloUpdateScritta = 1;
    public bool inizializzato = false;
    public Transform posizioneCameraFinale;
    public Transform posizioneCameraIniziale;
    public Transform telecamera;
    ControllerPrato controller;
    bool isCutting;
    float timerIsCutting;
    float timerVibrazione;
    float deltaTime;
    int numeroFili;
    bool containerPieno;

    void Start()
    {
        // Start either generates a lawn or, when inizializzato is already set, adopts every object
        // tagged filo as the blade set and makes their rigidbodies non-kinematic.
        controller = FindObjectOfType<ControllerPrato>();
        if (!inizializzato)
        {
            StartCoroutine("GeneraPratoCoroutine");
        }
        else
        {
            GameObject[] filiDaMuovere = GameObject.FindGameObjectsWithTag("filo");
            fili = new GameObject[filiDaMuovere.Length];
            for (int i=0; i < filiDaMuovere.Length; i++)
            {
                fili[i] = filiDaMuovere[i];
                fili[i].GetComponent<Rigidbody>().isKinematic = false;
            }
            numeroFili = fili.Length;
            mesh.GetComponent<MeshCollider>().enabled = true;
        }
      
    }
    [ContextMenu("Genera Prato")]
    public void GeneraPrato()
    {
        StartCoroutine("GeneraPratoCoroutine");
    }
    /// <summary>
    /// Has no yield besides the early exit, so the whole generation runs within the StartCoroutine
    /// call. fili must arrive with its length already set, since that length is the number of row
    /// slots.
    /// </summary>
    IEnumerator GeneraPratoCoroutine()
    {
        if (!inizializzato)
        {
            if (fili.Length == 0)
            {
                Debug.LogError("fili non settati");
                yield break;
            }
            
            GameObject[] senzaRumbleTRUE = GameObject.FindGameObjectsWithTag("NoBarrel");
            GameObject[] senzaRumbleFALSE = GameObject.FindGameObjectsWithTag("Barrel");
            
            // Rows start one gap past the lower corner's z. With that z at 0, the upper corner's z
            // at 3, a gap of 1 and ten slots, rows land at z 1, 2 and 3, and fili is cut to three.
            float position = angoloBassoDx.position.z;
            numeroFili = fili.Length;
            // One row per slot; rows step by gapTraRighe from the lower corner and stop at the
            // upper corner, dropping later slots.
            for (int indexFili = 0; indexFili < fili.Length; indexFili++)
            {
                if (position < angoloAltoSx.position.z)
                {
                    position += gapTraRighe;
                    // Both boxes test only layer 17, and colliders in them are disabled unless
                    // tagged Decosuppo. The first box lies along the row, with an x half-size of
                    // half the corners' x difference (upper-left minus lower-right) plus 0.9. The
                    // second is centred with the row value on x.
                    Collider[] colli = Physics.OverlapBox(new Vector3(mesh.position.x, mesh.position.y + 2f, position), new Vector3(((angoloAltoSx.position.x - angoloBassoDx.position.x) / 2) + 0.9f, 2f, 1.5f), Quaternion.identity, 1 << 17);
                    foreach (var item in colli)
                    {
                        if (item.tag != "Decosuppo")
                        {
                            item.enabled = false;
                        }
                    }
                    colli = Physics.OverlapBox(new Vector3(position, mesh.position.y + 2f, mesh.position.z), new Vector3(1.2f, 2f, ((angoloAltoSx.position.x - angoloBassoDx.position.x) / 2) + 0.7f), Quaternion.identity, 1 << 17);
                    foreach (var item in colli)
                    {
                        if (item.tag != "Decosuppo")
                        {
                            item.enabled = false;
                        }
                    }
                }
                else
                {
                    // Unfilled slots are dropped and the setup below still runs.
                    System.Array.Resize(ref fili, indexFili);
                    break;
                }
                fili[indexFili] = Instantiate(prefab, new Vector3(angoloBassoDx.position.x, angoloBassoDx.position.y, position), Quaternion.Euler(Vector3.zero), mesh);
            }
            for (int i = 0; i < senzaRumbleFALSE.Length; i++)
            {
                senzaRumbleFALSE[i].GetComponent<SuonoInBaseAVelocita>().enabled = true;
            }
            foreach (var item in senzaRumbleTRUE)
            {
                item.GetComponent<AudioSource>().volume = 0;
                item.GetComponent<AudioSource>().pitch = 0;
                item.GetComponent<AudioSource>().mute = true;
            }
            // Recounted after a possible Array.Resize, so the end test compares against the rows
            // actually created.
            numeroFili = fili.Length;
            particelleErba.Play();
            altoparlante.loop = true;
            altoparlante.Play();
            inizializzato = true;
            mesh.GetComponent<MeshCollider>().enabled = true;
        }
    }
    public void Muovi(Tocco tocco)
    {
        bool aggiornaPunteggio = true;
        // Below volumeMinimo the pitch is set to volumeMinimo itself; otherwise it climbs by a
        // twentieth of the frame time on each call.
        if (altoparlante.volume < volumeMinimo)
            altoparlante.pitch = volumeMinimo;
        else
            altoparlante.pitch += Time.deltaTime/20f;
        // The ray grows with the volume, up to 0.9 extra at volumeMassimo, e.g. a reach of 2.45 at
        // half of volumeMassimo.
        float allungamentoRaggio = altoparlante.volume * (0.9f/volumeMassimo);

        RaycastHit hit;
        if (Physics.Raycast(cesoie.position, Vector3.up, out hit,2 + allungamentoRaggio, 1 << 17, QueryTriggerInteraction.Ignore))
        {
            isCutting = true;
            // A hit on a Barrel object replays its child animation, resumes its sound, pushes it
            // down with an impulse and turns each wheel about z by 7 times the frame time in
            // degrees.
            if (hit.collider.gameObject.gameObject.tag == "Barrel")
            {
                hit.transform.GetChild(0).GetComponent<Animation>().Rewind();
                hit.transform.GetChild(0).GetComponent<Animation>().Play();
                hit.collider.GetComponent<AudioSource>().UnPause();
                hit.collider.attachedRigidbody.AddForce(new Vector3(0, -0.25f,0), ForceMode.Impulse);
                foreach (var item in ruote)
                {
                    item.Rotate(new Vector3(0, 0, 7 * Time.deltaTime), Space.Self);
                }
                if (tocco.deltaPosizioneMondo.magnitude > 0.05f)
                {
                    Debug.Log("rilassa");
                }
                else
                {
                    Debug.Log("ritirao");
                }
            }
            else
            {
                cesoie.GetChild(0).GetComponent<Animation>().Play();
            }
            // Removing a blade's joint marks it cut, so each blade counts once in filiTagliati.
            // Only the row under the shears, within half a row's gap, is cut.
            foreach (var item in fili)
            {
                if (Mathf.Abs(item.transform.position.z - cesoie.position.z) > gapTraRighe / 2)
                    continue;
                if (item.GetComponent<ConfigurableJoint>() != null)
                {
                    Destroy(item.GetComponent<ConfigurableJoint>());
                    filiTagliati++;
                    // Points rise at most once per call, so cutting three blades in one call adds
                    // 3 to filiTagliati but 1 to metriTagliati.
                    if(aggiornaPunteggio)
                        metriTagliati += 1;
                    aggiornaPunteggio = false;
                }
            }
            if(filiTagliati == numeroFili)
            {
                Debug.Log("è finito");
                StartCoroutine("ResetPratoCoroutine");
            }
        }
        else
        {
            // A miss clears the flag that Update reads and restarts the particles as a non-looping
            // burst.
            isCutting = false;
            
            Emetti(false);
        }
    }
    void Update()
    {
        // Volume steps use the field deltaTime, which accumulates frame time and resets each
        // second, so the steps grow through each second. Half a second in, cutting adds 0.05 per
        // frame and idling removes 0.25.
        if (isCutting)
        {
            if (altoparlante.volume < volumeMassimo)
                altoparlante.volume += deltaTime / 10f;
            else
                altoparlante.volume = altoparlante.volume;
        }
        else
        {
            if (altoparlante.volume > volumeMinimo)
                altoparlante.volume -= deltaTime / 2f;
            else
                altoparlante.volume = volumeMinimo;
        }
      
        deltaTime += Time.deltaTime;
        if (deltaTime >= 1)
        {
            timerIsCutting -= Time.deltaTime;
            timerVibrazione -= Time.deltaTime;
            deltaTime = 0;
        }
        // Ends the level when the container comes to hold as many children as blades generated.
        bool pieno = containerFili.childCount == numeroFili;
        // containerPieno keeps the last frame's result, so the reset starts only on the frame the
        // count first matches.
        if (pieno && !containerPieno)
        {
            Debug.Log("è finito");
            StartCoroutine("ResetPratoCoroutine");
        }
        containerPieno = pieno;
        timerUpdateScritta -= Time.deltaTime;
        if (timerUpdateScritta <= 0)
        {
            scrittaPunti.text = "Punti totali: "+Mathf.Round(metriTagliati).ToString();
            timerUpdateScritta = intervalloUpdateScritta;
        }
    }
    public void ResetPrato()
    {
        StartCoroutine("ResetPratoCoroutine");
    }
    IEnumerator ResetPratoCoroutine()
    {
        // An enabled Prato or PratoStatico hands the finish to the controller. It records one more
        // win, moves the map camera to the final pose with an orthographic size taken from that
        // pose's height, and invokes the Mappa level end.
        if (GetComponent<Prato>() && GetComponent<Prato>().isActiveAndEnabled)
        {
            GetComponent<Prato>().numeroVittorie++;
            controller.mappaCameraAppono.transform.position = posizioneCameraFinale.position;
            controller.mappaCameraAppono.transform.rotation = posizioneCameraFinale.rotation;
            controller.mappaCameraAppono.orthographicSize = posizioneCameraFinale.position.y;
            controller.InvocaFineLivello("Mappa");
            controller.prato = null;
        }
        else
        {
            if (GetComponent<PratoStatico>() && GetComponent<PratoStatico>().isActiveAndEnabled)
            {
                GetComponent<PratoStatico>().numeroVittorie++;
                controller.mappaCameraAppono.transform.position = posizioneCameraFinale.position;
                controller.mappaCameraAppono.transform.rotation = posizioneCameraFinale.rotation;
                controller.mappaCameraAppono.orthographicSize = posizioneCameraFinale.position.y;
                controller.InvocaFineLivello("Mappa");
                controller.prato = null;
            }
            else
            {
                controller.fineLivello.transform.GetChild(1).GetComponent<Animation>().Rewind();
                controller.fineLivello.transform.GetChild(1).GetComponent<Animation>().Play();
                controller.mappaCameraAppono.orthographicSize = posizioneCameraFinale.position.y;
                
                // Each frame closes a frame-time fraction of the remaining gap, e.g. a sixtieth at
                // 60 fps, so the approach slows as it nears. Unity's Vector3 inequality is
                // approximate, so the loop ends once the position is within a tiny distance.
                while (controller.gameObject.transform.position != posizioneCameraIniziale.position)
                {
                    controller.gameObject.transform.position = Vector3.Lerp(controller.gameObject.transform.position, posizioneCameraIniziale.position, Time.deltaTime);
                    telecamera.rotation = Quaternion.Lerp(telecamera.rotation, posizioneCameraIniziale.rotation, Time.deltaTime/10);
                    yield return new WaitForEndOfFrame();
                }

                timerUpdateScritta = 0;
                metriTagliati = 0;
                controller.fineLivello.SetActive(false);
                // Destroy with its 0.05 s delay is queued on the old blades themselves, so
                // overwriting the fili entries during regeneration does not keep them alive.
                foreach (var item in fili)
                {
                    item.transform.rotation = Quaternion.Euler(0, 0, 0);
                    Destroy(item, 0.05f);
                }
                GetComponent<Prato>().nuova = true;
                // The lawn grows back: a new set of blades, none of them cut.
                filiTagliati = 0;
                inizializzato = false;
                // GeneraPrato reuses the current fili length as the slot count, so the new lawn
                // has at most as many rows as the old one.
                GeneraPrato();
            }
        }
    }
    /// <summary>
    /// Cuts the rows of blades within half a row's gap of posizione (the shears): each loses its
    /// joint and counts once, and the grass flies.
    /// </summary>
    public void TaglioErba(Vector3 posizione)
    {
        foreach (var filo in fili)
        {
            // Unlike Muovi, each cut blade here adds a point, destroyed entries are skipped and no
            // end-of-level check follows.
            if (filo == null || Mathf.Abs(filo.transform.position.z - posizione.z) > gapTraRighe / 2) continue;
            ConfigurableJoint giunto = filo.GetComponent<ConfigurableJoint>();
            if (giunto == null) continue;
            Destroy(giunto);
            filiTagliati++;
            metriTagliati += 1;
        }
        Emetti(true);
    }

    public void Emetti(bool val)
    {
        // Stopping before Play restarts the emission on each call. The shape sits at the shears'
        // position, offset by their first child's local y and by that child's local z minus 1.25,
        // and val decides whether the emission loops.
        particelleErba.gameObject.SetActive(true);
        particelleErba.Stop();
        var sho = particelleErba.shape;
        sho.position = new Vector3(cesoie.transform.position.x, cesoie.transform.position.y + cesoie.GetChild(0).localPosition.y, cesoie.transform.position.z + cesoie.GetChild(0).localPosition.z - 1.25f);
        var main = particelleErba.main;
        main.loop = val;
        particelleErba.Play();
    }
}
