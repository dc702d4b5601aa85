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

    /// <summary>
    /// The id of the product last asked for.
    /// </summary>
    [HideInInspector]
    public string nomeProdotto;

    /// <summary>
    /// True once the store has answered and products can be bought.
    /// </summary>
    public bool IAPCompleted => IsInitialized();

    private void AggiungiProdottoAllaLista()
    {
        Array.Resize(ref listaProdotti, listaProdotti.Length + 1);
        listaProdotti[listaProdotti.Length - 1] = new ProdottoIAP();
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
        if (!IsInitialized())
            InternalInitializeAsync();
    }

    private void InternalInitializeAsync()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var prodotto in listaProdotti)
            builder.AddProduct(prodotto.id, prodotto.tipoProdotto);
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return controllerStore != null && controllerProvider != null;
    }

    /// <summary>
    /// Asks the store for the product; the store's answer runs the product's callbackSuccesso and
    /// callbackSuccessoAddizionale, or callbackFallimento.
    /// </summary>
    public void Acquista(string idProdotto, Action callbackSuccessoAddizionale = null, Action callbackFallimento = null)
    {
        nomeProdotto = idProdotto;
        this.callbackSuccessoAddizionale = callbackSuccessoAddizionale;
        this.callbackFallimento = callbackFallimento;

        Product prodotto = IsInitialized() ? controllerStore.products.WithID(idProdotto) : null;
        if (prodotto == null || !prodotto.availableToPurchase)
        {
            Debug.Log("[IAP] Acquisto non disponibile: " + idProdotto);
            callbackFallimento?.Invoke();
            return;
        }
        controllerStore.InitiatePurchase(prodotto);
    }

    /// <summary>
    /// Gives back the products the store holds a receipt for.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized()) return;
        foreach (var prodotto in controllerStore.products.all)
            if (prodotto.hasReceipt)
                PrendiProdotto(prodotto.definition.id)?.callbackSuccesso.Invoke();
    }

    /// <summary>
    /// The store's localised price, or the inspector's before the store has answered.
    /// </summary>
    public string GetPrice(string idProdotto)
    {
        if (IsInitialized())
            return GetProduct(idProdotto).metadata.localizedPriceString;
        return PrendiProdotto(idProdotto).prezzo;
    }

    public ProdottoIAP PrendiProdotto(string idProdotto)
    {
        return Array.Find(listaProdotti, p => p.id == idProdotto);
    }

    /// <summary>
    /// The store's product with this id.
    /// </summary>
    public Product GetProduct(string idProdotto)
    {
        return controllerStore.products.WithID(idProdotto);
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
        Debug.Log("[IAP] Acquisto completato: " + acquisto.purchasedProduct.definition.id);
        PrendiProdotto(acquisto.purchasedProduct.definition.id)?.callbackSuccesso.Invoke();
        callbackSuccessoAddizionale?.Invoke();
        callbackSuccessoAddizionale = null;
        callbackFallimento = null;
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product prodotto, PurchaseFailureReason errore)
    {
        Debug.Log("[IAP] Acquisto fallito: " + prodotto.definition.id + " " + errore);
        callbackFallimento?.Invoke();
        callbackSuccessoAddizionale = null;
        callbackFallimento = null;
    }

    private void OnGooglePlayDeferredPurchase(Product product)
    {
        Debug.Log("[IAP] Acquisto in attesa: " + product.definition.id);
    }
}
