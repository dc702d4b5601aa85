using CalveNor.Shared.Views;
using UnityEngine;
using UnityEngine.UI;
#if CALVENOR_WEBVIEW
using xwebview;
#endif

namespace CalveNor.Antistress.Menus
{
    public class MenuWebView : MonoBehaviour
    {
        public Traduzione_UI titleL10nUI;
        public RectTransform contentRectTransform;
        public StringaTradotta privacyPolicyL10n;
        public StringaTradotta termsL10n;
        
        private string url;
        private WebViewHelper webViewHelper;
        
        internal void ShowWebView()
        {
#if UNITY_EDITOR

            Debug.Log($"Show URL: {url}");            
            GetComponent<Animator>().SetBool("open", true);
            
#elif CALVENOR_WEBVIEW
            
            webViewHelper = new WebViewHelper(url);
            webViewHelper.SetupCommon("#FFFFFFFF");
            webViewHelper.Show((goBackward) => Close());
            
#else
            
            Debug.LogError("Please import the webview package to use this functionality.");
            
#endif
        }
        
        public void Close()
        {
            GetComponent<Animator>().SetBool("open", false);
        }

        internal void InitializePrivacyPolicy()
        {
            titleL10nUI.testo = privacyPolicyL10n;
            url = privacyPolicyL10n.Valore();
        }
        
        internal void InitializeTerms()
        {
            titleL10nUI.testo = termsL10n;
            url = termsL10n.Valore();
        }
    }
}
