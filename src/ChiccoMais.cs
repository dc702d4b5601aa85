/*
 * Drives one popcorn kernel's pop as tweens on a separate popCorn object and its sprite.
 * Inizializza builds a move up and out to one random side, a spin about Y and a fade-out, each
 * with a small random time jitter. Esplodi snaps the popcorn to the kernel, picks a random sprite
 * and makes it visible almost at once.
 */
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

        // A coin flip picks the side (positive or negative local Z); both sides ease out.
        if (Random.Range(0, 2) == 0)
        {
            // The target keeps the popcorn's current local x and sets y to altezzaScoppioPopCorn
            // and z to +distanzaScoppioPopCorn, over 0.38 to 0.42 s.
            tweenPopCorn = LorrariaTween.Muovi(popCorn, new Vector3(popCorn.transform.localPosition.x, altezzaScoppioPopCorn, distanzaScoppioPopCorn), 0.4f + Random.Range(-0.02f, 0.02f))
                .SetCurvaAnimazione(TipoCurvaAnimazione.Logaritmica);

            // Tweens a value from 0 to (360 * 7) / 2 = 1260 degrees, three and a half turns, and
            // writes it as the Y euler angle.
            tweenRotazionePopCorn = LorrariaTween.Valore(popCorn, 0, (360 * 7) / 2, 0.3f + Random.Range(-0.02f, 0.02f))
            .SetOnUpdate((float y) => popCorn.transform.eulerAngles = Vector3.up * y)
            .SetCurvaAnimazione(TipoCurvaAnimazione.Logaritmica);
        }
        else
        {
            // Same as the other branch but with z mirrored to -distanzaScoppioPopCorn.
            tweenPopCorn = LorrariaTween.Muovi(popCorn, new Vector3(popCorn.transform.localPosition.x, altezzaScoppioPopCorn, -distanzaScoppioPopCorn), 0.4f + Random.Range(-0.02f, 0.02f))
                    .SetCurvaAnimazione(TipoCurvaAnimazione.Logaritmica);

            tweenRotazionePopCorn = LorrariaTween.Valore(popCorn, 0, (360 * 7) / 2, 0.3f + Random.Range(-0.02f, 0.02f))
            .SetOnUpdate((float y) => popCorn.transform.eulerAngles = Vector3.up * y)
            .SetCurvaAnimazione(TipoCurvaAnimazione.Logaritmica);
        }

        // Fades the sprite to alpha 0 over 0.18 to 0.22 s.
        tweenScomparsaPopCorn = LorrariaTween.Alpha(popCornSpriteRenderer, 0, 0.2f + Random.Range(-0.02f,0.02f)).SetCurvaAnimazione(TipoCurvaAnimazione.Logaritmica);
    }

    public void Esplodi()
    {

        popCorn.transform.position = transform.position;
        // The integer overload of Random.Range excludes its upper bound, so only indices 0 to 2
        // are picked and spritePopCorn needs at least three entries.
        popCornSpriteRenderer.sprite = spritePopCorn[Random.Range(0, 3)];
        // 0.01 s makes the popcorn appear practically at once.
        tweenComparsaPopCorn = LorrariaTween.Alpha(popCornSpriteRenderer, 1, 0.01f);

    }






}
