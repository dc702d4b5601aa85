using UnityEngine;

public class ColliderDado : MonoBehaviour
{
    public Dado dado;
    public float sogliaSuono;//valore che moltiplicato alla velocità di spostamento, diventa il volume del suono, "sogliaSuono" cambia le sensibilità allo spostamento
    Vector3 oldPosition;//per fare i calcoli di spostamento e quindi di velocità
    

    public float velocita;


    void FixedUpdate()
    {
        // Distance moved in one physics step, not per second.
        velocita = (oldPosition - transform.position).magnitude;
            
        oldPosition = transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        //SUONO DI CHOC CON I DADI
        if(other.TryGetComponent(out ColliderDado dadoDetector))//se il collider è presente
        {
            // Volume is sogliaSuono times the other die's velocita. For example, 0.5 and 0.04 give
            // 0.02. Only contacts between two dice make a sound.
            if(dado.source)dado.source.PlayOneShot(dado.suoniRuzzle[Random.Range(0,dado.suoniRuzzle.Length)],(sogliaSuono/100)*(dadoDetector.velocita*100));
        }
    }
}
