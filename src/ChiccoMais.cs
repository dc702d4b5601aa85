using UnityEngine;

public class ChiccoMais : MonoBehaviour
{
    [SerializeField]
    public GameObject popCorn;
    [SerializeField]
    public MeshRenderer meshRenderer;
    [SerializeField]
    public SpriteRenderer popCornSpriteRenderer;
    [SerializeField]
    public SphereCollider sphereCollider;
    [SerializeField]
    public Sprite[] spritePopCorn;
    [SerializeField]
    public float altezzaScoppioPopCorn;
    [SerializeField]
    public float distanzaScoppioPopCorn;
    private Tween tweenPopCorn;
    private Tween tweenRotazionePopCorn;
    private Tween tweenScomparsaPopCorn;
    private Tween tweenComparsaPopCorn;

    private CurvaBezier curvaBezier;

    public void Inizializza()
    {

        // A coin flip picks the side (positive or negative local Z) and the easing (cubic or
        // quartic).
        if (Random.Range(0, 2) == 0)
        {
            tweenPopCorn = popCorn.transform.to(0.4f + Random.Range(-0.02f, 0.02f), 1, -1, 1)
                .localPositionY(altezzaScoppioPopCorn)
                .localPositionZ(distanzaScoppioPopCorn)
                .easeOutCubic();

            // (360 * 7) / 2 = 1260 degrees, three and a half turns around Y.
            tweenRotazionePopCorn = popCorn.transform.to(0.3f + Random.Range(-0.02f, 0.02f), 1, +0, 1)
            .eulerAnglesY((360 * 7) / 2)
            .easeOutCubic();
        }
        else
        {
            tweenPopCorn = popCorn.transform.to(0.4f + Random.Range(-0.02f, 0.02f), 1, -1, 1)
                    .localPositionY(altezzaScoppioPopCorn)
                    .localPositionZ(-distanzaScoppioPopCorn)
                    .easeOutQuart();

            tweenRotazionePopCorn = popCorn.transform.to(0.3f + Random.Range(-0.02f, 0.02f), 1, +0, 1)
            .eulerAnglesY((360 * 7) / 2)
            .easeOutQuart();
        }

        // Fades to alpha 0 in about 0.2 s. The ±0.02 s jitter keeps kernels from fading in
        // lockstep.
        tweenScomparsaPopCorn = popCornSpriteRenderer.to(0.2f + Random.Range(-0.02f,0.02f), 0, -1, 1).alpha(0).easeOutCubic();
    }

    public void Esplodi()
    {

        popCorn.transform.position = transform.position;
        // The integer Random.Range excludes its upper bound, so only indices 0 to 2 are picked,
        // and the array needs at least three sprites.
        popCornSpriteRenderer.sprite = spritePopCorn[Random.Range(0, 3)];
        // A near-instant fade to full alpha makes the popcorn appear at the kernel's position.
        tweenComparsaPopCorn = popCornSpriteRenderer.to(0.01f, 1, -1, 1).alpha(1);

    }






}
