using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalveNor.Antistress.Utils;
using CalveNor.Shared.Views;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CalveNor.Antistress.Menus
{
    public class MenuUnlock : MonoBehaviour
    {
        public Image toyIcon;
        
        private bool open => GetComponent<Animator>().GetBool("Open");
        private string toyId;
        
        public void Open(string toyId)
        {
            this.toyId = toyId;
            StartCoroutine(Opening());
        }

        private void Update()
        {
            if (open && Input.GetKeyDown(KeyCode.Escape)) BackPressed();
        }
        
        public void BackPressed()
        {
            GetComponent<Animator>().SetBool("Open", false);
        }
        
        public void WatchAdPressed()
        {
#if UNITY_EDITOR
            
            WatchAdManager.WatchAd(Data.GetJsonArray("Data/Units.json").FirstOrDefault(t => t.Value<string>("id") == toyId).Value<string>("id"));
            return;
            
#endif

            ShowExternalAd();
        }
        
        private void ShowExternalAd()
        {
            var loader = Instantiate(Resources.Load<GameObject>("Prefabs/AdFullscreenLoader"), GetComponentInParent<Canvas>().transform);

            if (!loader.TryGetComponent(out AdLoader adLoaderComponent))
                adLoaderComponent = loader.AddComponent<AdLoader>();
            
            adLoaderComponent.Show(type: 0, rewardAdCallBackParameter: toyId, onRewardAdComplete: (success, adInfo) =>
            {
                if (!success) {
                    Debug.Log("REWARD_FAILED");
                    return;
                }
                
                Debug.Log("REWARD_SUCCESS");
                QueueManager.Enqueue(async () => {
                    await MenuShop.instance.Unlock(true, adInfo, toyId);
                    loader.SetActive(false);
                    Close();
                });
            });
        }
        
        public void BuyPressed()
        {
            if (Shared.PurchasesManager.instance == null)
            {
                Debug.LogWarning("Purchasing Manager is NULL Instance returning...", this);
                return;
            }

            Shared.PurchasesManager.instance.BuyProduct(toyId,
                (product) =>
                {
                    MenuShop.instance.Unlock(true, $"{{\"{product.transactionID}\"}}", toyId);
                    Close();
                });
        }
        
        private void Close()
        {
            StartCoroutine(Closing());
        }

        private IEnumerator Opening()
        {
            yield return new WaitForSeconds(0.25f);
            GetComponent<Animator>().SetBool("Open", true);
        }

        private IEnumerator Closing()
        {
            GetComponent<Animator>().SetBool("Open", false);
            yield return new WaitForSeconds(1f);
            Destroy(gameObject);
        }
    }
}
