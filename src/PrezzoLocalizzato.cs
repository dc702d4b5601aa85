using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using TMPro;
#if UNITY_EDITOR
using UnityEditor;
#endif
public class PrezzoLocalizzato : MonoBehaviour 
{
    [Header("PRODOTTO")]
    public string idProdotto;	
	
	[Header("DELAY")]
	public float delayEsecuzione;
	
	[Header("ATTIVAZIONE")]
	public bool onEnable;
    [SerializeField] Scritta scritta;
    bool inizializzato;
    public UnityEvent<string> callbackSuccesso;
    IAPManager controllerIAP;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delayEsecuzione);
        PrendiPrezzo();
    }

    void OnEnable()
    {
        if (onEnable)
            PrendiPrezzo();
    }

    void PrendiPrezzo()
    {
        if (IAPManager.Instance == null) return;
        if (IAPManager.Instance.IAPCompleted == false) return;

        MonoBehaviour.print("\n nome prodotto " + IAPManager.Instance.nomeProdotto);


        controllerIAP = FindObjectOfType<IAPManager>();

        if (controllerIAP)
        {
            MonoBehaviour.print("\n OK CONTROLLER");

            string prezzo = controllerIAP.GetProduct(idProdotto).metadata.localizedPriceString;

            MonoBehaviour.print("\n PREZZO = " + prezzo);

            if (scritta)
            {
                MonoBehaviour.print("\n OK SCRITTA");
                scritta.ChangeText($"{prezzo}");
                callbackSuccesso.Invoke(prezzo);
            }
        }
    }

    void PrendiReferences()
    {
        scritta = GetComponent<Scritta>();
    }
    

    /// <summary>
    /// Runs in the editor when the component is added: the price goes in this object's label.
    /// </summary>
    void Reset()
	{
        PrendiReferences();
	}

	void OnValidate()
	{
	}
}
