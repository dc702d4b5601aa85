/*
 * Drives a potion material each frame, choosing one of three modes in priority order: a dissolve
 * pulse, a cycling rainbow hue, or a fixed colour. All three write to the "_Dissolvenza" property,
 * as a float for the dissolve and as a colour otherwise. Crea and Imposta push the fill level
 * riempimento and the scrolling-texture settings to the material, and Imposta also sends the fill
 * level to the animator.
 */
using UnityEngine;

public class PozioneAlchemy : MonoBehaviour
{
    [Header("Colore")]
    public Color colore;
    public bool dissolvenza;
    public bool arcobaleno;
    [EnableIf("arcobaleno")] public float velocitaCambioColore = 1f;
    public Texture2D textureScroll;
    public Vector2 direzioneScroll;
    public Vector2 tilingTextureScroll;
    [ButtonInspector][SerializeField] private bool inspector_bottone_14 = false;


    [Header("Riempimento pozione")]
    public Material materiale;
    public Animator animator;
    [Range(0, 1)] public float riempimento;

    /// <summary>
    /// Follows tonalita along a triangle ramp, so it stays between 0 and 0.25.
    /// </summary>
    float parametroDissolvenza = 0f;

    [SerializeField] private Color coloreArcobaleno;
    [Range(0, 1)][SerializeField][ReadOnly] private float tonalita;

    void Update()
    {
        // Dissolve takes priority over rainbow; both advance tonalita, which wraps within
        // [0, 1).
        if (dissolvenza == true)
        {
            // The value set here was computed on the previous frame, so the material trails the
            // ramp by one frame.
            materiale.SetFloat("_Dissolvenza", parametroDissolvenza);
            tonalita = Mathf.Repeat(tonalita + velocitaCambioColore * Time.deltaTime, 1f);
            // Triangle ramp: tonalita 0.2 gives 0.1, 0.5 gives 0.25, 0.8 gives 0.1.
            parametroDissolvenza = tonalita <= 0.5f ? tonalita / 2 : (1 - tonalita) / 2;
        }
        else

        if (arcobaleno == true)
        {
            // The hue is sampled before it advances, so the first frame shows the current
            // tonalita.
            coloreArcobaleno = Color.HSVToRGB(tonalita, 1, 1);
            materiale.SetColor("_Dissolvenza", coloreArcobaleno);
            tonalita = Mathf.Repeat(tonalita + velocitaCambioColore * Time.deltaTime, 1f);
        }
        else
        {
            materiale.SetColor("_Dissolvenza", colore);
        }
    }

    public void Crea()
    {
        print("Begin creation");
        materiale.SetFloat("_Rag", riempimento);

        // Roughly one call in ten negates all three scale axes at once.
        if (Random.Range(0f, 1f) >= 0.9f)
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y * -1, transform.localScale.z * -1);
    }
    

    public void Imposta()
    {
        animator.SetFloat("Rag", riempimento);
        materiale.SetFloat("_Rag", riempimento);


        // A fixed colour is written only when neither effect is on and no scroll texture is set.
        if (dissolvenza == false && arcobaleno == false
            && textureScroll == null)
            materiale.SetColor("_Dissolvenza", colore);

        materiale.SetTextureScale("_MainTex", tilingTextureScroll);

        // Tiling and scroll direction are always written; the effect texture is replaced only when
        // one is assigned.
        if(textureScroll != null)
            materiale.SetTexture("_TexturaEffetto", textureScroll);
        materiale.SetVector("_DirezioneEffetto", direzioneScroll);
    }
}
