using System;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;

public class IAPManager : Singleton<IAPManager>, IStoreListener
{
    public static IStoreController controllerStore;
    public static IExtensionProvider controllerProvider;

    [Header("Delay : Se è < 1 potrebbe crashare altrimenti")]
    public float delayInizializzazione;

    [Header("Prodotti IAP : Reordable")]
    [Reordable]
    public ProdottoIAP[] listaProdotti;

    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_39;

    private Action callbackSuccessoAddizionale;
    private Action callbackFallimento;

    private void AggiungiProdottoAllaLista()
    {
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(delayInizializzazione);

#if FIREBASEREMOTECONFIG
        RemoteConfigData.Instance.Inizializza(delegate (bool response)
        {
        InternalInitializeAsync();
        });
#else
        InternalInitializeAsync();
#endif

    }

    /// <summary>
    /// Ho dovuto fare un InternalInitialize che inizializza per davvero perché altrimenti
    /// la console Unity veniva spammata.
    /// </summary>
    public void InizializzaIAP()
    {
    }

    private void InternalInitializeAsync()
    {
    }

    public bool IsInitialized()
    {
        return false;
    }

    public void Acquista(string idProdotto, Action callbackSuccessoAddizionale = null, Action callbackFallimento = null)
    {
    }

    public void RestorePurchases()
    {

    }

    public string GetPrice(string idProdotto)
    {
        return default;
    }

    public ProdottoIAP PrendiProdotto(string idProdotto)
    {
        return default;
    }

    public void OnInitialized(IStoreController _controllerStore, IExtensionProvider _controllerEstensioni)
    {
        controllerStore = _controllerStore;
        controllerProvider = _controllerEstensioni;

        // Controllo se ci sono acquisti non andati a buon fine
        Action<bool> handlerRipristino = delegate (bool risultato)
        {
            if (risultato)
            {
                Debug.Log("[INFO] Ripristino eseguito con successo");
            }
            else
            {
                Debug.Log("[ERRORE] Ripristino fallito");
            }
        };

        Debug.Log("[IAP] Inizializzazione avvenuta con successo");
    }

    public void OnInitializeFailed(InitializationFailureReason errore)
    {
        Debug.Log("[IAP] Inizializzazione fallita con errore: " + errore);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs acquisto)
    {
        return default;
    }

    public void OnPurchaseFailed(Product prodotto, PurchaseFailureReason errore)
    {
    }

    private void OnGooglePlayDeferredPurchase(Product product)
    {
    }
}
