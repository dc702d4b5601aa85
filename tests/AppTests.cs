using System.Linq;
using CalveNor.Antistress.Menus;
using CalveNor.Antistress.Models;
using CalveNor.Antistress.Trackings;
using CalveNor.Antistress.UI;
using CalveNor.Shared.Models;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class AppTests : TestBase
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the scenes are registered again before every
    /// test.
    /// </summary>
    public AppTests() => GameScenes.Register();

    /// <summary>
    /// Single throws unless exactly one list item carries the id, so a duplicated or missing toy
    /// fails the test here rather than at a later assertion.
    /// </summary>
    static ToyListItem Item(string toyId) => ToyList.Instance.GetComponentsInChildren<ToyListItem>().Single(i => i.toyId == toyId);

    [Fact]
    public void SavedFilesAndHighscoresAreReadBack()
    {
        // Deleting every save first keeps files left by another test from making Esiste true
        // before anything is saved.
        SaveManager.CancellaTutto();
        // The lookups that follow pass the same two flags as this save, so all of them address the
        // same stored entry.
        SaveManager.Salva("record", new Vector3(1f, 2f, 3f), true, true);
        Assert.True(SaveManager.Esiste("record", true));
        Assert.Equal(new Vector3(1f, 2f, 3f), SaveManager.Carica<Vector3>("record", true, true));
        Assert.True(SaveManager.Cancella("record", true));
        Assert.False(SaveManager.Esiste("record", true));
        // Saved, looked for and deleted with the default names: the same plain file.
        SaveManager.Salva("opzioni", "suono");
        Assert.True(SaveManager.Esiste("opzioni"));
        Assert.True(SaveManager.Cancella("opzioni"));
        Assert.False(SaveManager.Esiste("opzioni"));

        // Scores 40 then 25: the lower second score leaves today's best, the all-time best and the
        // daily list at 40, stored under the versioned PlayerPrefs keys read below.
        var punteggi = TemporalHighscores.FindOrInitialize("popit");
        punteggi.TrackScore(40);
        punteggi.TrackScore(25);
        Assert.Equal(40, punteggi.GetToday());
        Assert.Equal(40, PlayerPrefs.GetInt("popit.TemporalHighscores.allTimeHighscore.v3"));
        Assert.Equal("40", PlayerPrefs.GetString("popit.TemporalHighscores.dailyHighscores.v3"));
    }

    [Fact]
    public void MenuStarsTheFavouriteToyAndATapOnAToyBeginsIt()
    {
        // RunToMenu returns true once the menu is up; every menu test asserts it before touching
        // ToyList or the stores.
        Assert.True(GameScenes.RunToMenu());
        // In its toy the player marks slime as a favourite.
        var slime = Toy.Find("slime");
        slime.favorite = true;
        slime.Save();
        ToyList.Instance.UpdateAllFavorites();

        Assert.True(Item("slime").star.gameObject.activeSelf);
        Assert.False(Item("popit").star.gameObject.activeSelf);
        Assert.True(CellarDoor.GetBool("favorite::slime"));

        // Click sends down, up and click to the item itself, and the test expects a begin event
        // with popit's meta_id in the log.
        Host.Click(Item("popit").gameObject);
        Assert.Contains(Host.Log, l => l.Contains("[Logstash] begin {\"meta_id\":\"popit\""));
        // A long press on a toy quits it.
        Host.PointerDown(Item("bubblewrap").gameObject);
        // 0.6 s of frames with the pointer still down, and no up sent, is what the test expects to
        // count as a long press.
        Host.StepSeconds(0.6f);
        Assert.Contains(Host.Log, l => l.Contains("[Logstash] quit {\"meta_id\":\"bubblewrap\""));

        // With the games title at -800, scrolling to it is expected to move the list's own
        // anchored y to +800, the opposite of the title's offset.
        ToyList.Instance.gamesTitle.anchoredPosition = new Vector2(0f, -800f);
        ToyList.Instance.ScrollToGames();
        Assert.Equal(800f, ToyList.Instance.GetComponent<RectTransform>().anchoredPosition.y);
    }

    [Fact]
    public void QuietPackStaysLockedUntilTheStoreApprovesItsPurchase()
    {
        Assert.True(GameScenes.RunToMenu());
        // The store starts a second after the menu.
        Host.StepSeconds(1.5f);
        Assert.True(IAPManager.Instance.IAPCompleted);
        var menu = Object.FindObjectOfType<MenuCompraQuietPack>();
        var overlay = Object.FindObjectOfType<OverlayQuietPack>().gameObject;

        // The billing answers unpaid.
        Host.Click(menu.schermataBuy);
        Host.Step(3);
        Assert.False(AntistressUser.instance.hasQuietPack);
        Assert.True(overlay.activeSelf);

        // An approval covers only the next purchase of this product, which is why it comes right
        // before the second click and not earlier.
        Host.ApproveNextPurchase(GameScenes.QuietPackId);
        Host.Click(menu.schermataBuy);
        Host.Step(3);
        Assert.True(AntistressUser.instance.hasQuietPack);
        Assert.True(CellarDoor.GetBool("hasQuietPack:user"));
        Assert.False(overlay.activeSelf);
        Assert.False(menu.schermataBuy.activeSelf);
    }

    [Fact]
    public void OnlyARewardedAdWatchedToTheEndUnlocksTheToyAndClosesThePopup()
    {
        Assert.True(GameScenes.RunToMenu());
        var popup = Object.FindObjectOfType<MenuUnlock>();
        popup.Open("kineticsand");
        // Half a second lets the popup's Animator take the Open flag before the watch-ad button is
        // pressed.
        Host.StepSeconds(0.5f);
        Assert.True(popup.GetComponent<Animator>().GetBool("Open"));

        // No reward has been granted yet, so this rewarded ad shows without raising its reward
        // event and the game is expected to log REWARD_FAILED and leave the toy locked.
        popup.WatchAdPressed();
        Host.StepSeconds(0.5f);
        Assert.Contains(Host.Log, l => l.EndsWith("REWARD_FAILED"));
        Assert.False(CellarDoor.GetBool("unlocked:kineticsand"));

        // One grant serves one rewarded ad; the 1.5 s that follow let the ad, the unlock and the
        // popup's closing finish.
        Host.GrantNextReward();
        popup.WatchAdPressed();
        Host.StepSeconds(1.5f);
        // Both presses showed a rewarded ad, the failed one included, so the count is 2.
        Assert.Equal(2, Host.AdsShown.Count(ad => ad.kind == "rewarded"));
        Assert.True(CellarDoor.GetBool("unlocked:kineticsand"));
        // Unity's == treats a destroyed object as null, so this holds once the popup has destroyed
        // itself.
        Assert.True(popup == null);
    }

    [Fact]
    public void MenuShowsTheBannerAndEveryThirdToyLeftShowsAnInterstitial()
    {
        Assert.True(GameScenes.RunToMenu());
        // The banner is expected within three frames of the menu, with this exact ad unit id.
        Host.Step(3);
        Assert.Contains(Host.AdsShown, ad => ad.kind == "banner" && ad.adUnitId == "ca-app-pub-3940256099942544/6300978111");

        for (int i = 0; i < 3; i++)
        {
            // Each quit is followed by three frames; after three quits exactly one interstitial
            // must have been shown and the user's counter must read 1.
            Tracking.instance.TrackLevelQuit("popit", 20f);
            Host.Step(3);
        }
        Assert.Single(Host.AdsShown, ad => ad.kind == "interstitial");
        Assert.Equal(1, AntistressUser.instance.interstitialAdsShown);
    }

    [Fact]
    public void TheAppOpenAdShowsWhenTheAppComesBackToTheForeground()
    {
        Assert.True(GameScenes.RunToMenu());
        var game = AntistressGameObject.instance.gameObject;
        // Pausing alone shows nothing; only the return to the foreground with false is expected to
        // show exactly one app-open ad.
        Host.Send(game, "OnApplicationPause", true);
        Assert.DoesNotContain(Host.AdsShown, ad => ad.kind == "appopen");
        Host.Send(game, "OnApplicationPause", false);
        Assert.Single(Host.AdsShown, ad => ad.kind == "appopen" && ad.adUnitId == "ca-app-pub-3940256099942544/9257395921");
    }

    [Fact]
    public void TheNewToyCountdownShowsItsNoticeWithinTheWindow()
    {
        ContatoreGiorni contatore = null;
        Host.Build(() =>
        {
            contatore = new GameObject("ContatoreGiorni").AddComponent<ContatoreGiorni>();
            // The date string is built as day/month/year from today plus three days, so it always
            // falls inside the seven-day notice window set next.
            var data = System.DateTime.Today.AddDays(3);
            contatore.dataProssimoAggiornamento = data.Day + "/" + data.Month + "/" + data.Year;
            contatore.giorniInCuiTenereNotifica = 7;
            contatore.UI_BloccoGiorniMancanti = new GameObject("GiorniMancanti");
            contatore.UI_BloccoNotificaNewToy = new GameObject("NotificaNewToy");
            contatore.UI_BloccoNewToyIsComing = new GameObject("NewToyIsComing");
            contatore.scrittaGiorniUnita = new GameObject("Unita").AddComponent<Text>();
        });
        // One frame runs the counter's start-up, which reads the date and switches the three
        // blocks.
        Host.Step();
        // Two whole days and part of a third are left.
        Assert.Equal("2", contatore.scrittaGiorniUnita.text);
        // Inside the window the new-toy notice is expected on and the days-left block off.
        Assert.True(contatore.UI_BloccoNotificaNewToy.activeSelf);
        Assert.False(contatore.UI_BloccoGiorniMancanti.activeSelf);
    }

    [Fact]
    public void OptionsBarIconColoursItsSettingAndLeavesWithTheBar()
    {
        IconaBarraOpzioni icona = null;
        Host.Build(() =>
        {
            var go = new GameObject("IconaSuono");
            icona = go.AddComponent<IconaBarraOpzioni>();
            icona.tipoIcona = TipoIconaBarraOpzioni.Suono;
            icona.sprite = go.AddComponent<Image>();
            icona.transizione = go.AddComponent<Transizione>();
            icona.transizione.USCITA = true;
            icona.transizione.animazioneEntrata = new Transizione.AnimazioneCompleta();
            icona.transizione.animazioneUscita = new Transizione.AnimazioneCompleta();
            icona.coloreAccesa = Color.white;
            icona.coloreSpenta = Color.gray;
        });

        // Off then on: the icon's Image must take coloreSpenta, then coloreAccesa.
        icona.SetAccesa(false);
        Assert.Equal(Color.gray, icona.sprite.color);
        icona.SetAccesa(true);
        Assert.Equal(Color.white, icona.sprite.color);
        // The exit transition has no animation, so a single frame is expected to finish it and
        // deactivate the icon's object.
        icona.Esci();
        Host.Step();
        Assert.False(icona.gameObject.activeSelf);
    }

    [Fact]
    public void SoundsPlayOnTheManagersChannelsWithTheLimitTheSceneSets()
    {
        AudioSource lontano = null;
        Host.Build(() =>
        {
            new GameObject("AudioManager").AddComponent<AudioManager>();
            new GameObject("Limite").AddComponent<SetMaxSuoniContemporanei>().maxSuoniContemporanei = 2;
            lontano = new GameObject("Fontana").AddComponent<AudioSource>();
            lontano.maxDistance = 100f;
            lontano.gameObject.AddComponent<TogliLimiteMaxSuoniContemporanei>();
        });
        Host.Step();

        // A tenth-of-a-second mono clip at 44100 Hz, enough for a one-shot to be counted.
        var clip = AudioClip.Create("pop", 4410, 1, 44100, false);
        // Channel 2 is expected to map to the third AudioSource under the manager, which must have
        // counted exactly one one-shot.
        AudioManager.Instance.Play(clip, channel: 2);
        Assert.Equal(2, AudioManager.Instance.maxSuoniContemporanei);
        Assert.Equal(1, Host.OneShots(AudioManager.Instance.GetComponentsInChildren<AudioSource>()[2]));
        // The expected range is 100 × 0.15 / (20 × smoothDeltaTime); with a smoothDeltaTime of
        // 1/60 s that would be 15 / (1/3) = 45, so the value depends on the frame time the host
        // reports.
        Assert.Equal(100f * 0.15f / (20f * Time.smoothDeltaTime), lontano.maxDistance, 3);
    }

    [Fact]
    public void TheDeviceVibratesOnlyWithVibrationOn()
    {
        var vibrazione = VibrationManager.instance;
        // With vibration off, even a heavy vibration must leave the host's count at 0.
        vibrazione.SetVibrazioneAttiva(false);
        vibrazione.VibraHeavy();
        Assert.Equal(0, Host.Vibrations);

        vibrazione.SetVibrazioneAttiva(true);
        // Without waiting for completion the call returns at once while the vibration is still
        // running; 0.1 s later it is expected to have stopped.
        vibrazione.VibraLight(waitForComplete: false);
        Assert.Equal(1, Host.Vibrations);
        Assert.True(vibrazione.IsVibrating());
        Host.StepSeconds(0.1f);
        Assert.False(vibrazione.IsVibrating());
    }

    [Fact]
    public void GraphicsTakeTheDefaultPipelineItsShadowsAndASlowFrameRateLowersThem()
    {
        var pipeline = ScriptableObject.CreateInstance<UniversalRenderPipelineAsset>();
        FpsPerformanceTuner tuner = null;
        Host.Build(() =>
        {
            var go = new GameObject("Grafica");
            var predefinite = go.AddComponent<ImpostazioniGraficheDefault>();
            // impostazioniRenderPipeline is private, so it is set by reflection; renaming that
            // field makes GetField return null and this line throw.
            typeof(ImpostazioniGraficheDefault).GetField("impostazioniRenderPipeline", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(predefinite, pipeline);
            var ombre = go.AddComponent<ImpostazioniShadowURP>();
            typeof(ImpostazioniShadowURP).GetField("impostazioniRenderPipeline", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ombre, pipeline);
            ombre.applicaOnStart = true;
            ombre.distanzaMassima = 20f;
            tuner = go.AddComponent<FpsPerformanceTuner>();
            tuner.onStart = true;
            tuner.frequenzaInvocazioneEventi = 4f;
            var sotto30 = new FpsPerformanceTuner.EventoFPS { sogliaFPS = 30, eventoSottoFPS = new UnityEvent(), eventoSopraFPS = new UnityEvent() };
            sotto30.eventoSottoFPS.AddListener(() => ombre.distanzaMassima = 5f);
            sotto30.eventoSottoFPS.AddListener(ombre.ApplicaImpostazioni);
            sotto30.eventoSopraFPS.AddListener(() => ombre.distanzaMassima = 20f);
            sotto30.eventoSopraFPS.AddListener(ombre.ApplicaImpostazioni);
            // The 20 fps entry comes first and the 30 fps entry second; only the second has
            // listeners, which move the shadow distance between 5 and 20 and reapply it.
            tuner.listaEventi = new[] { new FpsPerformanceTuner.EventoFPS { sogliaFPS = 20, eventoSottoFPS = new UnityEvent(), eventoSopraFPS = new UnityEvent() }, sotto30 };
            // The default pipeline is applied while the scene is built, so after one frame
            // GraphicsSettings holds the test's asset with the start-up shadow distance of 20.
            predefinite.ImpostaDefault();
        });
        Host.Step();
        Assert.Same(pipeline, GraphicsSettings.renderPipelineAsset);
        Assert.Equal(20f, pipeline.shadowDistance);

        // At 25 fps only the 30 fps threshold is crossed; half a second of such frames is expected
        // to move the tuner to band 1 and, through the 30 entry's below event, set shadows to 5.
        Host.FrameTime = 0.04f; // 25 frames a second
        Host.StepSeconds(0.5f);
        Assert.Equal(1, tuner.fasciaAttuale);
        Assert.Equal(5f, pipeline.shadowDistance);

        // 0.02 s a frame is 50 fps, above both thresholds, so the tuner is expected back in band 0
        // with shadows restored to 20.
        Host.FrameTime = 0.02f;
        Host.StepSeconds(0.5f);
        Assert.Equal(0, tuner.fasciaAttuale);
        Assert.Equal(20f, pipeline.shadowDistance);
    }

    /// A translated string with its English and Italian texts, indexed by language as the asset is.
    static StringaTradotta Stringa(string inglese, string italiano)
    {
        var stringa = ScriptableObject.CreateInstance<StringaTradotta>();
        // The array stops at Italian's slot and English's slot must lie below it, which holds in
        // SystemLanguage.
        stringa.listaTraduzioni = new Traduzione[(int)SystemLanguage.Italian + 1];
        // Every other language gets an empty entry so that no slot the translation code reads is
        // null.
        for (int i = 0; i < stringa.listaTraduzioni.Length; i++) stringa.listaTraduzioni[i] = new Traduzione((SystemLanguage)i, 0, "");
        stringa.listaTraduzioni[(int)SystemLanguage.English] = new Traduzione(SystemLanguage.English, 1, inglese);
        stringa.listaTraduzioni[(int)SystemLanguage.Italian] = new Traduzione(SystemLanguage.Italian, 0, italiano);
        return stringa;
    }

    [Fact]
    public void LabelsAndImagesTranslateThemselvesInTheDeviceOrSimulatedLanguage()
    {
        // With the device language equal to the image component's lingua, the test expects
        // spriteCinese to be placed on the image.
        Host.SetLanguage(SystemLanguage.Italian);
        var stringa = Stringa("Settings", "Impostazioni");
        var cinese = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        Text etichetta = null, etichettaSimulata = null;
        Image immagine = null;
        Host.Build(() =>
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            etichetta = Etichetta(stringa);
            var go = new GameObject("Logo");
            immagine = go.AddComponent<Image>();
            var traduci = go.AddComponent<TraduciImmagine>();
            traduci.immagine = immagine;
            traduci.spriteCinese = cinese;
            traduci.lingua = SystemLanguage.Italian;
        });
        Host.Step();
        Assert.Equal("Impostazioni", etichetta.text);
        // In Italian the label must keep best fit off; in the simulated English scene below it
        // must turn best fit on.
        Assert.False(etichetta.resizeTextForBestFit);
        Assert.Same(cinese, immagine.sprite);

        // A scene that simulates English.
        Host.Build(() =>
        {
            new GameObject("SimulaLinguaggio").AddComponent<SimulaLinguaggio>().lingua = SystemLanguage.English;
            etichettaSimulata = Etichetta(stringa);
        });
        Host.Step();
        Assert.Equal("Settings", etichettaSimulata.text);
        Assert.True(etichettaSimulata.resizeTextForBestFit);
        // Valore still answers in English after the frame, so the simulated language outlives the
        // scene step that set it.
        Assert.Equal("Settings", stringa.Valore());
    }

    static Text Etichetta(StringaTradotta stringa)
    {
        var go = new GameObject("Etichetta");
        var testo = go.AddComponent<Text>();
        go.AddComponent<Scritta>();
        var traduzione = go.AddComponent<Traduzione_UI>();
        traduzione.usaStringaGlobale = false;
        traduzione.assetTraduzione = stringa;
        // An empty per-label list and usaStringaGlobale off leave assetTraduzione as the only
        // source of the label's text.
        traduzione.listaTraduzioni = new Traduzione_UI.ListaTraduzioni { listaElementi = new Traduzione[0] };
        return testo;
    }

    [Fact]
    public void TermsTakeTheirTranslatedTitleAndAddressWhichTheWebViewLoads()
    {
        var termini = Stringa("https://example.com/terms", "https://example.com/termini");
        MenuWebView menu = null;
        Host.Build(() =>
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            var go = new GameObject("MenuWebView");
            go.AddComponent<Animator>().SetBool("open", true);
            menu = go.AddComponent<MenuWebView>();
            menu.termsL10n = termini;
            // The title label starts with empty texts; InitializeTerms must replace them with the
            // terms string, whose English entry the test expects.
            menu.titleL10nUI = Etichetta(Stringa("", "")).GetComponent<Traduzione_UI>();
        });
        Host.Step();

        menu.InitializeTerms();
        Assert.Equal("https://example.com/terms", menu.titleL10nUI.GetComponent<Text>().text);
        menu.ShowWebView();
        // loadedUrls is cleared on Host's reset, so Single proves ShowWebView loaded exactly one
        // address in this test.
        Assert.Equal("https://example.com/terms", Host.WebViewUrls.Single());
        menu.Close();
        Assert.False(menu.GetComponent<Animator>().GetBool("open"));
    }

    [Fact]
    public void ShareTakesAScreenshotWithoutTheOptionsBar()
    {
        // The 64 × 32 screen is what makes the screenshot's width checkable below.
        Host.SetScreen(64, 32);
        ShareMio share = null;
        Host.Build(() =>
        {
            share = new GameObject("Share").AddComponent<ShareMio>();
            share.barraOpzioni = new GameObject("BarraOpzioni");
            share.subject = "Antistress";
            share.text = "Look at my toy";
        });

        // The options bar is hidden at once and shown again after a frame, so the screenshot is
        // taken without it in between.
        share.Share();
        Assert.False(share.barraOpzioni.activeSelf);
        Host.Step();
        Assert.True(share.barraOpzioni.activeSelf);
        var screenshot = new Texture2D(1, 1);
        // The screenshot is read back from screenshot.png in the temporary cache folder and must
        // decode as an image 64 pixels wide.
        Assert.True(screenshot.LoadImage(System.IO.File.ReadAllBytes(System.IO.Path.Combine(Application.temporaryCachePath, "screenshot.png"))));
        Assert.Equal(64, screenshot.width);
    }

    [Fact]
    public void LinkButtonsOpenTheirAddressesForTheDevice()
    {
        Host.SetLanguage(SystemLanguage.ChineseSimplified);
        OpenUrl sito = null;
        ApriLinkUrl store = null;
        Trailer trailer = null;
        Host.Build(() =>
        {
            new GameObject("UiManager").AddComponent<UiManager>();
            sito = new GameObject("Sito").AddComponent<OpenUrl>();
            sito.url = "https://example.com";
            store = new GameObject("Store").AddComponent<ApriLinkUrl>();
            store.diversificaUrl = true;
            store.urlAndroid = "https://play.google.com/store/apps/details?id=example";
            store.urlIOS = "https://apps.apple.com/app/example";
            trailer = new GameObject("Trailer").AddComponent<Trailer>();
            trailer.linkYoutube = "https://youtube.com/watch?v=trailer";
            trailer.linkForChina = "https://bilibili.com/video/trailer";
        });

        sito.ApriUrl();
        store.ApriLink();
        trailer.ApriUrl();
        // With simplified Chinese set, the trailer must open its China link, and the store button
        // its Android address.
        Assert.Equal(new[] { "https://example.com", "https://play.google.com/store/apps/details?id=example", "https://bilibili.com/video/trailer" }, Host.OpenedUrls);
    }

    [Fact]
    public void SupportComposesAnEmailWithTheInspectorsAddressSubjectAndText()
    {
        Assistenza assistenza = null;
        Canvas overlay = null;
        Host.Build(() =>
        {
            var main = new GameObject("Main").AddComponent<Main>();
            main.contattaci = new GameObject("Contattaci").AddComponent<Contattaci>();
            overlay = new GameObject("CanvasOverlay").AddComponent<Canvas>();
            main.ui = new Main.Interfaccia { canvasOverlay = overlay };
            assistenza = new GameObject("Assistenza").AddComponent<Assistenza>();
            assistenza.parametriMail = new Assistenza.ParametriMail { mail = "support@example.com", oggetto = "Help", messaggio = "My toys & me" };
        });

        assistenza.Contatta();
        // Subject and body are URL-encoded: "My toys & me" becomes My%20toys%20%26%20me, spaces as
        // %20 and the ampersand as %26.
        Assert.Equal("mailto:support@example.com?subject=Help&body=My%20toys%20%26%20me", Host.OpenedUrls.Single());
        // Contacting support must also place exactly one Contattaci under the overlay canvas set
        // in Main's ui.
        Assert.Single(overlay.GetComponentsInChildren<Contattaci>());
    }

    /// <summary>
    /// A loader whose entrance and exit are both enabled but hold empty animations, so its
    /// transitions complete without running any tween.
    /// </summary>
    static Transizione Loader(GameObject go)
    {
        var loader = go.AddComponent<Transizione>();
        loader.ENTRATA = loader.USCITA = true;
        loader.animazioneEntrata = new Transizione.AnimazioneCompleta();
        loader.animazioneUscita = new Transizione.AnimazioneCompleta();
        return loader;
    }

    [Fact]
    public void ResetReloadsTheToysSceneBehindTheLoader()
    {
        // Each load of Toy builds a fresh Bolla at the origin, so a position back at zero proves
        // the scene was reloaded.
        Host.RegisterScene("Toy", () =>
        {
            new GameObject("Bolla");
            new GameObject("Reset").AddComponent<ResettaGiocattoloAttivo>();
        });
        GameResetter resetter = null;
        Host.Build(() =>
        {
            var go = new GameObject("GameResetter");
            // The resetter and its loader canvas live outside the Toy scene and must survive its
            // reload.
            Object.DontDestroyOnLoad(go);
            resetter = go.AddComponent<GameResetter>();
            resetter.canvasLoader = new GameObject("CanvasLoader");
            resetter.canvasLoader.transform.SetParent(go.transform);
            resetter.canvasLoader.SetActive(false);
            resetter.loader = Loader(resetter.canvasLoader);
        });
        Host.LoadScene("Toy");
        GameObject.Find("Bolla").transform.position = Vector3.one;

        Object.FindObjectOfType<ResettaGiocattoloAttivo>().Resetta();
        Host.Step();
        Assert.Equal(Vector3.zero, GameObject.Find("Bolla").transform.position);

        GameObject.Find("Bolla").transform.position = Vector3.one;
        resetter.ResettaGioco();
        // The loader is expected to turn on as soon as the reset starts, before any frame runs.
        Assert.True(resetter.canvasLoader.activeSelf);
        // RunUntil returns false if the reset has not ended within its limit of 100, which fails
        // the test instead of hanging it.
        Assert.True(Host.RunUntil(() => !resetter.isResettandoGioco, 100));
        Assert.Equal(Vector3.zero, GameObject.Find("Bolla").transform.position);
        Assert.False(resetter.canvasLoader.activeSelf);
    }

    [Fact]
    public void BrireVioBuildShowsItsObjectsAndACouponInTheListGivesCoins()
    {
        BrireVioManager brireVio = null;
        InterfacciaCouponBrirevio coupon = null;
        Telefono telefono = null;
        Host.Build(() =>
        {
            brireVio = new GameObject("BrireVio").AddComponent<BrireVioManager>();
            brireVio.oggettiDaMostrare = new[] { new GameObject("Logout") };
            brireVio.oggettiDaNascondere = new[] { new GameObject("Login") };
            new GameObject("CouponSystem").AddComponent<CouponSystem>().whitelist = new[] { "CALMA2024" };
            telefono = new GameObject("Telefono").AddComponent<Telefono>();
            telefono.schermate = new[] { new GameObject("Home"), new GameObject("Monete") };
            var go = new GameObject("Coupon");
            go.AddComponent<Animator>();
            coupon = go.AddComponent<InterfacciaCouponBrirevio>();
            coupon.bottone = new GameObject("Invia").AddComponent<Button>();
            coupon.inputField = new GameObject("Codice").AddComponent<InputField>();
            coupon.loader = Loader(new GameObject("Loader"));
            coupon.loader.gameObject.SetActive(false);
        });
        // Switching to the BrireVio build and initialising it must show oggettiDaMostrare, hide
        // oggettiDaNascondere and keep ads enabled.
        brireVio.MettiBuildBrireVio();
        brireVio.Inizializza();
        Assert.True(brireVio.IsAdsEnabled());
        Assert.True(brireVio.oggettiDaMostrare[0].activeSelf);
        Assert.False(brireVio.oggettiDaNascondere[0].activeSelf);

        Host.Step();
        // The send button starts disabled with the field empty and is expected to enable once any
        // text is typed.
        Assert.False(coupon.bottone.interactable);
        coupon.inputField.text = "SBAGLIATO";
        Host.Step();
        Assert.True(coupon.bottone.interactable);
        // Pressed twice: the first result stops the second submit, whose loader copy still goes.
        coupon.InserisciCoupon();
        Host.Step();
        coupon.InserisciCoupon();
        Host.StepSeconds(1.6f);
        // Only one failure trigger may reach the coupon's Animator however many submits were made,
        // and 966 expects every loader copy gone after 1.6 s.
        Assert.Equal(new[] { "Fallimento" }, Host.AnimatorTriggers(coupon.GetComponent<Animator>()));
        Assert.Empty(Object.FindObjectsOfType<Transizione>());

        coupon.inputField.text = "CALMA2024";
        coupon.InserisciCoupon();
        Host.StepSeconds(1.1f);
        // The whitelisted code is expected to credit 50000 coins and switch the phone from its
        // home screen to its coins screen.
        Assert.Equal(50000, CouponSystem.instance.monete);
        Assert.True(telefono.schermate[1].activeSelf);
        Assert.False(telefono.schermate[0].activeSelf);
    }

    [Fact]
    public void TappingTheTermsLinkNavigatesAndTappingBesideItDoesNot()
    {
        GameObject canvas = null;
        Host.Build(() =>
        {
            canvas = new GameObject("Terms", typeof(RectTransform));
            canvas.AddComponent<TermsHyperlinkHandler>();
            var text = new GameObject("Text", typeof(RectTransform)).AddComponent<TMPro.TextMeshProUGUI>();
            text.transform.SetParent(canvas.transform);
            // The text is 1000 wide on a parent at the origin; the link word sits in the
            // right-hand part, so a click at x = 300 lands on it and one at -400 does not.
            text.rectTransform.sizeDelta = new Vector2(1000f, 100f);
            text.text = "Read the <link=\"this_file_path\">terms</link>";
        });

        Host.PointerClick(canvas, new Vector2(-400f, 0f));
        Assert.DoesNotContain(Host.Log, l => l.Contains("Navigation to"));
        Host.PointerClick(canvas, new Vector2(300f, 0f));
        // The click on the link is expected to log exactly "Navigation to None", while the click
        // beside it logs no navigation at all.
        Assert.Contains("[Log] Navigation to None", Host.Log);
    }
}
