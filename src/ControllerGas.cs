/*
 * Drives a sponge-cleaning interaction over a stove texture, with the painting itself done by a
 * CameraDrawTexture. Inizializza builds the working texture and shows it on the stove material.
 * Touch events then hand texture swaps and contact checks to the drawing script. IsPulito turns
 * the drawing script's splat count into a cleanliness percentage, updates the on-screen text and
 * reports the value back to the drawing script. Resetta replaces every texture reference with the
 * drawing script's white texture and recomputes the percentage.
 */
using System.Collections;
using UnityEngine;

public class ControllerGas : MonoBehaviour
{
    public Transform spugna;
    public float lerp;
    public float modificatoreGirata;

    public Transform containerSfondo;
    public CameraDrawTexture scriptCheDisegna;

    public TextMesh scrittaPercentuale;
    public TextMesh labelPercentuale;
    public Color coloreScrittaDisattivata;
    public Color coloreScrittaAttiva;

    public float sogliaControlloInSecondi;
    /// <summary>
    /// Because the timer starts at 0.01, the first cleanliness check runs almost at once; later
    /// checks are spaced by sogliaControlloInSecondi.
    /// </summary>
    float timerControlloPulizia = 0.01f;
    private bool isResettando;

    [SerializeField]
    [ReadOnly]
    private Texture2D texture2D;

    public GameObject trigger;

    public AudioClip suonoCompletato;

    public Material materialeFornello;
    [SerializeField][ButtonInspector(nameof(DisattivaScritta))] private bool inspector_bottone_16;
    [SerializeField][ButtonInspector(nameof(AttivaScritta))] private bool inspector_bottone_18;

    public void Inizializza(RenderTexture renderTexture)
    {
        scrittaPercentuale.gameObject.SetActive(false);


        // Sized to the render texture. The copy below needs the last drawn texture to have the
        // same pixel count.
        texture2D = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, 0, false);


        if (scriptCheDisegna.ultimaTexture != null)
        {
            texture2D.SetPixels32(scriptCheDisegna.ultimaTexture.GetPixels32(0));

            texture2D.Apply(false);

            materialeFornello.mainTexture = texture2D;
        }
        else
        {
            // With nothing drawn yet, the freshly built texture is dropped and the material's
            // existing texture becomes the working one.
            texture2D = (Texture2D)materialeFornello.mainTexture;
        }

    }

    private void Start()
    {
        // Hands over the same texture object, so the drawing script paints straight into what the
        // stove material shows.
        scriptCheDisegna.texture2D = texture2D;
    }

    private void DisattivaScritta()
    {
        scrittaPercentuale.color = coloreScrittaDisattivata;
        labelPercentuale.color = coloreScrittaDisattivata;
    }

    private void AttivaScritta()
    {
        scrittaPercentuale.color = coloreScrittaAttiva;
        labelPercentuale.color = coloreScrittaAttiva;
    }

    public void OnPress()
    {
        scriptCheDisegna.texture2D = texture2D;
        scriptCheDisegna.materialeSpugna.SetFloat("_dimensione", scriptCheDisegna.dimensioneStart);

        // Each press overwrites the working texture with textureToPaste and resets the sponge size
        // to its start value.
        scriptCheDisegna.texture2D.SetPixels32(scriptCheDisegna.textureToPaste.GetPixels32());
        scriptCheDisegna.texture2D.Apply(false);

        scriptCheDisegna.canDraw = false;
    }

    public void OnKeep(Tocco tocco)
    {
        scriptCheDisegna.ControllaSonoInContatto(tocco);

        scriptCheDisegna.canDraw = false;
    }

    public void OnRelease()
    {
        scriptCheDisegna.texture2D = scriptCheDisegna.ultimaTexture;

        scriptCheDisegna.canDraw = false;

        // Only a fully clean result of 100 activates the trigger, by setting its isActive to 2.
        if(IsPulito() == 100)
        {
            if(trigger != null)
                trigger.GetComponent<trueAlphaClick>().isActive = 2;
        }
    }
    /// <summary>
    /// Throttles IsPulito to at most once per sogliaControlloInSecondi and skips the check entirely
    /// while a reset is running.
    /// </summary>
    public void ControllaSePulito()
    {
        if (isResettando)
            return;

        if (timerControlloPulizia <= 0)
        {
            IsPulito();
            timerControlloPulizia = sogliaControlloInSecondi;
        }
        else
        {
            timerControlloPulizia -= Time.deltaTime;
        }
    }
    public int IsPulito()
    {
        int displayPercentuale = 0;

        int presenzaTotale = scriptCheDisegna.splatPresenti;

        // Worked example: 1000 splats gives 1000 / 5000 = 0.2, so the display shows 100 − 20 = 80.
        // With no splats the display shows 100. Counts of 4751 or more fall below 5 and display 0.
        float precentualeError = (float)presenzaTotale / 5000f;

        displayPercentuale = (int)(100 - (100 * precentualeError));

        Debug.Log(displayPercentuale);

        if (displayPercentuale < 5)
            displayPercentuale = 0;

        scrittaPercentuale.text = displayPercentuale + " %";


        // Switches the text to the active colour at 15 or less. Among these methods, only the
        // DisattivaScritta button restores the deactivated colour.
        if (displayPercentuale <= 15)
        {
            AttivaScritta();
        }

        scriptCheDisegna.IsPulito(displayPercentuale);

        return displayPercentuale;
    }

    private int AverageColor(Color32[] pixels)
    {
        long[] total = new long[2]{0, 0};
        for (int i = 0; i < pixels.Length; i++)
        {
            int greyscale = ColoreGrayscale(pixels[i]);
            if (pixels[i].a == 0){ greyscale = 0; }
            total[0] = total[0] + greyscale;
            total[1]++;
        }

        return (int)total[0] / (int)total[1];
    }

    private int ColoreGrayscale(Color32 colore)
    {
        return ((ushort)colore.r + (ushort)colore.g + (ushort)colore.b) / 3;
    }


    IEnumerator ResettaCoroutine()
    {
        // Blocks ControllaSePulito until the swap to the white texture has finished.
        isResettando = true;

        scriptCheDisegna.SetTexturaBianca();

        yield return new WaitForSeconds(0.5f);

        // After a 0.5-second wait, the material, this controller, and the drawing script's last
        // and working textures all point to one shared white texture.
        materialeFornello.mainTexture = scriptCheDisegna.textureBiancaPiena;
        texture2D = (Texture2D)scriptCheDisegna.textureBiancaPiena;
        scriptCheDisegna.ultimaTexture = (Texture2D)scriptCheDisegna.textureBiancaPiena;
        scriptCheDisegna.texture2D = (Texture2D)scriptCheDisegna.textureBiancaPiena;

        materialeFornello.shader = materialeFornello.shader;
        materialeFornello.shaderKeywords = materialeFornello.shaderKeywords;


        scrittaPercentuale.gameObject.SetActive(true);
        scrittaPercentuale.color = Color.white;
        labelPercentuale.color = Color.white;

        isResettando = false;
        scriptCheDisegna.canDraw = true;

        // Recomputes the percentage for the cleared state before calling NonDisegnarePiu.
        IsPulito();

        scriptCheDisegna.NonDisegnarePiu();

        yield return null;
    }

    public void Resetta()
    {
        StartCoroutine(ResettaCoroutine());
    }
}
