/*
 * Drives the toy scenes through the Host's simulated frames, touches, mouse, triggers, key presses
 * and accelerometer, and then checks positions, counts, texts and the sounds played. Each test
 * builds its objects inside Host.Build and wires the Touchable events to the toy's handlers by
 * hand. Most tests call Telecamera, so in the front view a screen point maps to world as (pixel −
 * 500) / 100. Suonato and Host.OneShots count one-shots: on the AudioManager's sources for sounds
 * it plays, on the toy's own AudioSource otherwise. The test base resets the Host before each
 * test, so nothing carries over between them.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ToysPart4Tests : TestBase
{
    /// <summary>
    /// 4410 samples at 44100 Hz on one channel give a clip of 0.1 s; only its identity matters to
    /// the sound checks.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 4410, 1, 44100, false);

    /// How many times the clip was played as a one-shot on any of the sources under the object.
    static int Suonato(Component audio, AudioClip clip) => audio.GetComponentsInChildren<AudioSource>().Count(s => Host.LastOneShot(s) == clip);

    [Fact]
    public void HeartbreakerHalfDraggedIntoItsTriggerRejoinsTheHeartAtTheOriginOnce()
    {
        CuoreHeartbreaker cuore = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            cuore = new GameObject("Cuore").AddComponent<CuoreHeartbreaker>();
            cuore.velocitaAnimazione = 2f;
            cuore.curvaAnimazione = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            cuore.particelle = new GameObject("Particelle").AddComponent<ParticleSystem>();
            cuore.suono = Clip("unione");
            PezzoCuoreSpezzato Pezzo(string nome, Vector3 posizione)
            {
                var pezzo = new GameObject(nome).AddComponent<PezzoCuoreSpezzato>();
                pezzo.gameObject.AddComponent<BoxCollider>();
                pezzo.transform.position = posizione;
                pezzo.draggable = pezzo.gameObject.AddComponent<Draggable>();
                pezzo.touchable = pezzo.gameObject.AddComponent<Touchable>();
                pezzo.touchable.eventi.onPress.AddListener(pezzo.draggable.OnPress);
                pezzo.touchable.eventi.onKeep.AddListener(pezzo.draggable.OnKeep);
                pezzo.touchable.eventi.onRelease.AddListener(pezzo.draggable.OnRelease);
                return pezzo;
            }
            cuore.pezzo1 = Pezzo("Pezzo1", new Vector3(-3f, 1f, 0f));
            cuore.pezzo2 = Pezzo("Pezzo2", new Vector3(2f, -2f, 0f));
            foreach (var i in new[] { 1, 2 })
            {
                var trigger = new GameObject("Trigger" + i).AddComponent<CuoreSpezzatoTrigger>();
                trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                trigger.cuore = cuore;
                if (i == 1) cuore.triggerPezzo1 = trigger; else cuore.triggerPezzo2 = trigger;
            }
        });

        // The finger drags half 1 into its trigger; held on, it no longer moves the half, which joins the other.
        Host.TouchDown(0, new Vector2(200f, 600f));
        Host.Step();
        Host.TouchMove(0, new Vector2(300f, 600f));
        Host.Step();
        // The half followed the finger exactly, from x = −3 to x = −2.
        Assert.Equal(-2f, cuore.pezzo1.transform.position.x, 3);
        // Half 1 is reported entering both triggers, yet both colliders end up off and the sound
        // plays only once, so the join runs a single time.
        Host.Trigger(cuore.triggerPezzo1.gameObject, cuore.pezzo1.gameObject);
        Host.Trigger(cuore.triggerPezzo2.gameObject, cuore.pezzo1.gameObject);
        Assert.False(cuore.triggerPezzo1.GetComponent<BoxCollider>().enabled);
        Assert.False(cuore.triggerPezzo2.GetComponent<BoxCollider>().enabled);
        // The finger keeps moving for 50 frames, but both halves end at the origin rather than
        // under it.
        for (int i = 0; i < 50; i++) { Host.TouchMove(0, new Vector2(300f + i, 600f)); Host.Step(); }
        Assert.Equal(Vector3.zero, cuore.pezzo1.transform.position);
        Assert.Equal(Vector3.zero, cuore.pezzo2.transform.position);
        Assert.Equal(50f, cuore.pezzo2.transform.localEulerAngles.z, 2);
        Assert.Equal(1, Suonato(audio, cuore.suono));

        // Whole, the heart no longer comes apart under a finger.
        Host.TouchUp(0);
        // A new finger at screen (500, 500) lands on the world origin, where the whole heart now
        // lies; dragging it one unit right leaves both halves where they are.
        Host.TouchDown(1, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchMove(1, new Vector2(600f, 500f));
        Host.Step();
        Assert.Equal(Vector3.zero, cuore.pezzo1.transform.position);
        Assert.Equal(Vector3.zero, cuore.pezzo2.transform.position);
    }

    [Fact]
    public void EnvelopesAreScatteredInsideTheLimitsAndTappingTheHeartOnePlaysItsSound()
    {
        EnvelopeController buste = null;
        AudioManager audio = null;
        Camera camera = null;
        Host.Build(() =>
        {
            camera = Telecamera();
            // The camera is orthographic, so moving it back to z = −130 changes how x and y map to
            // the screen not at all; it only keeps the heart envelope at z = 50 in front of it.
            camera.transform.position = new Vector3(0f, 0f, -130f);
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            buste = new GameObject("Buste").AddComponent<EnvelopeController>();
            // The plain envelope serves as both the prefab list and the object list.
            buste.listaBustePrefab = buste.listaBusteObj = new[] { new GameObject("Busta") };
            var bustaCuore = new GameObject("BustaCuore");
            bustaCuore.AddComponent<BoxCollider>();
            bustaCuore.AddComponent<Touchable>();
            bustaCuore.transform.position = new Vector3(0f, 0f, 50f);
            buste.listaBusteCuorePrefab = new[] { bustaCuore };
            buste.busteDaCreare = 5;
            buste.container = new GameObject("Container").transform;
            buste.suonoTrovato = Clip("trovato");
            Transform Limite(float x, float y) { var t = new GameObject("Limite").transform; t.position = new Vector3(x, y, 0f); return t; }
            buste.limiteSx = Limite(-2f, 0f); buste.limiteDx = Limite(2f, 0f);
            buste.limiteGiu = Limite(0f, -1f); buste.limiteSu = Limite(0f, 1f);
        });
        Host.Step();

        // Five envelopes are made; the asserts below check that each lies within x −2..2 and y
        // −1..1, the four limit transforms.
        Assert.Equal(5, buste.container.childCount);
        for (int i = 0; i < 5; i++)
        {
            var p = buste.container.GetChild(i).position;
            Assert.InRange(p.x, -2f, 2f);
            Assert.InRange(p.y, -1f, 1f);
        }
        // Only the heart envelope's prefab has a Touchable, so Single finds exactly the one heart
        // among the five.
        var cuore = Enumerable.Range(0, 5).Select(buste.container.GetChild).Single(t => t.GetComponent<Touchable>() != null);
        // The tap goes to the heart's own screen point, wherever the scatter put it.
        Host.TouchDown(0, camera.WorldToScreenPoint(cuore.position));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Assert.Equal(1, Suonato(audio, buste.suonoTrovato));
    }

    [Fact]
    public void RubbingTheMatchOnTheSandpaperLightsItAndItBurnsOut()
    {
        Fiammifero fiammifero = null;
        ControllerFiammiferi controller = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            controller = new GameObject("Controller").AddComponent<ControllerFiammiferi>();
            fiammifero = new GameObject("Fiammifero").AddComponent<Fiammifero>();
            fiammifero.transform.SetParent(controller.transform);
            fiammifero.gameObject.AddComponent<BoxCollider>();
            fiammifero.controller = controller;
            fiammifero.draggable = fiammifero.gameObject.AddComponent<Draggable>();
            var touchable = fiammifero.gameObject.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(fiammifero.draggable.OnPress);
            touchable.eventi.onKeep.AddListener(fiammifero.draggable.OnKeep);
            touchable.eventi.onRelease.AddListener(fiammifero.draggable.OnRelease);
            fiammifero.ossa = new[] { new GameObject("Osso0").transform, new GameObject("Osso1").transform, new GameObject("Osso2").transform };
            fiammifero.meshRenderer = fiammifero.gameObject.AddComponent<SkinnedMeshRenderer>();
            fiammifero.meshRenderer.material = new Material((Shader)null);
            fiammifero.animazione = fiammifero.gameObject.AddComponent<Animation>();
            fiammifero.particellaFiammataIniziale = new GameObject("Fiammata").AddComponent<ParticleSystem>();
            fiammifero.suonoBruciando = fiammifero.gameObject.AddComponent<AudioSource>();
            fiammifero.suonoBruciando.clip = Clip("bruciando");
            fiammifero.suonoBruciando.loop = true;
            fiammifero.suoniFiammiferoAcceso = new[] { Clip("acceso") };
            fiammifero.suonoBruciatoInMano = Clip("bruciato");
            fiammifero.luce = new GameObject("Luce").AddComponent<LuceFiammiferi>();
            fiammifero.luce.luceFiammifero = fiammifero.luce.gameObject.AddComponent<Light>();
            fiammifero.luce.luceFiammifero.intensity = 2f;
            fiammifero.luce.materiale = new Material((Shader)null);
            var testa = fiammifero.testa = new GameObject("Testa").AddComponent<TestaFiammifero>();
            testa.transform.SetParent(fiammifero.transform);
            testa.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            testa.enabled = false;
            testa.fiammifero = fiammifero;
            testa.particelle = new GameObject("Fiamma").AddComponent<ParticleSystem>();
            testa.suonoSfregamento = testa.gameObject.AddComponent<AudioSource>();
            testa.particelleMassime = 20f;
            testa.sogliaTempoSfregamento = 0.05f;
            testa.sogliaSfregamentoTotale = 3f;
            testa.modificatoreVelocitaSfregamento = 1f;
            testa.randomSfregamento = new Vector2(0f, 0.5f);
            var carta = new GameObject("CartaVetrata");
            carta.AddComponent<BoxCollider>().isTrigger = true;
            carta.transform.position = new Vector3(0f, 5f, 0f);
        });
        // The burn speed is set after Build so the burn takes one second at 1 per second.
        fiammifero.velocitaBruciatura = 1f;
        Host.Step();

        // Rubbing away from the sandpaper does not count.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        for (int i = 0; i < 10; i++) { Host.TouchMove(0, new Vector2(i % 2 == 0 ? 600f : 400f, 500f)); Host.Step(); }
        Assert.False(fiammifero.acceso);

        // The head is reported entering the sandpaper's trigger; from then on the same
        // back-and-forth rub counts, and up to 30 moves are allowed to reach the thresholds.
        Host.Trigger(fiammifero.testa.gameObject, GameObject.Find("CartaVetrata"));
        for (int i = 0; i < 30 && !fiammifero.acceso; i++) { Host.TouchMove(0, new Vector2(i % 2 == 0 ? 600f : 400f, 500f)); Host.Step(); }
        Assert.True(fiammifero.acceso);
        Assert.Equal(1, controller.fiammiferiAccesi);
        Assert.True(fiammifero.suonoBruciando.isPlaying);
        Assert.Equal(1, Suonato(audio, fiammifero.suoniFiammiferoAcceso[0]));
        // The material intensity copies the light's intensity of 2 set at build.
        Assert.Equal(2f, fiammifero.luce.materiale.GetFloat("_Intensita"));

        // At a burn speed of 1, 1.1 s burns the match fully: bruciato stops at 1, the speed drops
        // to 0 and the lit count goes back from 1 to 0.
        Host.StepSeconds(1.1f);
        Assert.Equal(1f, fiammifero.bruciato);
        Assert.Equal(0f, fiammifero.velocitaBruciatura);
        Assert.Equal(0, controller.fiammiferiAccesi);
        Assert.False(fiammifero.suonoBruciando.isPlaying);
        Assert.Equal(0f, fiammifero.luce.materiale.GetFloat("_Intensita"));
        Host.Step(5);
        // The strike, then the burnt sound once.
        Assert.Equal(1, Suonato(audio, fiammifero.suonoBruciatoInMano));
        // The two one-shots on the AudioManager's sources are the strike and the burnt sound; the
        // looping burn sound is on the match's own source and counts for nothing here.
        Assert.Equal(2, audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots));
    }

    [Fact]
    public void FidgetCubeButtonGoesInWithItsSoundAndComesBackOnAQuickRelease()
    {
        FidgetCube cubo = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            cubo = new GameObject("FidgetCube").AddComponent<FidgetCube>();
            cubo.coloriCasuali = new[] { Color.green };
            cubo.materialePlastica = new Material((Shader)null);
            cubo.velocitaBottoni = 0.2f;
            cubo.rientranzaBottoni = 0.4f;
            cubo.suonoBottone = Clip("bottone");
            var bottone = new GameObject("Bottone");
            bottone.AddComponent<MeshRenderer>();
            bottone.AddComponent<BoxCollider>();
            var touchable = bottone.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(t => cubo.PremiBottone(0));
            touchable.eventi.onRelease.AddListener(t => cubo.RilasciaBottone(0));
            cubo.bottoni = new[] { bottone.transform };
            cubo.sfera = new GameObject("Sfera").transform;
            cubo.sferaY = new GameObject("SferaY").transform;
            cubo.sferaY.gameObject.AddComponent<MeshRenderer>();
            cubo.colliderJoystick = new GameObject("ColliderJoystick").transform;
            cubo.colliderGirello = new GameObject("ColliderGirello").transform;
        });
        Host.Step();
        // With one random colour listed, the button's material is sure to be green.
        Assert.Equal(Color.green, cubo.bottoni[0].GetComponent<Renderer>().material.color);

        // A release while the button is still going in sends it back out.
        Host.TouchDown(0, new Vector2(500f, 500f));
        // The button at the origin is under the touch; three frames leave it part way in, between
        // −0.01 and −0.2, with its sound already played once.
        Host.Step(3);
        Assert.InRange(cubo.bottoni[0].localPosition.z, -0.2f, -0.01f);
        Assert.Equal(1, Suonato(audio, cubo.suonoBottone));

        Host.TouchUp(0);
        // 0.3 s is enough at this speed for the button to come all the way back to z = 0 after an
        // early release.
        Host.StepSeconds(0.3f);
        Assert.Equal(0f, cubo.bottoni[0].localPosition.z, 3);

        // A press held until the button is fully in also comes back out on release.
        Host.TouchDown(1, new Vector2(500f, 500f));
        Host.StepSeconds(0.3f);
        // −0.2 is the depth the test expects once the button is fully in.
        Assert.Equal(-0.2f, cubo.bottoni[0].localPosition.z, 3);
        Host.TouchUp(1);
        Host.StepSeconds(0.3f);
        Assert.Equal(0f, cubo.bottoni[0].localPosition.z, 3);
    }

    [Fact]
    public void CupBasketCountsTheHolesAndWinsAtTheSixth()
    {
        GestoreCestinismo gestore = null;
        VittoriaGiochi vittoria = null;
        GameObject buca = null;
        Host.Build(() =>
        {
            vittoria = new GameObject("VC").AddComponent<VittoriaGiochi>();
            vittoria.schermataVittoria = new GameObject("Vittoria");
            vittoria.schermataVittoria.SetActive(false);
            gestore = new GameObject("Cestinismo").AddComponent<GestoreCestinismo>();
            gestore.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            gestore.gameObject.AddComponent<AudioSource>();
            gestore.suonoVittoria = Clip("vittoria");
            gestore.scritta = new GameObject("Scritta").AddComponent<UnityEngine.UI.Text>();
            gestore.pallina = new GameObject("Pallina").transform;
            gestore.posizioni = new Transform[6];
            for (int i = 0; i < 6; i++)
            {
                gestore.posizioni[i] = new GameObject("Posizione" + i).transform;
                gestore.posizioni[i].gameObject.AddComponent<BoxCollider>();
            }
            // The hole is on layer 6; it is reported entering the manager's trigger sphere, which
            // stands for the ball.
            buca = new GameObject("Buca") { layer = 6 };
            buca.AddComponent<BoxCollider>().isTrigger = true;
        });
        Host.Step();
        // The counter text stays empty until the first hole is hit.
        Assert.Equal("", gestore.scritta.text);

        // The ball rests on the holes: that alone neither wins nor turns a hole off.
        Host.Trigger(gestore.gameObject, buca);
        Assert.Equal("Centra le buche!\n1 / 6", gestore.scritta.text);
        // A frame runs between hits, so each of the next four hits lands on its own frame; the
        // count reaches 5 of 6.
        for (int i = 0; i < 4; i++) { Host.Step(); Host.Trigger(gestore.gameObject, buca); }
        Assert.Equal("Centra le buche!\n5 / 6", gestore.scritta.text);
        Assert.Equal(0, Host.OneShots(gestore.GetComponent<AudioSource>()));
        Assert.All(gestore.posizioni, p => Assert.True(p.GetComponent<BoxCollider>().enabled));

        Host.Trigger(gestore.gameObject, buca);
        Assert.Equal("Centra le buche!\n6 / 6", gestore.scritta.text);
        // The sixth hit updates the text at once, but the victory sound and screen come within the
        // next 3.1 s, not in the same call.
        Host.StepSeconds(3.1f);
        Assert.Equal(1, Host.OneShots(gestore.GetComponent<AudioSource>()));
        Assert.True(vittoria.schermataVittoria.activeSelf);
    }

    [Fact]
    public void TurningTheGearsKnobTurnsTheFreeGearsWithToothClicks()
    {
        IngranaggiNuovi ingranaggi = null;
        Ingranaggio ingranaggio = null;
        GestoreIngranaggi gestore = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            // Seen from above: screen right is world x, screen up is world z.
            var camera = Telecamera();
            // From y = 10 looking straight down, screen (600, 500) is world x = 1, z = 0, inside
            // the knob's sphere collider of radius 1.5.
            camera.transform.position = new Vector3(0f, 10f, 0f);
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            new GameObject("ControllerGenerico").AddComponent<ControllerGenerico>();
            new GameObject("RuotazioniLibere").AddComponent<RuotazioniLibere>();
            ingranaggi = new GameObject("Manopola").AddComponent<IngranaggiNuovi>();
            ingranaggi.gameObject.AddComponent<SphereCollider>().radius = 1.5f;
            ingranaggi.colliderManopola = ingranaggi.gameObject.AddComponent<CircleCollider2D>();
            ingranaggi.colliderManopola.radius = 2f;
            ingranaggi.suonoDente = Clip("dente");
            Transform Figlio(string nome) { var t = new GameObject(nome).transform; t.SetParent(ingranaggi.transform, false); return t; }
            ingranaggi.manopola = Figlio("Pomello");
            ingranaggi.roll = Figlio("Roll");
            ingranaggi.yaw = Figlio("Yaw");
            ingranaggi.rotazioneMinimaYaw = Figlio("MinYaw");
            ingranaggi.rotazioneMassimaYaw = Figlio("MaxYaw");
            ingranaggi.rotazioneMinimaRoll = Figlio("MinRoll");
            ingranaggi.rotazioneMassimaRoll = Figlio("MaxRoll");
            ingranaggio = new GameObject("Ingranaggio").AddComponent<Ingranaggio>();
            ingranaggio.transform.position = new Vector3(3f, 0f, 0f);
            ingranaggio.mesh = new GameObject("Mesh").transform;
            ingranaggio.ombra = new GameObject("Ombra").transform;
            ingranaggi.listaIngranaggi = new System.Collections.Generic.List<Ingranaggio> { ingranaggio };
            var touchable = ingranaggi.gameObject.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(ingranaggi.OnPress);
            touchable.eventi.onKeep.AddListener(ingranaggi.OnKeep);
            touchable.eventi.onRelease.AddListener(ingranaggi.OnRelease);
            gestore = new GameObject("GestoreIngranaggi").AddComponent<GestoreIngranaggi>();
            gestore.gameObject.AddComponent<AudioSource>();
            gestore.suono = Clip("clic");
            gestore.sogliaSuono = 1f;
            gestore.manovellaRigid = new GameObject("Manovella").AddComponent<Rigidbody2D>();
            gestore.ingranaggi = new[] { new GameObject("Ingranaggio0").transform };
            gestore.damping = new[] { 0.5f };
        });
        Host.Step();
        // The free gear starts blocked before anything turns.
        Assert.True(ingranaggio.isBlocked);

        // A quarter turn of the finger round the knob, in steps.
        Host.TouchDown(0, new Vector2(600f, 500f));
        Host.Step();
        // Six steps of 15° take the finger a quarter turn, staying 100 pixels (one world unit)
        // from the knob's centre.
        for (int i = 1; i <= 6; i++)
        {
            float a = i * 15f * Mathf.Deg2Rad;
            Host.TouchMove(0, new Vector2(500f + 100f * Mathf.Cos(a), 500f + 100f * Mathf.Sin(a)));
            Host.Step();
        }
        Assert.False(ingranaggio.isBlocked);
        // The gear's mesh has turned away from 0° and its shadow turned by the same amount.
        Assert.NotEqual(0f, Mathf.DeltaAngle(0f, ingranaggio.mesh.eulerAngles.z));
        Assert.Equal(ingranaggio.mesh.eulerAngles.z, ingranaggio.ombra.eulerAngles.z, 3);
        Assert.True(Suonato(audio, ingranaggi.suonoDente) > 0);

        Host.TouchUp(0);
        // 0.6 s after release the gear is blocked again, the roll is back at 0° and the knob's 2D
        // collider has shrunk from 2 to 1.
        Host.StepSeconds(0.6f);
        Assert.True(ingranaggio.isBlocked);
        Assert.Equal(0f, ingranaggi.roll.localEulerAngles.z);
        Assert.Equal(1f, ingranaggi.colliderManopola.radius, 3);

        // The crank turned back 20 degrees past 0 (by the drag's physics) turns gear 0 once by
        // 20 x 0.5, with a click; held still, it turns it no more.
        gestore.manovellaRigid.transform.localEulerAngles = new Vector3(0f, 0f, -20f);
        // The crank is held at −20° for ten frames and the test expects just one click over them.
        Host.Step(10);
        Assert.Equal(10f, gestore.ingranaggi[0].eulerAngles.z, 3);
        Assert.Equal(1, Host.OneShots(gestore.GetComponent<AudioSource>()));
    }

    [Fact]
    public void PluckingTheDaisysEightPetalsWinsAndSpaceBringsThemBack()
    {
        GestoreMargherita margherita = null;
        VittoriaGiochi vittoria = null;
        GameObject dito = null;
        Host.Build(() =>
        {
            margherita = new GameObject("Margherita").AddComponent<GestoreMargherita>();
            margherita.gameObject.AddComponent<AudioSource>();
            margherita.suono = Clip("strappo");
            vittoria = margherita.gameObject.AddComponent<VittoriaGiochi>();
            vittoria.schermataVittoria = new GameObject("Vittoria");
            vittoria.schermataVittoria.SetActive(false);
            margherita.containerPetali = new GameObject("Petali");
            var meshes = ScriptableObject.CreateInstance<ScriptableMesh>();
            meshes.meshes = new[] { new Mesh(), new Mesh() };
            for (int i = 0; i < 8; i++)
            {
                var petalo = new GameObject("Petalo" + i);
                petalo.transform.SetParent(margherita.containerPetali.transform);
                petalo.AddComponent<MeshRenderer>();
                petalo.AddComponent<BoxCollider>();
                petalo.AddComponent<MeshFilter>();
                petalo.AddComponent<NetworkMeshGrafico>().scriptableMesh = meshes;
                petalo.AddComponent<BoxCollider2D>();
                petalo.AddComponent<Rigidbody2D>().gravityScale = 0f;
                var script = petalo.AddComponent<PetaloMargherita>();
                script.gestoreMargherita = margherita;
                script.gravita = 2f;
                script.indice = i;
            }
            dito = new GameObject("Dito");
            dito.AddComponent<CircleCollider2D>().isTrigger = true;
        });
        Host.Step();
        // The butterfly count is read before plucking so the reward can be checked as a
        // difference.
        int farfalle = DataManager.Instance.Inventario.farfalle;

        // The finger plucks the petal it touches, in any order.
        foreach (var i in new[] { 5, 0, 7, 2, 6, 1, 3 }) Host.Trigger2D(margherita.petali[i], dito);
        Assert.Equal(7, margherita.strappati);
        Assert.Equal(7, Host.OneShots(margherita.GetComponent<AudioSource>()));
        // A plucked petal takes its own gravity of 2, set on its script, while the petals still on
        // keep the 0 they were built with.
        Assert.Equal(2f, margherita.petali[5].GetComponent<Rigidbody2D>().gravityScale);
        Assert.False(margherita.petali[7].GetComponent<MeshRenderer>().enabled);
        // Petal 4 is the one not yet plucked, so it alone of those checked stays visible.
        Assert.True(margherita.petali[4].GetComponent<MeshRenderer>().enabled);
        Assert.False(vittoria.vinto);

        Host.Trigger2D(margherita.petali[4], dito);
        // The eighth petal wins at once: the victory screen shows and the petal container is
        // hidden.
        Assert.True(vittoria.schermataVittoria.activeSelf);
        Assert.False(margherita.containerPetali.activeSelf);
        // The win adds 8 × 24 = 192 butterflies to the saved inventory.
        Assert.Equal(farfalle + 8 * 24, DataManager.Instance.Inventario.farfalle);

        // Space brings every petal back as it was built: shown, with its 2D collider on and a
        // gravity of 0.
        Host.KeyDown(KeyCode.Space);
        Host.Step();
        Assert.Equal(0, margherita.strappati);
        Assert.True(margherita.containerPetali.activeSelf);
        Assert.All(margherita.petali, p => Assert.True(p.GetComponent<MeshRenderer>().enabled));
        Assert.All(margherita.petali, p => Assert.True(p.GetComponent<Collider2D>().enabled));
        Assert.Equal(0f, margherita.petali[5].GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void SlidingOverThePeasShootsThemOutCountsThemOnceAndTheFifthEmptiesThePod()
    {
        Pisello[] piselli = new Pisello[5];
        GestorePisello baccello = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            baccello = new GameObject("Baccello").AddComponent<GestorePisello>();
            baccello.gameObject.AddComponent<AudioSource>().clip = Clip("baccello");
            baccello.contatore = new GameObject("Contatore").AddComponent<TextMesh>();
            var suono = Clip("pisello");
            for (int i = 0; i < 5; i++)
            {
                var pisello = piselli[i] = new GameObject("Pisello" + i).AddComponent<Pisello>();
                // The peas lie at world x −2..2, which is screen x 300..700 in steps of 100.
                pisello.transform.position = new Vector3(i - 2f, 0f, 0f);
                pisello.gameObject.AddComponent<SpriteRenderer>();
                pisello.gameObject.AddComponent<BoxCollider2D>();
                pisello.spriteAlzato = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
                pisello.spritePremuto = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
                pisello.suono = suono;
                pisello.gestorePisello = baccello;
                pisello.velocitaBullet = 10f;
                pisello.curvaAnimazione = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                pisello.piselloBullet = new GameObject("Proiettile").transform;
                pisello.piselloBullet.gameObject.SetActive(false);
                pisello.startPositionBullet = new GameObject("Partenza").transform;
                pisello.traiettoriaBullet = new GameObject("Arrivo").transform;
                pisello.traiettoriaBullet.position = new Vector3(0f, 5f, 0f);
                pisello.gameObject.AddComponent<Touchable>().eventi.onEnter.AddListener(t => pisello.OnEnter());
            }
            baccello.piselli = piselli;
        });
        Host.Step();

        void Dito(float x) { Host.TouchMove(0, new Vector2(x, 500f)); Host.Step(); }
        // The finger starts at screen 150 (world x −3.5), beside the pod, so it enters pea 0 only
        // when it slides to 300.
        Host.TouchDown(0, new Vector2(150f, 500f));
        Host.Step();
        Dito(300f);
        Host.Step();
        Assert.True(piselli[0].premuto);
        Assert.Same(piselli[0].spritePremuto, piselli[0].GetComponent<SpriteRenderer>().sprite);
        Assert.True(piselli[0].piselloBullet.gameObject.activeSelf);
        Assert.Equal("1", baccello.contatore.text);
        Assert.Equal(1, Suonato(audio, piselli[0].suono));

        // After 0.6 s the shot is over: the bullet is hidden and left at the end point (0, 5, 0).
        Host.StepSeconds(0.6f);
        Assert.False(piselli[0].piselloBullet.gameObject.activeSelf);
        Assert.Equal(new Vector3(0f, 5f, 0f), piselli[0].piselloBullet.position);

        // Back onto a pressed pea: no count. The fifth pea empties the pod and every pea comes up.
        Dito(150f);
        Dito(300f);
        Assert.Equal("1", baccello.contatore.text);
        // Sliding to 400, 500 and 600 enters peas 1, 2 and 3, taking the count from 1 to 4.
        foreach (var x in new[] { 400f, 500f, 600f }) Dito(x);
        Assert.Equal("4", baccello.contatore.text);
        // Pea 4 at 700 is the fifth: the pod count goes to 1, the pod sound starts and every pea
        // goes back to its raised sprite.
        Dito(700f);
        Assert.Equal(1, baccello.baccelli);
        Assert.True(baccello.GetComponent<AudioSource>().isPlaying);
        Assert.All(piselli, p => Assert.Same(p.spriteAlzato, p.GetComponent<SpriteRenderer>().sprite));
        Host.StepSeconds(0.3f);
        // The counter goes back to 0 within 0.3 s of the fifth pea.
        Assert.Equal("0", baccello.contatore.text);
        // At 600 the finger is over pea 3 again, which is raised now, so it counts once more.
        Dito(600f);
        Assert.Equal("1", baccello.contatore.text);
    }

    [Fact]
    public void PoppingEveryBubbleOfTheWrapCountsThemAndTheWrapRegenerates()
    {
        GestoreBubbleWrap wrap = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            // Layer 18 is given the name "Bolle" before the wrap is built.
            Host.SetLayerName(18, "Bolle");
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            new GameObject("GameManager").AddComponent<GameManager>().suoni = new[] { Clip("0"), Clip("1"), Clip("pop") };
            wrap = new GameObject("BubbleWrap").AddComponent<GestoreBubbleWrap>();
            wrap.xRighe = 2;
            wrap.yColonne = 1;
            wrap.distanzaX = wrap.distanzaY = 2f;
            wrap.tempoRigenerazione = 1f;
            wrap.spriteBolleSane = new Sprite[6];
            wrap.scrittaBolle = new GameObject("Scritta").AddComponent<TextMesh>();
            wrap.suonoApplauso = Clip("applauso");
            // The index fingertip and the proximity point are the same transform, placed at (100,
            // 100) so it starts clear of every bubble.
            wrap.deditoIndice = wrap.deditoProssimita = new GameObject("Dito").transform;
            wrap.deditoIndice.position = new Vector3(100f, 100f, 0f);
            var prefab = wrap.prefabBolla = new GameObject("Bolla");
            prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent<Animator>();
            var bolla = prefab.AddComponent<BollaImballaggio>();
            bolla.coll = prefab.AddComponent<BoxCollider2D>();
            bolla.teleCamera = Camera.main;
            Camera.main.gameObject.AddComponent<Animator>();
            for (int i = 0; i < 2; i++) new GameObject("Figlio" + i).AddComponent<SpriteRenderer>().transform.SetParent(prefab.transform);
            new GameObject("Riflesso").AddComponent<SpriteRenderer>().transform.SetParent(prefab.transform.GetChild(1));
            prefab.SetActive(false);
        });
        Host.Step();
        // The bubbles come from an inactive prefab, so the test turns each one on and wires a
        // press on it to that bubble's Scoppia.
        foreach (var bolla in wrap.bolleImballaggio)
        {
            bolla.gameObject.SetActive(true);
            bolla.gameObject.AddComponent<Touchable>().eventi.onPress.AddListener(t => bolla.Scoppia());
        }
        // Two bubbles spaced 2 apart: bubble 1 sits at local x = 2.
        Assert.Equal(new Vector3(2f, 0f, 0f), wrap.bolleImballaggio[1].transform.localPosition);

        // A tap at the screen centre hits bubble 0 at the origin; it pops, its reflection is
        // hidden, the counter reads 1 and one sound plays.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Assert.True(wrap.bolleImballaggio[0].scoppiata);
        Assert.False(wrap.bolleImballaggio[0].transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.Equal("1", wrap.scrittaBolle.text);
        Assert.Equal(1, audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots));

        // The fingertip (moved by the scene) rests over bubble 1: it pops once, with one sound.
        wrap.deditoIndice.position = new Vector3(2f, 0f, 0f);
        Host.Step(5);
        Assert.True(wrap.bolleImballaggio[1].scoppiata);
        Assert.Equal("2", wrap.scrittaBolle.text);
        Assert.True(wrap.scoperta);
        Assert.Equal(1, Suonato(audio, wrap.suonoApplauso));
        // Three one-shots in all: bubble 0's pop, bubble 1's pop and the applause.
        Assert.Equal(3, audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots));
        wrap.deditoIndice.position = new Vector3(100f, 100f, 0f);

        // With a regeneration time of 1 s, 1.1 s later the wrap is whole again: nothing is popped
        // and bubble 0's collider is back on.
        Host.StepSeconds(1.1f);
        Assert.False(wrap.scoperta);
        Assert.All(wrap.bolleImballaggio, b => Assert.False(b.scoppiata));
        Assert.True(wrap.bolleImballaggio[0].coll.enabled);
    }

    [Fact]
    public void BubblesPopOneAFrameInIndexOrderAndDissolveAndPopAgainWhenOpenedASecondTime()
    {
        foreach (var volta in new[] { 1, 2 })
        {
            // Each pass resets the Host and builds the scene again, so the second pass shows the
            // bubbles behave the same when opened a second time.
            Host.Reset(dataPath);
            Bolla[] bolle = new Bolla[3];
            AudioManager audio = null;
            Host.Build(() =>
            {
                audio = new GameObject("Audio").AddComponent<AudioManager>();
                // The bubbles are made in reverse, 2 down to 0, so popping in the order 0, 1, 2
                // follows indice and not the order of creation.
                for (int i = 2; i >= 0; i--)
                {
                    bolle[i] = new GameObject("Bolla" + i).AddComponent<Bolla>();
                    bolle[i].transform.position = new Vector3(i * 2f, 0f, 0f);
                    bolle[i].gameObject.AddComponent<SpriteRenderer>();
                    bolle[i].gameObject.AddComponent<CircleCollider2D>();
                    bolle[i].indice = i;
                    bolle[i].tempoAnimazione = 0.2f;
                    bolle[i].suoni = new[] { Clip("pop"), Clip("pop") };
                    bolle[i].riflessi = new GameObject[0];
                    bolle[i].ombra = new GameObject("Ombra" + i).AddComponent<SpriteRenderer>();
                }
            });
            Host.Step();
            // The first frame pops bubble 0 only (its collider goes off), leaving bubble 1's on.
            Assert.False(bolle[0].GetComponent<Collider2D>().enabled);
            Assert.True(bolle[1].GetComponent<Collider2D>().enabled);
            Host.Step();
            Assert.False(bolle[1].GetComponent<Collider2D>().enabled);
            Assert.True(bolle[2].GetComponent<Collider2D>().enabled);

            Host.StepSeconds(1f);
            // Comparing with null is true for destroyed Unity objects, so this checks all three
            // bubbles were destroyed within the second.
            Assert.All(bolle, b => Assert.True(b == null));
            Assert.Equal(3, audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots));
        }
    }

    [Fact]
    public void LightSwitchLightsFromTheSavedProgressAndSlidingTheFingerTurnsItOffAndOnAgain()
    {
        InterruttoreRompitratta interruttore = null;
        AudioManager audio = null;
        // The save is written to PlayerPrefs before Build, so GameSaver finds one ten already done
        // and the switch starts lit with the score at 1.
        PlayerPrefs.SetString("GameSave", "{\"decineAapposto\":1}");
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            new GameObject("GameSaver").AddComponent<GameSaver>();
            interruttore = new GameObject("Interruttore").AddComponent<InterruttoreRompitratta>();
            interruttore.suoni = new[] { Clip("click0"), Clip("click1"), Clip("click2") };
            interruttore.materiale = new Material((Shader)null);
            interruttore.coloreSpento = new Color(0.2f, 0.2f, 0.2f, 0.5f);
            interruttore.coloreAcceso = new Color(1f, 1f, 0.5f, 1f);
            interruttore.scrittaPunti = new GameObject("Punti").AddComponent<UnityEngine.UI.Text>();
            interruttore.grilli = interruttore.gameObject.AddComponent<AudioSource>();
            interruttore.curvaPulsante = AnimationCurve.Constant(0f, 1f, 1f);
            interruttore.velocitaPulsante = 0.5f;
            interruttore.pulsante = new GameObject("Pulsante").transform;
            interruttore.pernoCamera = new GameObject("PernoCamera").transform;
            interruttore.posizioneOff = new GameObject("Off").transform;
            interruttore.posizioneOn = new GameObject("On").transform;
            interruttore.posizioneOn.position = new Vector3(0f, 1f, 0f);
            foreach (var on in new[] { true, false })
            {
                var posizione = on ? interruttore.posizioneOn : interruttore.posizioneOff;
                posizione.gameObject.AddComponent<BoxCollider>();
                var touchable = posizione.gameObject.AddComponent<Touchable>();
                touchable.eventi.onPress.AddListener(on ? interruttore.OnPressOnPosition : interruttore.OnPressOffPosition);
                touchable.eventi.onEnter.AddListener(on ? interruttore.OnEnterOnPosition : interruttore.OnEnterOffPosition);
                touchable.eventi.onRelease.AddListener(interruttore.OnRelease);
            }
        });
        int Click() => audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots);
        // The camera tilts after the pointer: a quarter in from the left and from the top gives 45 degrees of turn and 15 of tilt.
        Host.MouseMove(new Vector2(250f, 750f));
        Host.StepSeconds(1.6f);
        Assert.Equal(45f, interruttore.pernoCamera.localEulerAngles.y, 0.5f);
        Assert.Equal(345f, interruttore.pernoCamera.localEulerAngles.x, 0.5f);
        Assert.Equal("1", interruttore.scrittaPunti.text);
        Assert.True(interruttore.acceso);
        // The lit colour comes back with an alpha of 0.1 rather than the 1 it was given.
        Assert.Equal(new Color(1f, 1f, 0.5f, 0.1f), interruttore.materiale.GetColor("_BaseColor"));
        // Three clicks are played at the start, one of them the third click sound.
        Assert.Equal(3, Click());
        Assert.Equal(1, Suonato(audio, interruttore.suoni[2]));

        // Held, the button is pulled toward the other position; the finger reaching Off turns the light off.
        Host.TouchDown(0, new Vector2(500f, 600f));
        Host.Step();
        Host.TouchMove(0, new Vector2(500f, 500f));
        Host.Step(10);
        // Ten frames with the finger on Off pull the button down to within 0.01 above y = 0.
        Assert.InRange(interruttore.pulsante.position.y, 0f, 0.01f);
        Host.StepSeconds(1.6f);
        Assert.False(interruttore.acceso);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), interruttore.materiale.GetColor("_BaseColor"));
        // Turning the light off adds three more clicks, 6 in all.
        Assert.Equal(6, Click());

        // Back onto On, it lights again.
        Host.TouchMove(0, new Vector2(500f, 600f));
        Host.StepSeconds(1.6f);
        Assert.True(interruttore.acceso);
        Assert.Equal(new Color(1f, 1f, 0.5f, 0.1f), interruttore.materiale.GetColor("_BaseColor"));
        // Each change of state plays three clicks: 3 at the start, 6 after off, 9 after on.
        Assert.Equal(9, Click());
    }

    [Fact]
    public void LabyrinthStartsTheBallAndTheGoalDropsThePieces()
    {
        Labirinto labirinto = null;
        LabirintoCollider traguardo = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            labirinto = new GameObject("Labirinto").AddComponent<Labirinto>();
            labirinto.pezziSopra = new[] { new GameObject("Sopra") };
            labirinto.pezziSotto = new[] { new GameObject("Sotto") };
            labirinto.pezziSotto[0].SetActive(false);
            labirinto.suoniPuzzle = new[] { Clip("puzzle0"), Clip("puzzle1") };
            labirinto.pallina = new GameObject("Pallina");
            labirinto.pallina.AddComponent<CircleCollider2D>();
            labirinto.pallina.AddComponent<Pallina>();
            labirinto.pallina.SetActive(false);
            labirinto.partenzaPallina = new GameObject("Partenza").transform;
            labirinto.partenzaPallina.position = new Vector3(-3f, 2f, 0f);
            traguardo = new GameObject("Traguardo").AddComponent<LabirintoCollider>();
            traguardo.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            traguardo.labirinto = labirinto;
            traguardo.suonoVittoria = Clip("vittoria");
            var inclinazione = labirinto.gameObject.AddComponent<AccelerometroGravita>();
            inclinazione.isAttivo = true;
            new GameObject("NuovoPuzzle").AddComponent<UnityEngine.UI.Button>().onClick.AddListener(labirinto.GeneraPuzzle);
        });
        // A tilt of (0.6, −0.8) is expected to give a gravity of (1.8, −2.4): each axis times 3.
        Host.SetAcceleration(new Vector3(0.6f, -0.8f, 0f));
        Host.Step();
        Assert.True(labirinto.pallina.activeSelf);
        Assert.Equal(new Vector3(-3f, 2f, 0f), labirinto.pallina.transform.position);
        // The tilt of the device is the maze's gravity from the first frame.
        Assert.True(Vector2.Distance(new Vector2(1.8f, -2.4f), Physics2D.gravity) < 1e-4f);

        Host.Trigger2D(traguardo.gameObject, labirinto.pallina);
        Assert.False(labirinto.pezziSopra[0].activeSelf);
        Assert.True(labirinto.pezziSotto[0].activeSelf);
        // Reaching the goal swaps the top pieces for the bottom ones and plays two one-shots, one
        // of them the second puzzle sound.
        Assert.Equal(2, audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots));
        Assert.Equal(1, Suonato(audio, labirinto.suoniPuzzle[1]));

        // A new puzzle brings the pieces back and the ball to its start.
        labirinto.pallina.transform.position = Vector3.zero;
        Host.Click(GameObject.Find("NuovoPuzzle"));
        Assert.True(labirinto.pezziSopra[0].activeSelf);
        Assert.False(labirinto.pezziSotto[0].activeSelf);
        Assert.Equal(new Vector3(-3f, 2f, 0f), labirinto.pallina.transform.position);
    }

    [Fact]
    public void LavaLampPushesItsBlobsAndRedrawsItsEffectorEveryFewSeconds()
    {
        LavaLamp lampada = null;
        Transform contenitore = null;
        Host.Build(() =>
        {
            lampada = new GameObject("LavaLamp").AddComponent<LavaLamp>();
            contenitore = new GameObject("Effettori").transform;
            lampada.areaEffector = new GameObject("Effettore").AddComponent<AreaEffector2D>();
            lampada.areaEffector.transform.SetParent(contenitore);
            lampada.sfere = new Rigidbody2D[2];
            for (int i = 0; i < 2; i++)
            {
                lampada.sfere[i] = new GameObject("Sfera" + i).AddComponent<Rigidbody2D>();
                lampada.sfere[i].gameObject.AddComponent<CircleCollider2D>();
                lampada.sfere[i].transform.SetParent(lampada.transform);
            }
        });
        // The first effector is kept to show that the first frame puts a new one in its place.
        var primo = lampada.areaEffector;
        Host.Step();
        Assert.NotSame(primo, lampada.areaEffector);
        // The container still has one child, so the old effector is gone by the end of that frame.
        Assert.Equal(1, contenitore.childCount);
        // The first frame gives blob 1 an upward speed of 0.5.
        Assert.Equal(Vector2.up * 0.5f, lampada.sfere[1].velocity);

        Host.StepSeconds(2.1f);
        // Two blobs of the lamp within reach: each push is 0.02 x 0.8 x 0.8 along the new effector's direction.
        Vector2 spinta = lampada.sfere[1].velocity - Vector2.up * 0.5f;
        Assert.Equal(0.0128f, spinta.magnitude, 4);
        Assert.Equal(1, contenitore.childCount);
        // The redrawn effector's force stays within −1..1.
        Assert.InRange(lampada.areaEffector.forceMagnitude, -1f, 1f);
    }

    [Fact]
    public void TappingTheLanternPutsItOutOnlyInAWideSwingAndRelightsItAtRest()
    {
        Lanterna lanterna = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            lanterna = new GameObject("Lanterna").AddComponent<Lanterna>();
            lanterna.halo = new GameObject("Halo");
            lanterna.lucciole = new GameObject("Lucciole");
            lanterna.suonoVetro = new[] { Clip("vetro0"), Clip("vetro1"), Clip("vetro2"), Clip("vetro3") };
            lanterna.lanterna = lanterna.gameObject.AddComponent<Pendolo>();
            lanterna.lanterna.angolo = 40f;
            lanterna.lanterna.velocita = 1f;
            lanterna.lanterna.curva = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            lanterna.lanterna.eventiAnimazione = new EventoAnimazione[0];
            lanterna.gameObject.AddComponent<BoxCollider>();
            lanterna.gameObject.AddComponent<Touchable>().eventi.onTap.AddListener(t => lanterna.Tocca());
        });
        Host.Step();
        Assert.True(lanterna.halo.activeSelf);
        Assert.False(lanterna.lucciole.activeSelf);

        void Tap() { Host.TouchDown(0, new Vector2(500f, 500f)); Host.Step(); Host.TouchUp(0); Host.Step(); }
        // A tap while the lantern hangs at rest leaves it lit.
        Tap();
        Assert.True(lanterna.halo.activeSelf);

        // A swing of 40° is started; after 0.4 s the lantern is far enough out that a tap puts out
        // the halo and lets the fireflies out.
        lanterna.lanterna.PlayOneShot();
        Host.StepSeconds(0.4f);
        Tap();
        Assert.False(lanterna.halo.activeSelf);
        Assert.True(lanterna.lucciole.activeSelf);
        Host.StepSeconds(0.2f);
        // The fourth glass sound plays once within the next 0.2 s.
        Assert.Equal(1, Suonato(audio, lanterna.suonoVetro[3]));

        Host.StepSeconds(0.2f);
        // At 0.8 s into the swing a tap does not relight it; after another 0.5 s the swing is over
        // and the next tap does.
        Tap();
        Assert.False(lanterna.halo.activeSelf);
        Host.StepSeconds(0.5f);
        Tap();
        Assert.True(lanterna.halo.activeSelf);
    }

    [Fact]
    public void ShakingTheMagicBallFadesInAnAnswerInTheDevicesLanguage()
    {
        MagicBall palla = null;
        AudioManager audio = null;
        Host.SetLanguage(SystemLanguage.Italian);
        Host.Build(() =>
        {
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            new GameObject("GameManager").AddComponent<GameManager>();
            palla = new GameObject("MagicBall").AddComponent<MagicBall>();
            var risposta = ScriptableObject.CreateInstance<StringaTradotta>();
            // The array is indexed by SystemLanguage, so it needs Unknown + 1 entries to cover
            // every value; each says "Yes" except Italian.
            risposta.listaTraduzioni = new Traduzione[(int)SystemLanguage.Unknown + 1];
            for (int i = 0; i < risposta.listaTraduzioni.Length; i++) risposta.listaTraduzioni[i] = new Traduzione { testo = "Yes" };
            risposta.listaTraduzioni[(int)SystemLanguage.Italian].testo = "Sì";
            palla.stringheRisposte = new[] { risposta };
            palla.scrittaRisposta = new GameObject("Risposta").AddComponent<TextMesh>();
            palla.spriteRisposta = palla.scrittaRisposta.gameObject.AddComponent<SpriteRenderer>();
            palla.suonoCassa = palla.gameObject.AddComponent<AudioSource>();
            palla.suonoCassa.clip = Clip("cassa");
            palla.suonoAppari = Clip("appari");
            palla.scrittaTutorial = new GameObject("Tutorial");
            palla.pernoDelPerno = new GameObject("Perno").transform;
            palla.potenzaShake = 10f;
            palla.velocitaFadeOut = 4f;
            palla.accelerometerUpdateInterval = 1f / 60f;
            palla.lowPassKernelWidthInSeconds = 1f;
            palla.shakeDetectionThreshold = 2f;
        });
        Host.Step(5);
        // Five still frames reveal no answer: the text is empty and the sprite is clear.
        Assert.Equal("", palla.scrittaRisposta.text);
        Assert.Equal(0f, palla.spriteRisposta.color.a);

        // One frame at 3 on x followed by one at 0 is enough, over a threshold of 2, to start the
        // shake.
        Host.SetAcceleration(new Vector3(3f, 0f, 0f));
        Host.Step();
        Host.SetAcceleration(Vector3.zero);
        Host.Step();
        Assert.True(palla.isShaking);
        Assert.True(palla.suonoCassa.isPlaying);
        Assert.False(palla.scrittaTutorial.activeSelf);

        Host.StepSeconds(1f);
        Assert.False(palla.isShaking);
        Assert.True(palla.rispostaRivelata);
        // With the device language set to Italian, the Italian entry is the text shown.
        Assert.Equal("Sì", palla.scrittaRisposta.text);
        Assert.Equal(1f, palla.spriteRisposta.color.a);
        Assert.Equal(1, Suonato(audio, palla.suonoAppari));
    }

    [Fact]
    public void MandalaColoursTheTappedSegmentUndoesItZoomsAndPans()
    {
        Mandala mandala = null;
        UnityEngine.UI.Image segmento = null, campione = null;
        Host.Build(() =>
        {
            Telecamera();
            mandala = new GameObject("Mandala").AddComponent<Mandala>();
            mandala.content = new GameObject("Content").transform;
            GameObject[] Girone(int n) => Enumerable.Range(0, n).Select(i => new GameObject("Disegno" + i)).ToArray();
            mandala.primoGirone = Girone(3);
            mandala.secondoGirone = Girone(2);
            mandala.terzoGirone = Girone(1);
            mandala.pulsanteUndo = new GameObject("Undo");
            mandala.selettoreColore = new GameObject("Selettore").AddComponent<RectTransform>();
            mandala.sliderScala = new GameObject("Slider").AddComponent<UnityEngine.UI.Slider>();
            mandala.sliderScala.minValue = 1f;
            mandala.sliderScala.maxValue = 4f;
            mandala.sliderScala.onValueChanged.AddListener(mandala.Scala);
            mandala.modificatoreSpostaVisuale = 0.01f;
            segmento = new GameObject("Segmento").AddComponent<UnityEngine.UI.Image>();
            segmento.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => mandala.Colora(segmento));
            campione = new GameObject("Campione").AddComponent<UnityEngine.UI.Image>();
            campione.color = Color.blue;
            campione.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => mandala.SendColor(campione));
            var sfondo = mandala.gameObject;
            sfondo.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            sfondo.AddComponent<Touchable>().eventi.onKeep.AddListener(mandala.SpostaVisuale);
        });
        Host.Step();
        foreach (var girone in new[] { mandala.primoGirone, mandala.secondoGirone, mandala.terzoGirone })
            Assert.Equal(1, girone.Count(d => d.activeSelf));
        Assert.False(mandala.pulsanteUndo.activeSelf);

        // Picking the blue sample first makes it the colour the tapped segment takes.
        Host.Click(campione.gameObject);
        Host.Click(segmento.gameObject);
        Assert.Equal(Color.blue, segmento.color);
        Assert.True(mandala.pulsanteUndo.activeSelf);
        mandala.Undo();
        // Undo puts the segment back to white, the colour it had when made.
        Assert.Equal(Color.white, segmento.color);

        // Two fingers moving apart from 100 to 200 pixels double the zoom.
        Host.TouchDown(0, new Vector2(450f, 500f));
        Host.TouchDown(1, new Vector2(550f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(400f, 500f));
        Host.TouchMove(1, new Vector2(600f, 500f));
        Host.Step();
        mandala.ScalaPinch(new Gesture());
        Assert.Equal(2f, mandala.content.localScale.x, 3);
        Host.TouchUp(0);
        Host.TouchUp(1);
        Host.Step();

        Host.TouchDown(2, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchMove(2, new Vector2(600f, 450f));
        Host.Step();
        // One finger moves (100, −50) pixels; at 0.01 per pixel the content shifts to (1, −0.5),
        // the zoom of 2 having no part in it.
        Assert.Equal(new Vector3(1f, -0.5f, 0f), mandala.content.localPosition);
    }

    [Fact]
    public void TurningThePencilInTheSharpenerSharpensItAndScores()
    {
        Matita matita = null;
        GiocoManager gioco = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            gioco = new GameObject("GiocoManager").AddComponent<GiocoManager>();
            gioco.schermoFinePartita = new GameObject("FinePartita");
            matita = new GameObject("Matita").AddComponent<Matita>();
            matita.containerMatita = new GameObject("Container").transform;
            matita.containerMatita.localPosition = new Vector3(0f, 3f, 0f);
            matita.containerMatita.gameObject.AddComponent<BoxCollider>().size = new Vector3(8f, 8f, 1f);
            matita.manico = new GameObject("Manico").transform;
            matita.ombraMatita = new GameObject("Ombra").transform;
            matita.centroAngolo = new GameObject("Centro").transform;
            matita.particelle = new GameObject("Trucioli").AddComponent<ParticleSystem>();
            matita.suoniTempera = new[] { Clip("tempera") };
            matita.scrittaPunti = new GameObject("Punti").AddComponent<UnityEngine.UI.Text>();
            matita.istruzioni = new GameObject("Istruzioni");
            matita.lunghezza = 1f;
            matita.lunghezzaNormalizzata = 0.5f;
            matita.sogliaTempera = 400f;
            matita.velocitaInserimento = 0.2f;
            matita.curvaInserimento = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            var touchable = matita.containerMatita.gameObject.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(matita.Tocca);
            touchable.eventi.onKeep.AddListener(matita.Gira);
            touchable.eventi.onRelease.AddListener(matita.Gira);
        });
        matita.MettiMatita();
        Host.StepSeconds(0.5f);
        // After 0.5 s the pencil container has slid from y = 3 down to 0.01.
        Assert.Equal(0.01f, matita.containerMatita.localPosition.y, 3);
        Assert.False(gioco.schermoFinePartita.activeSelf);

        // The finger goes round the sharpener's centre, 2 units out, 15 degrees a frame.
        Host.TouchDown(0, new Vector2(700f, 500f));
        Host.Step();
        // Up to 999 steps of 15° are allowed for the sharpening to finish; by step 10 the shavings
        // are flying.
        for (int i = 1; i < 1000 && matita.matiteAppuntite == 0; i++)
        {
            float a = i * 15f * Mathf.Deg2Rad;
            Host.TouchMove(0, new Vector2(500f + 200f * Mathf.Cos(a), 500f + 200f * Mathf.Sin(a)));
            Host.Step();
            if (i == 10) Assert.True(matita.particelle.isPlaying);
        }
        Assert.Equal(1, matita.matiteAppuntite);
        // One sharpened pencil scores 10 of 30, and its length goes from 1 to 0.5, the
        // lunghezzaNormalizzata given.
        Assert.Equal("10/30", matita.scrittaPunti.text);
        Assert.Equal(0.5f, matita.lunghezza, 3);
        Assert.False(matita.particelle.isPlaying);
        Assert.Equal(1, Suonato(audio, matita.suoniTempera[0]));
        Host.TouchUp(0);
        Host.Step();
        // On release the pencil container turns back to no rotation.
        Assert.Equal(Quaternion.identity, matita.containerMatita.rotation);
    }

    [Fact]
    public void DraggingABrickMovesItWithItsSoundAndLettingItGoOnASlotCementsIt()
    {
        Mattone mattone = null;
        Transform incavo = null;
        AudioReferences riferimenti = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            riferimenti = new GameObject("AudioReferences").AddComponent<AudioReferences>();
            riferimenti.audioMattoni = new[] { Clip("mattone") };
            mattone = new GameObject("Mattone").AddComponent<Mattone>();
            mattone.gameObject.AddComponent<BoxCollider>();
            mattone.gameObject.AddComponent<Rigidbody>();
            mattone.controller = new GameObject("ControllerMattoni").AddComponent<ControllerMattoni>();
            incavo = new GameObject("Incavo").transform;
            incavo.position = new Vector3(2f, -1.2f, 0f);
            mattone.controller.incavi.Add(incavo);
            mattone.controller.distanzaIncavo = 0.5f;
            mattone.draggable = mattone.gameObject.AddComponent<Draggable>();
            mattone.containerOmbra = new GameObject("ContainerOmbra").transform;
            mattone.containerOmbra.SetParent(mattone.transform, false);
            mattone.ombraMesh = new GameObject("Ombra").transform;
            mattone.ombraMesh.SetParent(mattone.containerOmbra, false);
            var touchable = mattone.gameObject.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(mattone.draggable.OnPress);
            touchable.eventi.onPress.AddListener(mattone.OnPress);
            touchable.eventi.onKeep.AddListener(mattone.OnKeep);
            touchable.eventi.onRelease.AddListener(mattone.OnRelease);
        });
        Host.Step();

        // Let go away from the slot, the brick stays loose.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(300f, 500f));
        Host.Step();
        // The brick starts at the origin, under screen (500, 500); the move to 300 brings it to
        // world x = −2, and it follows exactly.
        Assert.True(Vector3.Distance(new Vector3(-2f, 0f, 0f), mattone.transform.position) < 1e-4f);
        Assert.True(mattone.draggable.IsDragged());
        Assert.Equal(1, Suonato(audio, riferimenti.audioMattoni[0]));
        Host.TouchUp(0);
        Host.Step();
        Assert.False(mattone.draggable.IsDragged());
        // Let go 4 units or more from the slot at (2, −1.2), beyond the 0.5 allowed, the brick
        // keeps its Rigidbody.
        Assert.NotNull(mattone.GetComponent<Rigidbody>());

        // Let go near the slot, it is cemented into it.
        Host.TouchDown(0, new Vector2(300f, 500f));
        Host.Step();
        // From (300, 500), where the brick now lies, the finger goes to world (2, −1), 0.2 from
        // the slot and so within the 0.5.
        Host.TouchMove(0, new Vector2(700f, 400f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Assert.Equal(incavo.position, mattone.transform.position);
        Assert.False(mattone.ombraMesh.gameObject.activeSelf);
        Assert.Null(mattone.GetComponent<Rigidbody>());
        // Cemented, the brick sits exactly on the slot, its shadow is hidden and it has lost both
        // its Rigidbody and its Draggable.
        Assert.Null(mattone.GetComponent<Draggable>());
    }

    [Fact]
    public void MinigolfAimsWithTheFingerShootsOnReleaseAndAHoleInTheLastRoundWins()
    {
        Minigolf golf = null;
        GiocoManager gioco = null;
        AudioReferences riferimenti = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            // Seen from above: screen right is world x, screen up is world z.
            var camera = Telecamera();
            camera.transform.position = new Vector3(0f, 10f, 0f);
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            riferimenti = new GameObject("AudioReferences").AddComponent<AudioReferences>();
            riferimenti.audiocolpo = Clip("colpo");
            gioco = new GameObject("GiocoManager").AddComponent<GiocoManager>();
            gioco.schermoFinePartita = new GameObject("FinePartita");
            golf = new GameObject("Minigolf").AddComponent<Minigolf>();
            golf.gameObject.AddComponent<GiocoInterno>();
            golf.gameObject.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
            golf.pallina = new GameObject("Pallina").AddComponent<Rigidbody>();
            golf.spawer = new GameObject("Spawner").transform;
            golf.spawer.position = new Vector3(-1f, 0f, 0f);
            golf.sciaPallina = golf.pallina.gameObject.AddComponent<TrailRenderer>();
            golf.freccia = new GameObject("Freccia").transform;
            golf.traiettoria = new GameObject("Traiettoria").transform;
            golf.particelleVittoria = new GameObject("Vittoria").AddComponent<ParticleSystem>();
            golf.potenza = 5f;
            golf.applauso = Clip("applauso");
            golf.scrittaPunti = new GameObject("Punti").AddComponent<TextMesh>();
            golf.buca = new GameObject("Foro").transform;
            golf.trigger = new GameObject("Buca").transform;
            golf.trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            golf.pallina.gameObject.AddComponent<SphereCollider>();
            var callback = golf.pallina.gameObject.AddComponent<TriggerCallback>();
            callback.callbackEnter = new TriggerCallback.EventoStringa();
            callback.callbackEnter.AddListener(golf.TriggerBuca);
            golf.posizioniBuche = new[] { new GameObject("Buca1").transform };
            golf.posizioniBuche[0].position = new Vector3(3f, 0f, 4f);
            var touchable = golf.gameObject.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(golf.Lancia);
            touchable.eventi.onKeep.AddListener(golf.Lancia);
            touchable.eventi.onRelease.AddListener(golf.Lancia);
        });
        Host.Step();
        // The first frame puts the ball on the spawner at (−1, 0, 0).
        Assert.Equal(new Vector3(-1f, 0f, 0f), golf.pallina.position);

        // Seen from above, screen (400, 500) is the ball at x = −1; dragging to (400, 700) moves
        // the finger two units toward +z.
        Host.TouchDown(0, new Vector2(400f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(400f, 700f));
        Host.Step();
        Assert.True(golf.freccia.gameObject.activeSelf);
        Assert.True(Vector3.Distance(Vector3.forward, golf.freccia.forward) < 1e-4f);
        Host.TouchUp(0);
        Host.Step();
        Assert.False(golf.freccia.gameObject.activeSelf);
        // On release the arrow is hidden and the ball leaves at (0, 0, 5), the power of 5 along
        // the direction the arrow pointed.
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, 5f), golf.pallina.velocity) < 1e-3f);
        Assert.Equal(1, Suonato(audio, riferimenti.audiocolpo));

        // The ball into the hole: the score goes up and the round advances; the second hole wins.
        Host.Trigger(golf.pallina.gameObject, golf.trigger.gameObject);
        // The hole and its trigger both move to the next hole position, (3, 0, 4).
        Assert.Equal(new Vector3(3f, 0f, 4f), golf.buca.position);
        Assert.Equal(golf.buca.position, golf.trigger.position);
        Assert.Equal("10", golf.scrittaPunti.text);
        Assert.Equal(0, Suonato(audio, golf.applauso));
        Host.Trigger(golf.pallina.gameObject, golf.trigger.gameObject);
        Assert.Equal("20", golf.scrittaPunti.text);
        Assert.Equal(1, Suonato(audio, golf.applauso));
        Assert.True(golf.particelleVittoria.isPlaying);
        Host.StepSeconds(2.6f);
        // 2.6 s after the win the end-of-game screen has still not been shown.
        Assert.False(gioco.schermoFinePartita.activeSelf);
    }

    [Fact]
    public void MirrorPaintDrawsAStrokeOnTheWallAndItsMirrorAndUndoesThem()
    {
        MirrorPaint pittura = null;
        Camera specchio = null;
        Host.Build(() =>
        {
            Telecamera();
            var stanza = new GameObject("Stanza");
            // The wall is on layer 13 and the mirror camera shares its parent; each stroke's
            // mirror copy ends up as a child of that camera.
            var muro = new GameObject("Muro") { layer = 13 };
            muro.transform.SetParent(stanza.transform);
            muro.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 0.1f);
            specchio = new GameObject("CameraSpecchio").AddComponent<Camera>();
            specchio.transform.SetParent(stanza.transform);
            specchio.transform.position = new Vector3(0f, 0f, 5f);
            pittura = new GameObject("MirrorPaint").AddComponent<MirrorPaint>();
            pittura.containerScie = new GameObject("SCIE").transform;
            pittura.prefabTocco = new GameObject("Tocco");
            new GameObject("Segno").transform.SetParent(pittura.prefabTocco.transform);
            pittura.prefabToccoMirror = new GameObject("ToccoMirror");
            pittura.tocchiMassimi = 20;
            pittura.pulsanteUndo = new GameObject("Undo");
            pittura.pulsanteUndo.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(pittura.Undo);
            pittura.pulsanteCancella = new GameObject("Cancella");
            pittura.pulsanteCancella.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(pittura.Cancella);
        });
        Host.Step();

        // A stroke is a mouse press held for three frames, then released, all at one point.
        void Tratto(float x)
        {
            Host.MouseDown(new Vector2(x, 500f));
            Host.Step(3);
            Host.MouseUp(new Vector2(x, 500f));
            Host.Step();
        }
        Tratto(600f);
        Assert.Equal(1, pittura.containerScie.childCount);
        var scia = pittura.containerScie.GetChild(0);
        Assert.Equal("Scia Visibile: 1", scia.name);
        // The click at screen 600 hits the wall at world x = 1; the stroke sits on its front face
        // at z = −0.05, half of the wall's 0.1 thickness.
        Assert.True(Vector3.Distance(new Vector3(1f, 0f, -0.05f), scia.position) < 1e-4f);
        Assert.Equal(21f, scia.GetChild(0).localScale.y);
        Assert.Equal(1, specchio.transform.childCount);

        // Each press draws its own stroke.
        Tratto(400f);
        Assert.Equal(2, pittura.containerScie.childCount);
        Assert.Equal(2, specchio.transform.childCount);

        Host.Click(pittura.pulsanteUndo);
        Host.Step();
        Assert.Equal(1, pittura.containerScie.childCount);
        Assert.Equal(1, specchio.transform.childCount);

        // Erase clears the strokes and leaves its buttons; a new stroke draws again.
        Host.Click(pittura.pulsanteCancella);
        Host.Step();
        Assert.Equal(0, pittura.containerScie.childCount);
        Assert.Equal(0, specchio.transform.childCount);
        Assert.True(pittura.pulsanteUndo != null && pittura.pulsanteCancella != null);
        Host.Click(pittura.pulsanteUndo);
        // Undo with no strokes left writes a warning to the log rather than removing anything.
        Assert.Contains("[Log] Avviso: STAI PREMENDO TROPPO", Host.Log);
        Tratto(600f);
        Assert.Equal(1, pittura.containerScie.childCount);
    }

    [Fact]
    public void MusicPadDrawsBlocksUnderTheFingerAndTheSelectorPlaysTheirRow()
    {
        Musicpad pad = null;
        MusicPadBlocco[,] blocchi = new MusicPadBlocco[2, 2];
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            pad = new GameObject("MusicPad").AddComponent<Musicpad>();
            pad.velocita = 2f;
            pad.numeroSpartiti = 2;
            pad.note = new[] { Clip("do"), Clip("re") };
            pad.selettoreRiga = new GameObject("Selettore").transform;
            pad.posizioniRighe = new Transform[2];
            pad.righe = new Musicpad.RigaMusicPad[2];
            for (int r = 0; r < 2; r++)
            {
                pad.posizioniRighe[r] = new GameObject("Riga" + r).transform;
                // Row r lies at world y = 2r − 1 and column c at x = 2c − 1, so screen (400, 400)
                // is block (0, 0) and (600, 400) is block (0, 1).
                pad.posizioniRighe[r].position = new Vector3(-3f, r * 2f - 1f, 0f);
                pad.righe[r] = new Musicpad.RigaMusicPad { blocchi = new MusicPadBlocco[2] };
                for (int c = 0; c < 2; c++)
                {
                    var blocco = blocchi[r, c] = pad.righe[r].blocchi[c] = new GameObject($"Blocco{r}{c}").AddComponent<MusicPadBlocco>();
                    blocco.transform.position = new Vector3(c * 2f - 1f, r * 2f - 1f, 0f);
                    blocco.riga = r;
                    blocco.colonna = c;
                    blocco.sprite = blocco.gameObject.AddComponent<SpriteRenderer>();
                    blocco.spriteAttivo = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
                    blocco.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1f);
                    var touchable = blocco.gameObject.AddComponent<Touchable>();
                    touchable.eventi.onPress.AddListener(t => pad.OnPress(blocco));
                    touchable.eventi.onEnter.AddListener(t => pad.OnEnter(blocco));
                    touchable.eventi.onRelease.AddListener(t => pad.OnRelease());
                }
            }
        });
        Host.Step();

        // Draw along the bottom row, block (0, 0) then (0, 1).
        Host.TouchDown(0, new Vector2(400f, 400f));
        Host.Step();
        Host.TouchMove(0, new Vector2(600f, 400f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Assert.True(blocchi[0, 0].attivo && blocchi[0, 1].attivo);
        Assert.False(blocchi[1, 0].attivo || blocchi[1, 1].attivo);
        Assert.Same(blocchi[0, 1].spriteAttivo, blocchi[0, 1].sprite.sprite);
        int suonate = audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots);
        // Each of the two blocks drawn plays its note once as it turns on.
        Assert.Equal(2, suonate);

        // The selector reaches the top row (nothing on), then the bottom row, which plays both notes.
        Host.RunUntil(() => pad.spartitoCorrente == 1, 100);
        Assert.Equal(pad.posizioniRighe[1].position, pad.selettoreRiga.position);
        Assert.Equal(suonate, audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots));
        Host.RunUntil(() => pad.spartitoCorrente == 0, 100);
        Assert.Equal(suonate + 2, audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots));

        // A press on an on block erases.
        Host.TouchDown(1, new Vector2(400f, 400f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();
        // A press on block (0, 0), which is on, turns it off instead of on.
        Assert.False(blocchi[0, 0].attivo);
        pad.CancellaTutto();
        Assert.False(blocchi[0, 1].attivo);
        // CancellaTutto turns off the remaining block and clears its sprite.
        Assert.Null(blocchi[0, 1].sprite.sprite);
    }

    [Fact]
    public void FlickingTheDartThrowsItToTheBoardWhereTheFlickAimsAndItComesBack()
    {
        Freccette freccette = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            freccette = new GameObject("Freccette").AddComponent<Freccette>();
            freccette.teleCamera = camera;
            freccette.layerMask = ~0;
            freccette.velocita = 10f;
            freccette.curvaY = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            freccette.freccetta = new GameObject("Freccetta");
            // The dart starts at (0, −3, 0), below the board, whose points all lie at z = 5.
            freccette.freccetta.transform.position = new Vector3(0f, -3f, 0f);
            freccette.colliderFreccetta = freccette.freccetta.AddComponent<SphereCollider>();
            freccette.scia = freccette.freccetta.AddComponent<TrailRenderer>();
            freccette.ombra = new GameObject("Ombra");
            freccette.lancio = Clip("lancio");
            freccette.conficcato = Clip("conficcato");
            freccette.applausi = Clip("applausi");
            Transform Punto(string nome, float x, float y) { var t = new GameObject(nome).transform; t.position = new Vector3(x, y, 5f); return t; }
            freccette.target = Punto("Bersaglio", 0f, 2f);
            freccette.centro = Punto("Centro", 0f, 2f);
            freccette.sinistra = Punto("Sinistra", -2f, 2f);
            freccette.destra = Punto("Destra", 2f, 2f);
            freccette.sotto = Punto("Sotto", 0f, 0f);
            freccette.sopra = Punto("Sopra", 0f, 4f);
        });
        Host.Step();
        Assert.False(freccette.ombra.activeSelf);

        // A flick straight up, half the screen high: the board's centre.
        Host.MouseDown(new Vector2(500f, 200f));
        Host.Step();
        Host.MouseMove(new Vector2(500f, 700f));
        Host.Step();
        Host.MouseUp(new Vector2(500f, 700f));
        Host.Step();
        Assert.Equal(1, Suonato(audio, freccette.lancio));
        Host.Step(5);
        // Five frames after the throw the dart has already risen from its start.
        Assert.True(freccette.freccetta.transform.position.y > -3f);
        Host.StepSeconds(1f);
        // After another second the dart has landed in the centre at (0, 2, 5), its shadow shows
        // and the applause plays.
        Assert.Equal(new Vector3(0f, 2f, 5f), freccette.freccetta.transform.position);
        Assert.True(freccette.ombra.activeSelf);
        Assert.Equal(1, Suonato(audio, freccette.applausi));

        freccette.RiprendiFreccetta();
        // Taken back, the dart returns to its start and its shadow is hidden again.
        Assert.Equal(new Vector3(0f, -3f, 0f), freccette.freccetta.transform.position);
        Assert.False(freccette.ombra.activeSelf);
    }

    [Fact]
    public void JackPlugsTakeTheirColourAndGoIntoTheSocketTheFingerCarriesThemOnto()
    {
        ControllerJackAudio controller = null;
        TestaJackAudio jack = null, blu = null;
        IncavoJackAudio incavo = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            controller = new GameObject("ControllerJackAudio").AddComponent<ControllerJackAudio>();
            controller.mainCamera = camera;
            controller.cameraRight = camera.transform;
            // The materials are named so the test can see which one each plug's cap was given.
            controller.mazzoMateriali = new MazzoMateriali { materiali = new[] { new Material((Shader)null) { name = "Nero" }, new Material((Shader)null) { name = "Blu" } } };
            controller.altezzaManiglia = new Vector2(0.1f, 0.2f);
            TestaJackAudio Jack(float y)
            {
                var testa = new GameObject("Jack").AddComponent<TestaJackAudio>();
                testa.transform.position = new Vector3(0f, y, 0f);
                testa.gameObject.AddComponent<BoxCollider>();
                testa.meshCappuccio = new GameObject("Cappuccio").AddComponent<MeshRenderer>();
                testa.meshCappuccio.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
                // The four transforms are set through reflection, by field name.
                foreach (var nome in new[] { "manigliaTesta", "manigliaIndietro", "posizioneCheckSphere", "mesh" })
                    typeof(TestaJackAudio).GetField(nome).SetValue(testa, new GameObject(nome).transform);
                testa.posizioneCheckSphere.SetParent(testa.transform, false);
                testa.draggable = testa.gameObject.AddComponent<Draggable>();
                var touchableJack = testa.gameObject.AddComponent<Touchable>();
                touchableJack.eventi.onPress.AddListener(testa.draggable.OnPress);
                touchableJack.eventi.onKeep.AddListener(testa.draggable.OnKeep);
                touchableJack.eventi.onRelease.AddListener(testa.draggable.OnRelease);
                return testa;
            }
            jack = Jack(0f);
            blu = Jack(-2f);
            incavo = new GameObject("Incavo").AddComponent<IncavoJackAudio>();
            incavo.transform.position = new Vector3(3f, 0f, -1f);
            incavo.gameObject.AddComponent<BoxCollider>();
            incavo.touchable = incavo.gameObject.AddComponent<Touchable>();
            incavo.touchable.eventi.onEnter.AddListener(incavo.OnEnter);
            incavo.touchable.eventi.onExit.AddListener(incavo.OnExit);
            controller.teste = new[] { jack, blu };
            controller.incavi = new[] { incavo };
        });
        Host.Step();
        Assert.Equal(ColoreCavetto.Nero, jack.coloreCavetto);
        Assert.Equal("Nero", jack.meshCappuccio.materials[0].name);
        // The plugs take their colour from their place in teste: the first is black, the second
        // blue.
        Assert.Equal(ColoreCavetto.Blu, blu.coloreCavetto);
        Assert.Same(controller, incavo.controller);

        // A carry is a touch held for two frames, then each point in turn with a frame after it.
        void Porta(int dito, Vector2 da, params Vector2[] verso)
        {
            Host.TouchDown(dito, da);
            Host.Step(2);
            foreach (var punto in verso) { Host.TouchMove(dito, punto); Host.Step(); }
        }
        // The blue plug carried over the black socket does not go in.
        Porta(1, new Vector2(500f, 300f), new Vector2(800f, 500f));
        Assert.False(blu.isOnIncavo);
        Assert.Equal(0, controller.cavettiInseriti[(int)ColoreCavetto.Nero]);
        Host.TouchMove(1, new Vector2(200f, 300f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();

        Porta(0, new Vector2(500f, 500f));
        Assert.True(jack.isInMano);
        Assert.Same(jack, incavo.cavettoInserito);

        // Carried onto the socket, the plug goes in; carried off it, out.
        Host.TouchMove(0, new Vector2(800f, 500f));
        Host.Step();
        Assert.True(jack.isOnIncavo);
        Assert.Equal(1, controller.cavettiInseriti[(int)ColoreCavetto.Nero]);
        Host.Step();
        Assert.True(incavo.occupato);
        Assert.Same(incavo, jack.incavo);

        Host.TouchMove(0, new Vector2(500f, 200f));
        Host.Step();
        Assert.False(jack.isOnIncavo);
        // Carried off the socket, the plug's head stays in view with it.
        Assert.InRange(jack.manigliaTesta.position.x, -5f, 5f);
        // At world (0, −3) the plug is off the socket, and its head stays within the ±5 units the
        // camera shows.
        Assert.InRange(jack.manigliaTesta.position.y, -5f, 5f);
        Assert.Equal(0, controller.cavettiInseriti[(int)ColoreCavetto.Nero]);

        // Let go on the socket, it stays in while the blue plug is carried across.
        Host.TouchMove(0, new Vector2(800f, 500f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Assert.False(jack.isInMano);
        Porta(1, new Vector2(200f, 300f), new Vector2(800f, 500f), new Vector2(800f, 200f));
        // The black plug let go on the socket keeps its place and its count while the blue plug is
        // carried over the socket and away.
        Assert.Equal(1, controller.cavettiInseriti[(int)ColoreCavetto.Nero]);
        Assert.True(jack.isOnIncavo);
        Assert.Same(incavo, jack.incavo);
    }
}
