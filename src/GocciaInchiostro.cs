/*
 * Animates one pooled ink drop. Compari places the sprite, sets its sorting order and shows it.
 * Each Update scales the sprite toward 100 times its start size along one curve, slows it along
 * another and moves it forward plus a growing acceleration. When the timer reaches lifeTime, the
 * drop returns to the "Inchiostro" pool and disables itself; Resetta zeroes the timer.
 */
using UnityEngine;

public class GocciaInchiostro : MonoBehaviour
{
    public SpruzzoInchiostro spruzzo;
    public SpriteRenderer sprite;
    public float lifeTime;

    public float velocita;
    public AnimationCurve curvaAnimazioneScala;
    public AnimationCurve curvaRiduzioneVelocita;
    public Vector3 accelerazione;

    [ReadOnly]
    public float percentualeProgresso;
    private float velocitaIniziale;
    public Vector3 scalaIniziale;

    private float timerProgresso;

    private Transform myTrans;

    public void Awake()
    {
        myTrans = sprite.transform;
        scalaIniziale = myTrans.localScale;
        // The starting speed is captured before any Update lowers velocita.
        velocitaIniziale = velocita;
    }

    public void Compari(Vector3 posizione, int layerOrder)
    {
        myTrans.position = posizione;

        sprite.sortingOrder = layerOrder;

        sprite.gameObject.SetActive(true);
    }


    public void Update()
    {
        timerProgresso += Time.deltaTime;
        // For example, with lifeTime 2, after 0.5 seconds both curves are evaluated at 0.25.
        percentualeProgresso = timerProgresso / lifeTime;

        myTrans.localScale = Vector3.Lerp(scalaIniziale, scalaIniziale * 100, curvaAnimazioneScala.Evaluate(percentualeProgresso));
        velocita = Mathf.Lerp(velocitaIniziale, 0f, curvaRiduzioneVelocita.Evaluate(percentualeProgresso));
        
        // The acceleration is multiplied by 1.1 every frame, so its growth depends on frame rate.
        // After 10 frames it is about 2.59 times its start value.
        accelerazione = accelerazione * 1.1f;

        myTrans.position += ((myTrans.forward * velocita) + accelerazione) * Time.deltaTime;

        if (timerProgresso >= lifeTime)
        {
            Distruggi();
        }
    }

    public void Distruggi()
    {
        MaestroSprite.Instance.pools["Inchiostro"].Return(gameObject);

        // Update stops running until the component is enabled again.
        this.enabled = false;
    }

    public void Resetta()
    {
        timerProgresso = 0f;
    }
}
