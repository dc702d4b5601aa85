/*
 * Runs app start-up from a loader object that persists across scene loads. Start queues one
 * loading coroutine. It registers singletons, then waits in turn for remote config, Firebase,
 * tracking, ads, the consent popup and the main view. After that it resets the shared singletons
 * and destroys itself. Subclasses supply the consent, tracking, ads-manager and main-view steps,
 * and a canvas-group cover fades in or out through the same coroutine queue.
 */
namespace CalveNor.Shared.Loader {
  using System.Collections;
  using CalveNor.Shared.Ads.AdMob;
  using CalveNor.Shared.Core;
  using CalveNor.Shared.Models;
  using CalveNor.Shared.Tools;
  using CalveNor.Shared.Views;
  using UnityEngine;

  [RequireComponent(typeof(CoroutineQueueComponent))]
  internal abstract partial class LoaderView : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before the loader wakes and after it is
    /// destroyed.
    /// </summary>
    internal static LoaderView instance;

    [SerializeField]
    private protected GameObject loaderCover;

    [SerializeField]
    private protected CanvasGroup loaderCoverCanvasGroup;

    /// <summary>
    /// Length in seconds of each cover fade, used for both fade-in and fade-out.
    /// </summary>
    [SerializeField]
    private float fadeDuration;

    [SerializeField]
    private CoroutineQueueComponent coroutineQueueComponent;

    private protected abstract IEnumerator OpenAndWaitForConsentPopupCo();

    private protected virtual void RegisterSingletons(Container container) { }

    private protected abstract void InitializeTracking();

    internal abstract void InitializeAdsManager();

    private protected abstract IEnumerator WaitForMainViewCo();

    private void Awake() {
      instance = this;
    }

    private void OnDestroy() {
      CoreFactory.Common.Reset();

      instance = null;
    }

    private void Start() {
      // Kept across scene loads, so loading continues until LoadCo destroys the object itself.
      DontDestroyOnLoad(gameObject);

      coroutineQueueComponent.AddOnce(LoadCo());
    }

    /// <summary>
    /// Steps run strictly in sequence. Shared singletons are reset here after the main view is
    /// ready, and OnDestroy resets them again.
    /// </summary>
    private IEnumerator LoadCo() {
      // Get the cached container.
      var container = GetContainer();

      // Register all singletons in project.
      RegisterSingletons(container);

      // Initialize RemoteConfig.
      yield return RemoteConfigBase.instance.InitializeCo();

      // Initialize Firebase.
      yield return InitializeFirebaseCo();

      // Initializes Tracking stuff.
      InitializeTracking();

      Debug.Log("### InitializeAdsCo 0");
      yield return InitializeAdsCo();
      Debug.Log("### InitializeAdsCo 1");

      Debug.Log("LoadCo 0");

      // Open and wait for consent popup.
      yield return OpenAndWaitForConsentPopupCo();

      Debug.Log("LoadCo 1");

      // Open and wait for main view.
      yield return WaitForMainViewCo();

      Debug.Log("LoadCo 2");

      // Reset all singletons.
      CoreFactory.Common.Reset();

      // Destroy loader view.
      Destroy(gameObject);

      yield break;
    }
    private Container GetContainer() => Container.instance;

    private IEnumerator InitializeFirebaseCo() {
      var firebaseWrapper = FirebaseManager.instance.firebaseWrapper;

      var failed = false;
      firebaseWrapper.initializeCallback = _ => { failed = true; };

      yield return firebaseWrapper.InitializeCo();
    }

    private IEnumerator InitializeAdsCo() {
      var ready = false;
      void OnInitialized2() { ready = true; }
      AdMobWrapper.instance.Initialize(OnInitialized2);

      // LoadCo stays suspended here until the ads wrapper invokes the callback and sets ready.
      yield return new WaitUntil(() => ready);

      AdMobWrapper.instance.OnReady -= OnInitialized2;
    }

    internal void FadeInCover() {
      // Queued rather than started directly, so it goes through the same coroutine queue as
      // LoadCo.
      coroutineQueueComponent.Add(FadeInCoverCo());
    }

    internal virtual IEnumerator FadeInCoverCo() {
      // The cover is activated before its alpha rises, so the fade from the current alpha up to 1
      // is visible.
      ShowCover(true);

      yield return StartCoroutine(loaderCoverCanvasGroup.AlphaTo(1f, fadeDuration));
    }

    internal void FadeOutCover() {
      coroutineQueueComponent.Add(FadeOutCoverCo());
    }

    internal virtual IEnumerator FadeOutCoverCo() {
      // Forcing alpha to 1 makes every fade-out start fully opaque. The cover is deactivated only
      // after alpha reaches 0.
      loaderCoverCanvasGroup.alpha = 1f;

      yield return StartCoroutine(loaderCoverCanvasGroup.AlphaTo(0f, fadeDuration));

      ShowCover(false);
    }

    internal void ShowCover(bool visible) {
      LogTime("Loader 입장");
      loaderCover.SetActive(visible);
    }

    internal void LogTime(string checkpoint) {
      // Appends seconds since startup with three decimals, so 12.3456 prints as "checkpoint
      // 12.346s".
      Debug.Log(checkpoint + " " + Time.realtimeSinceStartup.ToString("0.000") + "s");
    }
  }
}
