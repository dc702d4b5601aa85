/*
 * Scrolls a material's texture offset in small timed steps and, once it passes a threshold, blends
 * to the next texture of listaSprite through the shader's _TransitionTex and _TransitionForce,
 * then resets the offset. Without a material, the renderer's texture is swapped directly and the
 * index moves on after a wait. indiceSprite and indiceSpriteSuccessivo wrap around listaSprite,
 * and isFading keeps a transition from being started or advanced twice.
 */
using UnityEngine;
using System.Collections;

public partial class AccelerometroValore : MonoBehaviour
{
    public Rotazione rotazioneScript;
    public float velocitaLerp = 0.05f;
    public float startVelocity = 1;
    public float velocitaTransizione = 1f;
    public Material materiale;
    public float velocitaOffset = 0.3f;
    public Texture[] listaSprite;
    public int indiceSprite = 0;
    public int indiceSpriteSuccessivo = 1;
    private bool isFading = false;
    private Vector4 tilingOffset;

    private float timerUV;

    void Start()
    {
        if (materiale != null)
        {
            materiale.mainTexture = listaSprite[indiceSprite];
            tilingOffset = new Vector4(1, 1, 0, 0);
        }
    }

    void Update()
    {
        if (materiale != null)
        {
            timerUV += Time.deltaTime;

            // One step every velocitaOffset seconds; Lerp(0, 0.01, 0.05) adds 0.0005 to the offset
            // per step with the defaults.
            if (timerUV > velocitaOffset)
            {
                timerUV = 0;
                float valore = 0;
                valore = Mathf.Lerp(0, 0.01f, velocitaLerp);
                tilingOffset.z += valore;

                // The accumulated z and w are passed as the material offset.
                materiale.SetTextureOffset("_MainTex", new Vector2(tilingOffset.z, tilingOffset.w));
                materiale.SetTextureOffset("_MainTex", new Vector2(tilingOffset.z, tilingOffset.w));
            }

            //fine della texture in uv
            if (tilingOffset.z >= 1 - 0.01f + (velocitaOffset * 2) && !isFading)
            {
                // With velocitaOffset 0.3 the threshold is 1 - 0.01 + 0.6 = 1.59, about 3180 steps
                // of 0.0005.
                isFading = true;
                materiale.SetTextureOffset("_MainTex", new Vector2(tilingOffset.x, tilingOffset.y));
                CambiaSprite();
            }
        }
    }

    public void CambiaSprite()
    {
        //cambio Sprite, no della texture
        if (materiale != null)
        {
            StartCoroutine(FadingSprite(materiale, 0, 1, velocitaTransizione));
        }
        else
        {   //from https://forum.unity3d.com/threads/change-image-picture-in-gameobject-with-time.221870/#post-1427413
            StartCoroutine(FadingTime(listaSprite[indiceSpriteSuccessivo], 1f));
        }

        // While isFading is set, as on the path from Update, this does nothing; the index then
        // advances in FineTransizione or at the end of FadingTime.
        AumentaIndice();

        if (rotazioneScript != null)
        {
            rotazioneScript.RotazioneRandom();
        }
    }

    private void AumentaIndice()
    {
        if (!isFading)
        {
            indiceSprite++;
            // With three textures, indiceSprite 2 wraps to 0 and the next becomes 1.
            if (indiceSprite >= listaSprite.Length) { indiceSprite = 0; }

            indiceSpriteSuccessivo = indiceSprite + 1;
            if (indiceSpriteSuccessivo >= listaSprite.Length) { indiceSpriteSuccessivo = 0; }
        }
    }

    public void FineTransizione()
    {
        StopCoroutine("FadingSprite");
        isFading = false;
        materiale.SetFloat("_TransitionForce", 0);
        // The blended-in texture becomes current, and the offset restarts from zero for the next
        // scroll.
        indiceSprite = indiceSpriteSuccessivo;
        indiceSpriteSuccessivo = indiceSprite + 1;
        if (indiceSpriteSuccessivo >= listaSprite.Length) { indiceSpriteSuccessivo = 0; }
        materiale.SetTexture("_MainTex", listaSprite[indiceSprite]);
        timerUV = 0;
        tilingOffset.z = 0; tilingOffset.w = 0;
        materiale.SetTextureOffset("_MainTex", new Vector2(tilingOffset.z, tilingOffset.w));
    }


    //********** Fading **********//
    IEnumerator FadingSprite(Material m, float valoreIn, float valoreFine, float speed)
    {
        float timer = 0;

        // The timer grows by speed/1000 per frame, so at speed 1 the blend reaches 1 after about
        // 1000 frames.
        while (m.GetFloat("_TransitionForce") < 1)
        {
            m.SetTexture("_TransitionTex", listaSprite[indiceSpriteSuccessivo]);
            m.SetFloat("_TransitionForce", Mathf.Lerp(valoreIn, valoreFine, timer));
            if (timer < 1) { timer += speed / 1000; }
            yield return new WaitForEndOfFrame();
        }
        FineTransizione();
    }
    /// <summary>
    /// Without a material of its own, the new image goes on this object's renderer.
    /// </summary>
    void FadingEffect(Texture nuovoSprite)
    {
        GetComponent<Renderer>().material.mainTexture = nuovoSprite;
    }

    //from https://forum.unity3d.com/threads/change-image-picture-in-gameobject-with-time.221870/#post-1427413
    IEnumerator FadingTime(Texture nuovoSprite, float time)
    {
        // Set before the first yield, so the AumentaIndice call in CambiaSprite is skipped and the
        // index advances only after the wait.
        isFading = true;
        FadingEffect(nuovoSprite);

        timerUV = 0;
        tilingOffset.z = 0; tilingOffset.w = 0;
        if (materiale != null)
        {
            materiale.SetTextureOffset("_MainTex", new Vector2(tilingOffset.x, tilingOffset.y));
            materiale.SetTextureOffset("_MainTex", new Vector2(tilingOffset.x, tilingOffset.y));
        }
        yield return new WaitForSeconds(time);
        isFading = false;
        AumentaIndice();
    }
}
