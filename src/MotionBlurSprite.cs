/*
 * Fakes motion blur for a sprite with samples minus one copies kept in a child container. On each
 * frame that passes the speed test, each copy takes its predecessor's pose and sorting order, and
 * the first copy takes last frame's pose. Each copy runs a fade coroutine that lowers its alpha
 * frame by frame, and a shift cancels it so Update can start it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MotionBlurSprite : MonoBehaviour
{
    [HideInInspector] public float tempoScia;
    [Range(1, 10)] public int samples;
    public bool velocitaMinima;
    [EnableIf("velocitaMinima", true)] public float sogliaVelocitaMinima;
    private SpriteRenderer spriteRenderer;
    private Sprite sprite;
    private Transform trans;
    private GameObject spriteContainerObj;
    private Transform spriteContainer;

    private GameObject[] samplesObj;
    private SpriteRenderer[] samplesSprite;
    private Transform[] samplesTrans;

    private Vector3 posizioneVecchia;
    private Quaternion rotazioneVecchia;
    private Vector3 scalaVecchia;

    private bool[] isFading;
    private Coroutine[] coroutines;


    private void Start()
    {
        // With samples 5 and tempoScia 1, tempoScia becomes 0.25, one share per trailing copy.
        tempoScia /= samples - 1;

        spriteRenderer = GetComponent<SpriteRenderer>();
        sprite = spriteRenderer.sprite;
        trans = transform;


        spriteContainerObj = new GameObject(trans.name + "'s Sprite Container");
        spriteContainer = spriteContainerObj.transform;
        spriteContainer.parent = trans;

        // One copy fewer than samples, since the live sprite counts as the first sample; samples 1
        // gives empty arrays and no trail.
        samplesObj = new GameObject[samples - 1];
        samplesSprite = new SpriteRenderer[samples - 1];
        samplesTrans = new Transform[samples - 1];

        isFading = new bool[samples - 1];
        coroutines = new Coroutine[samples - 1];

        for (int i = 0; i < samples - 1; i++)
        {
            samplesObj[i] = new GameObject(spriteContainer.name + " Sample " + (i + 1));
            samplesSprite[i] = samplesObj[i].AddComponent<SpriteRenderer>();
            samplesSprite[i].sprite = sprite;
            samplesTrans[i] = samplesObj[i].transform;
            samplesTrans[i].parent = spriteContainer;
        }
    }

    private void Update()
    {
        // With velocitaMinima off the trail always shifts; with it on, only when x or z of the
        // controller's velocita is at least the threshold in size, e.g. threshold 2 passes x -3
        // but not x 1.5 with z 1.
        if (!velocitaMinima || TopDownRigidbodyController.instance.grigliatore.velocita.x >= sogliaVelocitaMinima || TopDownRigidbodyController.instance.grigliatore.velocita.x <= -sogliaVelocitaMinima || TopDownRigidbodyController.instance.grigliatore.velocita.z >= sogliaVelocitaMinima || TopDownRigidbodyController.instance.grigliatore.velocita.z <= -sogliaVelocitaMinima)
        {
            // Walking from the last copy to the first lets each copy read its predecessor before
            // that one is overwritten.
            for (int i = samples - 1; i >= 1; i--)
            {

                if (i > 1)
                    samplesTrans[i - 1].position = samplesTrans[i - 2].position;
                else
                    samplesTrans[0].position = posizioneVecchia;

                if (i > 1)
                    samplesTrans[i - 1].rotation = samplesTrans[i - 2].rotation;
                else
                    samplesTrans[0].rotation = rotazioneVecchia;

                if (i > 1)
                    samplesTrans[i - 1].localScale = samplesTrans[i - 2].localScale;
                else
                    samplesTrans[0].localScale = scalaVecchia;

                // Copy 0 sits one order behind the live sprite and the others inherit that down
                // the chain.
                if (i > 1)
                    samplesSprite[i - 1].sortingOrder = samplesSprite[i - 2].sortingOrder;
                else
                    samplesSprite[0].sortingOrder = spriteRenderer.sortingOrder - 1;

                if (isFading[i - 1])
                {
                    StopCoroutine(coroutines[i - 1]);
                    isFading[i - 1] = false;
                }

                // Clearing the handle is what lets the loop below start a fresh fade for the moved
                // copy.
                if (coroutines[i - 1] != null)
                {
                    StopCoroutine(coroutines[i - 1]);
                    isFading[i - 1] = false;
                    coroutines[i - 1] = null;
                }
            }
        }

        // Saved after the shift, so next frame's copy 0 gets this frame's pose.
        posizioneVecchia = trans.position;
        rotazioneVecchia = trans.rotation;
        scalaVecchia = trans.localScale;
        spriteRenderer.sprite = sprite;
        spriteContainer.position = trans.position;


        // Only copies whose handle was cleared get a new fade; others keep their current one.
        for (int i = 0; i < samples - 1; i++)
        {
            if (coroutines[i] == null)
                coroutines[i] = StartCoroutine(Disattiva(i));
        }
    }

    private IEnumerator Disattiva(int i)
    {
        if (isFading[i])
        {
            yield break;
        }
        isFading[i] = true;
        for (int y = 100; y >= 0; y--)
        {
            yield return null;
            // Alpha is divided by the copies from this one to the end: with samples 5 copy 0
            // starts near 0.25 and copy 3 near 1.
            samplesSprite[i].color = new Color(1, 1, 1, (y / 100f) / ((samples - 1) - i));

        }

        samplesSprite[i].color = new Color(1, 1, 1, 0);
        // The handle in coroutines stays set after the fade ends, so Update starts no new fade
        // until a shift clears it.
        isFading[i] = false;

    }
}
