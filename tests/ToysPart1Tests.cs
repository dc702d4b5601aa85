/*
 * Exercises the touch toys end to end. Each test builds a small scene inside Host.Build, wires a
 * toy's controller to Touchable events or calls its public methods, then drives simulated fingers
 * and frame steps through Host and asserts on positions, flags, particles and played sounds. The
 * helpers at the top create GameObjects carrying one component, short empty audio clips and
 * transitions with both animations set, and count one-shot plays under an AudioManager. In the
 * flat scenes, screen point (500,500) lands on the world origin and every 100 pixels is one world
 * unit, as the Hanoi drag helper, the kalimba tines and the golden dust position check show. Every
 * test keeps the order Build, then frame steps, then input, and uses RunUntil with an asserted
 * result wherever an outcome needs an unknown number of frames.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact stands alone and rebuilds its own scene. The build lambda fills locals declared before
/// it, and the asserts read the objects back through those captured variables.
/// </summary>
public class ToysPart1Tests : TestBase
{
    /// <summary>
    /// Makes a 100-sample mono clip at 44100 Hz, and the final false asks for a clip that is not
    /// streamed. The tests compare these clips only by reference or by name, so their content never
    /// matters.
    /// </summary>
    static AudioClip Clip(string nome) => AudioClip.Create(nome, 100, 1, 44100, false);

    /// <summary>
    /// Creates a fresh GameObject named nome and returns the single component of type T added to
    /// it. SetParent with false keeps the new object's default local position, rotation and scale
    /// relative to parent, so a child sits exactly on its parent's origin until a test moves it.
    /// </summary>
    static T Nuovo<T>(string nome, Transform parent = null) where T : Component
    {
        var go = new GameObject(nome);
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Returns a Transizione whose entry and exit animations are both fresh empty
    /// AnimazioneCompleta objects, rather than leaving those fields at their defaults.
    /// </summary>
    static Transizione NuovaTransizione(string nome)
    {
        var transizione = Nuovo<Transizione>(nome);
        transizione.animazioneEntrata = new Transizione.AnimazioneCompleta();
        transizione.animazioneUscita = new Transizione.AnimazioneCompleta();
        return transizione;
    }

    /// <summary>
    /// Adds up the one-shot plays of every AudioSource under the AudioManager, children included. A
    /// test can therefore check how many sounds went out without knowing which source played them.
    /// Example: two child sources with 1 and 2 plays give 3.
    /// </summary>
    static int Suoni(AudioManager audio) => audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots);

    [Fact]
    public void ChristmasCookieLetGoInASlotFillsItAndEndsTheRoundThenTheLidCloses()
    {
        ControllerBiscottiNatale controller = null;
        AudioManager audio = null;
        IncavoBiscotti incavo = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = Nuovo<AudioManager>("Audio");
            Nuovo<GameManager>("GameManager");
            var init = Nuovo<InitTexture>("InitTexture");
            init.textureContainer = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
            init.tima = new InitTexture.Tima();
            controller = Nuovo<ControllerBiscottiNatale>("Biscotti");
            var biscotto = Nuovo<BiscottoNatalizio>("Stampo");
            biscotto.tag = "biscotto";
            biscotto.controller = controller;
            biscotto.layerAttivo = biscotto.layerDisattivo = "Default";
            biscotto.meshFilter = biscotto.gameObject.AddComponent<MeshFilter>();
            biscotto.gameObject.AddComponent<MeshRenderer>();
            biscotto.meshCollider = biscotto.gameObject.AddComponent<MeshCollider>();
            biscotto.gameObject.AddComponent<Rigidbody>();
            biscotto.meshFilterOmbra = Nuovo<MeshFilter>("Ombra", biscotto.transform);
            biscotto.draggable = biscotto.gameObject.AddComponent<Draggable>();
            biscotto.touchable = biscotto.gameObject.AddComponent<Touchable>();
            // Forwards press, keep and release from the Touchable to the Draggable found on the
            // touched object. This is how the finger drag later in the test moves the cookie.
            biscotto.touchable.eventi.onPress.AddListener(t => t.touchable.GetComponent<Draggable>().OnPress(t));
            biscotto.touchable.eventi.onKeep.AddListener(t => t.touchable.GetComponent<Draggable>().OnKeep(t));
            biscotto.touchable.eventi.onRelease.AddListener(t => t.touchable.GetComponent<Draggable>().OnRelease(t));
            // Both entries are the same template object, yet the test later expects the names
            // Biscotto 0 and Biscotto 1. The second cookie is also expected at local x 1, so the
            // controller must end up holding two separate cookie objects once setup ends.
            controller.listaBiscotti = new[] { biscotto, biscotto };
            controller.listaMesh = new[] { new Mesh() };
            // A two-vertex mesh from -0.3 to 0.3 on every axis, giving a 0.6-unit extent. Both
            // collider entries share this one shape.
            var forma = new Mesh { vertices = new[] { Vector3.one * -0.3f, Vector3.one * 0.3f } };
            controller.listaMeshCollider = new[] { forma, forma };
            controller.listaIncavi = new IncavoBiscotti[2];
            // Two slots, at x 0 and x 2, both at height 2. Filling one of them is half the slots,
            // which the test expects to end the round.
            for (int i = 0; i < 2; i++)
            {
                incavo = controller.listaIncavi[i] = Nuovo<IncavoBiscotti>("Incavo" + i);
                incavo.transform.position = new Vector3(2f * i, 2f, 0f);
                incavo.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                incavo.gameObject.AddComponent<AudioSource>();
                incavo.meshIcona = incavo.gameObject.AddComponent<MeshFilter>();
                incavo.controller = controller;
                incavo.suonoSputo = Clip("sputo");
            }
            // incavo is pointed back at the first slot, at (0,2,0), because the drag below ends on
            // that point.
            incavo = controller.listaIncavi[0];
            // Cookie areas at x -1 and x 1. The second cookie is checked at x 1, and the press at
            // screen (400,500) lands on x -1, the first area.
            controller.areeBiscotti = new[] { new Box { posizione = new Vector3(-1f, 0f, 0f) }, new Box { posizione = new Vector3(1f, 0f, 0f) } };
            controller.containerBiscotti = new GameObject("Container").transform;
            controller.scatola = new GameObject("Scatola").transform;
            controller.posizioneScatolaInPosa = new GameObject("InPosa").transform;
            // The box's resting place. The first assertion waits for the box to reach this local
            // position (0,0,3) before any touch is made.
            controller.posizioneScatolaInPosa.localPosition = new Vector3(0f, 0f, 3f);
            controller.pernoCamera = new GameObject("Perno").transform;
            controller.rotazioneCameraForno = new GameObject("Forno").transform;
            controller.rotazioneBiscotti_B = new GameObject("RotazioneB").transform;
            controller.particelleFumo = Nuovo<ParticleSystem>("Fumo");
            controller.coperchio = Nuovo<Animation>("Coperchio").gameObject;
            controller.suonoCampanelloForno = Clip("campanello");
            controller.suonoScatolaChiusa = Clip("chiusa");
        });

        // Gives the setup up to 1000 frames to bring the box to rest. The input below is only sent
        // after this has held.
        Assert.True(Host.RunUntil(() => controller.scatola.localPosition == new Vector3(0f, 0f, 3f), 1000));
        Assert.Equal(new[] { "Biscotto 0", "Biscotto 1" }, controller.listaBiscotti.Select(b => b.name));
        Assert.All(controller.listaBiscotti, b => Assert.True(b.gameObject.activeSelf && b.GetComponent<Collider>().enabled));
        Assert.Equal(1f, controller.listaBiscotti[1].transform.localPosition.x, 3);
        // By the end of setup exactly one sound has played under the AudioManager. The lid closing
        // later brings the count to two.
        Assert.Equal(1, Suoni(audio));

        // A cookie dragged onto a slot is taken only once the finger lets it go there.
        BiscottoNatalizio preso = controller.listaBiscotti[0];
        // Screen (400,500) is world (-1,0), where the first cookie sits. The move to (500,700) is
        // world (0,2), the first slot.
        Host.TouchDown(0, new Vector2(400f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(500f, 700f));
        Host.Step();
        // A Stay contact while the finger still holds the cookie leaves the slot empty. The same
        // contact after TouchUp and a frame fills it, so the order TouchUp, Step, Trigger is what
        // the test depends on.
        Host.Trigger(preso.gameObject, incavo.gameObject, "Stay");
        Assert.Null(incavo.biscotto);
        Host.TouchUp(0);
        Host.Step();
        Host.Trigger(preso.gameObject, incavo.gameObject, "Stay");
        Assert.Same(preso, incavo.biscotto);
        Assert.True(incavo.puoContenereBiscotto);
        Assert.False(preso.IsAttivo());
        Assert.True(preso.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, Host.OneShots(incavo.GetComponent<AudioSource>()));
        // Half the slots filled ends the round.
        Assert.True(GameManager.Instance.partitaConclusa);

        // The lid is closed by a direct call instead of a touch. scatolaPronta on the GameManager
        // singleton is the flag that the closing has finished, and it gets up to 200 frames.
        controller.ChiudiCoperchio();
        Assert.True(Host.RunUntil(() => GameManager.Instance.scatolaPronta, 200));
        Assert.Equal(2, Suoni(audio));
    }

    [Fact]
    public void AlchemyIngredientLetGoOverTheCauldronGoesInAndTheBellowsCoolIt()
    {
        ControllerAlchemy controller = null;
        ManticeAlchemy mantice = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            // The camera returned here is used three ways: as the controller's reference
            // transform, as the holder of the camera script, and as the view that turns screen
            // touches into world points.
            var camera = Telecamera();
            audio = Nuovo<AudioManager>("Audio");
            controller = Nuovo<ControllerAlchemy>("Alchemy");
            controller.telecamera = camera.transform;
            controller.offsetTocco = new Vector3(0f, 0f, 2f);
            controller.bolleBollore = Nuovo<ParticleSystem>("Bolle");
            controller.vaporeBollore = Nuovo<ParticleSystem>("Vapore");
            controller.fumoBollore = Nuovo<ParticleSystem>("Fumo");
            controller.particellaIngredienteLasciato = Nuovo<ParticleSystem>("Lasciato");
            controller.materialeFluido = new Material((Shader)null);
            controller.materialeCarbone = new Material((Shader)null);
            controller.materialeCalderone = new Material((Shader)null);
            controller.strutturaCappa = NuovaTransizione("Cappa");
            controller.ombraCappa = NuovaTransizione("OmbraCappa");
            controller.suonoIngredientePreso = Clip("preso");
            controller.suonoIngredienteLasciato = Clip("lasciato");
            controller.suonoIngredienteInserito = Clip("inserito");
            controller.posizioneCalderone = new GameObject("Calderone").transform;
            // The cauldron sits at (0,-1,-8) with a reach of 1.5. The ingredient held at (0,0,-8)
            // is 1 unit from it, inside that reach, so letting go there counts as putting it in.
            controller.posizioneCalderone.position = new Vector3(0f, -1f, -8f);
            controller.distanzaCalderone = 1.5f;
            // Starting heat is 50, and each puff lowers it: the first puff leaves 40, and four
            // more leave exactly 0.
            controller.calore = 50f;
            controller.settingIngredienti = NuovaTransizione("Setting");
            controller.particellaInserito = Nuovo<ParticleSystem>("Inserito");
            var pozione = Nuovo<PozioneAlchemy>("Pozione");
            pozione.materiale = new Material((Shader)null);
            controller.listaPozioni = new System.Collections.Generic.List<PozioneAlchemy> { pozione };
            controller.scriptCamera = camera.gameObject.AddComponent<CambiaTrasformazione>();
            controller.scriptCamera.listaTrasformazioni = Enumerable.Range(0, 8).Select(i => new CambiaTrasformazione.Trasformazione()).ToList();

            // The ingredient object serves only as the prefab for a pool of two. After a press on
            // the piattino, the held copy is read back through controller.ingredienteInMano rather
            // than through this object.
            var ingrediente = Nuovo<IngredienteAlchemy>("Rubino");
            ingrediente.myTransform = ingrediente.transform;
            ingrediente.gameObject.AddComponent<Rigidbody>();
            ingrediente.transizione = ingrediente.gameObject.AddComponent<Transizione>();
            ingrediente.scaler = new GameObject("Scaler").transform;
            ingrediente.scaler.SetParent(ingrediente.transform, false);
            var pool = Nuovo<PoolSystem>("Pool");
            pool.prefab = ingrediente.gameObject;
            pool.numeroOggetti = 2;

            var piattino = Nuovo<PiattinoIngredientiAlchemy>("Piattino");
            piattino.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            piattino.controller = controller;
            piattino.pool = pool;
            var touchable = piattino.gameObject.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(piattino.OnPress);
            // Press goes to the piattino and release goes to the controller, so picking up and
            // letting go are handled by different objects.
            touchable.eventi.onRelease.AddListener(controller.OnReleaseIngrediente);

            mantice = Nuovo<ManticeAlchemy>("Mantice");
            mantice.controller = controller;
            // At speed 4, a 0.3-second StepSeconds covers 1.2 units of progress, more than one
            // full press. This fits the membrane reaching y scale 0 after a single puff.
            mantice.velocitaPressione = mantice.velocitaRilascio = 4f;
            mantice.valoreCalorePerSoffio = 50f;
            mantice.valoreCalorePerSoffioGrande = 100f;
            mantice.sbuffo = Nuovo<ParticleSystem>("Sbuffo");
            mantice.suonoSbuffo = new[] { Clip("sbuffo") };
            mantice.membrana = new GameObject("Membrana").transform;
            mantice.manicoSu = new GameObject("Manico").transform;
            mantice.rotazioneSu = new GameObject("Su").transform;
            mantice.rotazioneGiu = new GameObject("Giu").transform;
            mantice.rotazioneGiu.localEulerAngles = new Vector3(30f, 0f, 0f);
        });
        Host.Step(3);

        // A touch at the screen centre picks up an ingredient. It is held at (0,0,-8), on the
        // cauldron's x and z and kinematic while in the hand.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        IngredienteAlchemy inMano = controller.ingredienteInMano;
        Assert.NotNull(inMano);
        Assert.Equal(new Vector3(0f, 0f, -8f), inMano.transform.position);
        Assert.True(inMano.GetComponent<Rigidbody>().isKinematic);
        Host.TouchUp(0);
        Host.Step();
        Assert.False(inMano.GetComponent<Rigidbody>().isKinematic);
        // ingredientiInseriti records one type per inserted ingredient, so a single drop of the
        // ruby gives a one-element list.
        Assert.Equal(new[] { IngredienteAlchemy.TipoIngrediente.Rubino }, controller.ingredientiInseriti);
        // 0.3 seconds after going in, the ingredient's scaler has shrunk to 0.2.
        // PremiPulsanteResetta later grows it back to 1 and empties the list.
        Host.StepSeconds(0.3f);
        Assert.Equal(0.2f, inMano.scaler.localScale.x, 3);

        // Entering the bellows phase is allowed up to 1000 frames. By then the created potion
        // hangs under posizioneCalderone, and three sounds have played in total.
        controller.EntraFaseMantice();
        Assert.True(Host.RunUntil(() => controller.faseAttuale == ControllerAlchemy.Fase.Mantice, 1000));
        Assert.Same(controller.posizioneCalderone, controller.pozioneCreata.transform.parent);
        Assert.Equal(3, Suoni(audio));
        mantice.PremiSoffietto();
        Host.StepSeconds(0.3f);
        // One puff takes heat from 50 to 40 and starts the puff particles, with the membrane fully
        // pressed at y scale 0.
        Assert.Equal(40f, controller.calore, 3);
        Assert.True(mantice.sbuffo.isPlaying);
        Assert.Equal(0f, mantice.membrana.localScale.y, 3);

        controller.PremiPulsanteResetta();
        Host.StepSeconds(0.3f);
        Assert.Equal(1f, inMano.scaler.localScale.x, 3);
        Assert.Empty(controller.ingredientiInseriti);

        // Puffs down to heat 0, and one more while the hood waits: the fluid phase comes in once.
        for (int i = 0; i < 4; i++)
        {
            mantice.PremiSoffietto();
            Host.StepSeconds(0.3f);
        }
        // Four puffs after the reset bring heat to exactly 0. The half-second wait comes before
        // the single extra puff whose effect is checked next.
        Assert.Equal(0f, controller.calore);
        Host.StepSeconds(0.5f);
        mantice.PremiSoffietto();
        Host.StepSeconds(0.3f);
        Assert.True(Host.RunUntil(() => controller.faseAttuale == ControllerAlchemy.Fase.Fluido, 1000));
        Host.StepSeconds(0.5f);
        // After the fluid phase has run for half a second, the camera script no longer reports the
        // camera as held still.
        Assert.False(controller.scriptCamera.isFermoCameraMovimento);
    }

    [Fact]
    public void BalloonPumpInflatesTheBalloonAndADetachedBalloonPopsIntoTheNextColour()
    {
        Balloons balloons = null;
        AudioSource sorgente = null;
        Host.Build(() =>
        {
            Telecamera();
            balloons = Nuovo<Balloons>("Balloons");
            balloons.meshPompa = Nuovo<SkinnedMeshRenderer>("Pompa");
            balloons.meshPalloncino = Nuovo<SkinnedMeshRenderer>("Palloncino");
            balloons.meshPalloncino.material = new Material((Shader)null);
            balloons.particelle = Nuovo<ParticleSystem>("Particelle");
            // Three colours. Once the first balloon detaches, numPalloncino goes from 1 to 2 and
            // the emission colour is expected to be green, the entry at index 1.
            balloons.colori = new[] { Color.red, Color.green, Color.blue };
            balloons.numPalloncino = 1;
            balloons.durataPompaggio = 2f;
            // Every speed is 1 and the pump threshold is 0.1 seconds. A 0.2-second hold passes
            // that threshold and is expected to give exactly one pump sound.
            balloons.velocitaPressionePompa = balloons.velocitaSgonfio = balloons.velocitaGonfio = 1f;
            balloons.sogliaTempoPompa = 0.1f;
            balloons.suonoPompa = new[] { Clip("pompa") };
            balloons.suonoEsplosione = Clip("esplosione");
            balloons.scrittaPunti = Nuovo<UnityEngine.UI.Text>("Punti");
            sorgente = Nuovo<AudioSource>("Suono", balloons.transform);
            var pompa = balloons.meshPompa.gameObject.AddComponent<Touchable>();
            pompa.gameObject.AddComponent<BoxCollider>();
            // Holding calls ToccaPompa on every kept frame and lifting calls LasciaPompa. Nothing
            // is wired to the press itself.
            pompa.eventi.onKeep.AddListener(t => balloons.ToccaPompa());
            pompa.eventi.onRelease.AddListener(t => balloons.LasciaPompa());
        });
        Host.Step();

        // The pump's unit box collider sits at the origin, where a touch at the screen centre
        // lands.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.StepSeconds(0.2f);
        Assert.Equal(1, Host.OneShots(sorgente));
        // StartsWith is used because more text may follow the count.
        Assert.StartsWith("Pallocini Scoppiati: 1", balloons.scrittaPunti.text);
        Assert.True(balloons.meshPalloncino.GetBlendShapeWeight(0) > 5f);

        // Keeping the finger down, within 200 frames the balloon fills and detaches, which raises
        // numPalloncino to 2.
        Assert.True(Host.RunUntil(() => balloons.numPalloncino == 2, 200));
        Host.TouchUp(0);
        Host.StepSeconds(1f);
        // The pop plays at a world point rather than through sorgente. Single also requires it to
        // be the only clip played that way in this test.
        Assert.Equal(balloons.suonoEsplosione, Host.ClipsPlayedAtPoint.Single().clip);
        Color colore = balloons.meshPalloncino.material.GetColor("_Emission");
        Assert.True(Vector4.Distance(Color.green, colore) < 0.01f);

        // A new press after the detach pumps again.
        int suoni = Host.OneShots(sorgente);
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.StepSeconds(0.2f);
        Host.TouchUp(0);
        Assert.True(Host.OneShots(sorgente) > suoni);
    }

    [Fact]
    public void BeardCanPutsFoamOnTheRazorShavesAndResetBringsAllBack()
    {
        ControllerBarba barba = null;
        GameObject rasoio = null, pelo = null;
        Host.Build(() =>
        {
            Telecamera();
            barba = Nuovo<ControllerBarba>("Barba");
            barba.gameObject.AddComponent<AudioSource>();
            barba.containerSchiumaDaBarba = new GameObject("Schiume").transform;
            // One foam under the container, with a Blob child that holds a Mesh child. The test
            // reads the Blob, which starts hidden and shows once the can is dropped.
            var schiuma = new GameObject("Schiuma").transform;
            schiuma.SetParent(barba.containerSchiumaDaBarba);
            new GameObject("Blob").transform.SetParent(schiuma);
            new GameObject("Mesh").transform.SetParent(schiuma.GetChild(0));
            barba.sopracciglia = new GameObject("Sopracciglia").transform;
            barba.bomboletta = new GameObject("Bomboletta");
            // The can starts at x 3, where screen (800,500) lands. It is dragged to x 1, the right
            // eye's position, and is expected to stay there.
            barba.bomboletta.transform.position = new Vector3(3f, 0f, 0f);
            barba.bomboletta.AddComponent<BoxCollider>();
            var trascina = barba.bomboletta.AddComponent<Draggable>();
            var bomboletta = barba.bomboletta.AddComponent<Touchable>();
            bomboletta.eventi.onPress.AddListener(trascina.OnPress);
            bomboletta.eventi.onKeep.AddListener(trascina.OnKeep);
            bomboletta.eventi.onRelease.AddListener(trascina.OnRelease);
            // The two release listeners run in the order added: the drag ends first, then the
            // eyebrows go up.
            bomboletta.eventi.onRelease.AddListener(t => barba.AlzaSopracciglia());
            barba.occhioSX = new GameObject("OcchioSX").transform;
            barba.occhioDX = new GameObject("OcchioDX").transform;
            barba.occhioDX.position = new Vector3(1f, 0f, 0f);
            rasoio = new GameObject("Rasoio");
            // The razor sits at (0,-2,0), which screen (500,300) reaches. Its press, keep and
            // release go to the beard controller, not to a Draggable.
            rasoio.transform.position = new Vector3(0f, -2f, 0f);
            rasoio.AddComponent<BoxCollider>();
            rasoio.AddComponent<BarbaRasoio>().controllerBarba = barba;
            var touchable = rasoio.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(barba.OnPress);
            touchable.eventi.onKeep.AddListener(barba.OnKeep);
            touchable.eventi.onRelease.AddListener(barba.OnRelease);
            barba.rasoio = rasoio.transform;
            // The hair is found by its Barba tag. The razor's trigger against it hides it, and
            // Resetta shows it again.
            pelo = new GameObject("Pelo") { tag = "Barba" };
            pelo.AddComponent<BoxCollider>();
        });
        Host.Step(2);
        GameObject schiuma = barba.containerSchiumaDaBarba.GetChild(0).GetChild(0).gameObject;
        Assert.False(schiuma.activeSelf);

        Host.TouchDown(1, new Vector2(800f, 500f));
        Host.Step();
        Host.TouchMove(1, new Vector2(600f, 500f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();
        // Dropped at x 1, the can stays there and the foam's Blob under the container becomes
        // visible.
        Assert.Equal(1f, barba.bomboletta.transform.position.x, 3);
        Assert.True(schiuma.activeSelf);

        Host.TouchDown(0, new Vector2(500f, 300f));
        Host.Step(2);
        Host.TouchUp(0);
        Host.Step();
        // After the razor is held, the left eye at the origin looks straight down, forward
        // (0,-1,0), toward the razor two units below.
        Assert.Equal(-1f, barba.occhioSX.forward.y, 3);

        Host.Trigger(rasoio, pelo);
        Assert.False(pelo.activeSelf);

        // Resetta brings back the hair, hides the foam again and returns the can to its starting
        // point (3,0,0).
        barba.Resetta();
        Assert.True(pelo.activeSelf);
        Assert.False(schiuma.activeSelf);
        Assert.Equal(new Vector3(3f, 0f, 0f), barba.bomboletta.transform.position);
    }

    [Fact]
    public void DrumKitKickAndCymbalPlayTheirSoundsAndShakeTheCamera()
    {
        Batteria batteria = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            batteria = Nuovo<Batteria>("Batteria");
            batteria.telecameraShaker = camera.gameObject.AddComponent<Shaker>();
            batteria.intensitaShaker = 0.3f;
            batteria.tempoShaker = 0.2f;
            batteria.particellaPercussioni = Nuovo<ParticleSystem>("Percussioni");
            batteria.particellaPiatti = Nuovo<ParticleSystem>("Piatti");
            batteria.kickSquash = Nuovo<SquashStretch>("Kick");
            batteria.cymbal1Pendolo = Nuovo<Pendolo>("Piatto");
            batteria.suonoKick = Clip("kick");
            batteria.suonoCymbal1 = Clip("piatto");
            // Two pads at x -2 and x 2, each with its press handler. The cast fixes the tuple
            // element type so the second method group converts to the same delegate type.
            foreach (var (x, pad) in new[] { (-2f, (UnityEngine.Events.UnityAction<Tocco>)batteria.OnPressKick), (2f, batteria.OnPressCymbal1) })
            {
                var go = new GameObject("Pad");
                go.transform.position = new Vector3(x, 0f, 0f);
                go.AddComponent<BoxCollider>();
                go.AddComponent<Touchable>().eventi.onPress.AddListener(pad);
            }
        });
        Host.Step();

        // Screen (300,500) is world x -2, the kick pad, and (700,500) is x 2, the cymbal pad. Each
        // touch is held for two frames before it lifts.
        Host.TouchDown(0, new Vector2(300f, 500f));
        Host.Step(2);
        Host.TouchUp(0);
        Host.TouchDown(1, new Vector2(700f, 500f));
        Host.Step(2);
        Host.TouchUp(1);
        Host.Step();

        // Both sounds play at a point, in press order. The kick emits 100 percussion particles
        // while the cymbal emits one, and each hit adds one one-shot shake to the camera.
        Assert.Equal(new[] { "kick", "piatto" }, Host.ClipsPlayedAtPoint.Select(c => c.clip.name));
        Assert.Equal(100, batteria.particellaPercussioni.particleCount);
        Assert.Equal(1, batteria.particellaPiatti.particleCount);
        Assert.True(batteria.cymbal1Pendolo.isPlaying);
        Assert.Equal(2, batteria.telecameraShaker.listaOneShot.Count);
    }

    [Fact]
    public void MarblesBigMarbleStopsWhereReleasedAndResetPutsTheMarblesBack()
    {
        ControllerBiglie controller = null;
        Rigidbody biglia = null, biglione = null;
        Host.Build(() =>
        {
            Telecamera();
            controller = Nuovo<ControllerBiglie>("Biglie");
            // Centre radius 5 and the big marble's line at z -5. The big marble starts at the
            // origin, where a touch at the screen centre lands.
            controller.raggioCentro = 5f;
            controller.centro = new GameObject("Centro").transform;
            controller.lineaBiglione = new GameObject("Linea").transform;
            controller.lineaBiglione.position = new Vector3(0f, 0f, -5f);
            controller.pulsanteRiportaBiglione = Nuovo<Transizione>("Riporta");
            controller.pulsanteResetta = Nuovo<Transizione>("Resetta");
            controller.triggerBigliePiccole = new GameObject("Trigger");
            biglia = Nuovo<Rigidbody>("Biglia");
            biglia.transform.position = new Vector3(3f, 0f, 0f);
            biglia.gameObject.AddComponent<SphereCollider>();
            controller.biglie = new[] { biglia };
            controller.touchableBiglie = new[] { biglia.gameObject.AddComponent<Touchable>() };
            biglione = Nuovo<Rigidbody>("Biglione");
            biglione.gameObject.AddComponent<SphereCollider>();
            var script = biglione.gameObject.AddComponent<Biglia>();
            script.isBiglione = true;
            script.myRigid = biglione;
            script.sogliaToccoFermo = 1f;
            controller.biglione = biglione;
            controller.draggableBiglione = biglione.gameObject.AddComponent<Touchable>();
            // Only release is wired to the big marble, so LasciaBiglia is the path the touch below
            // exercises.
            controller.draggableBiglione.eventi.onRelease.AddListener(script.LasciaBiglia);
        });
        Host.Step();

        // While a small marble still rolls, the big one can be touched.
        biglia.velocity = new Vector3(1f, 0f, 0f);
        // The small marble's velocity is set just before the touch, so it is still rolling when
        // the big marble is pressed and released.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step(2);
        Host.TouchUp(0);
        Host.Step();
        Assert.True(biglione.isKinematic);

        // The small marble is moved to x 8 and hidden first. The asserts then show that Resetta
        // restores its starting position (3,0,0), its active state and a zero velocity.
        biglia.transform.position = new Vector3(8f, 0f, 0f);
        biglia.gameObject.SetActive(false);
        controller.Resetta();
        Assert.Equal(new Vector3(3f, 0f, 0f), biglia.transform.position);
        Assert.True(biglia.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, biglia.velocity);
    }

    [Fact]
    public void ScaleArmTiltsWithTheTouchesAndStopsTakingThemWhenFull()
    {
        Bilancia bilancia = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = Nuovo<AudioManager>("Audio");
            bilancia = Nuovo<Bilancia>("Bilancia");
            bilancia.myCollider2D = bilancia.gameObject.AddComponent<BoxCollider2D>();
            bilancia.ruota = new GameObject("Braccio").transform;
            bilancia.velocita = 10f;
            bilancia.suono = Clip("peso");
            bilancia.gameObject.AddComponent<Touchable>().eventi.onPress.AddListener(bilancia.Tocca);
        });
        Host.Step();

        // Twenty presses against a cap of 19. Only 19 are counted, the 2D collider is off by the
        // end, and 19 sounds play, one for each counted press.
        for (int i = 0; i < 20; i++)
        {
            Host.TouchDown(0, new Vector2(500f, 500f));
            Host.Step();
            Host.TouchUp(0);
            Host.Step();
            // After the third press (i == 2) and 2 seconds of settling, the arm has turned 3/19 of
            // the full 34.52 degrees. That is 34.52 × 3 / 19 ≈ 5.45, checked to one decimal.
            if (i == 2)
            {
                Host.StepSeconds(2f);
                Assert.Equal(34.52f * 3f / 19f, bilancia.ruota.localEulerAngles.z, 1);
            }
        }
        Host.StepSeconds(2f);
        Assert.Equal(19, bilancia.tocchi);
        Assert.Equal(34.52f, bilancia.ruota.localEulerAngles.z, 1);
        Assert.False(bilancia.myCollider2D.enabled);
        Assert.Equal(19, Suoni(audio));
    }

    [Fact]
    public void BowlingThrowsFollowOneAnotherAndTheLastPinDownStartsANewRound()
    {
        ControllerBowling bowling = null;
        Transform[] birilli = new Transform[2];
        Host.Build(() =>
        {
            Telecamera();
            Nuovo<UiManager>("UI");
            bowling = Nuovo<ControllerBowling>("Bowling");
            bowling.pallaRigid = Nuovo<Rigidbody>("Palla");
            bowling.pallaRigid.gameObject.AddComponent<BoxCollider>();
            new GameObject("Mesh").transform.SetParent(bowling.pallaRigid.transform);
            bowling.posizionePallaIniziale = new GameObject("Inizio").transform;
            bowling.potenzaLancio = 10f;
            bowling.intervalloPotenzaLancio = new Vector2(0.5f, 2f);
            bowling.containerBirilli = new GameObject("Birilli").transform;
            for (int i = 0; i < 2; i++)
            {
                var birillo = Nuovo<Birillo>("Birillo" + i, bowling.containerBirilli);
                // Two pins under the container, at local (0,0,20) and (1,0,20). The test tips a
                // pin over by setting a 90-degree x rotation.
                birillo.transform.localPosition = new Vector3(i, 0f, 20f);
                birillo.gameObject.AddComponent<BoxCollider>();
                birillo.gameObject.AddComponent<Rigidbody>();
                birilli[i] = birillo.transform;
            }
            var pista = Nuovo<Touchable>("Pista");
            // The lane handles the finger through onKeep only. The throw comes from the drag in
            // Lancia, from screen y 300 up to 600.
            pista.gameObject.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            pista.eventi.onKeep.AddListener(bowling.OnKeep);
        });
        Host.StepSeconds(0.2f);

        void Lancia()
        {
            Host.TouchDown(0, new Vector2(500f, 300f));
            Host.Step();
            Host.TouchMove(0, new Vector2(500f, 600f));
            Host.Step();
            Host.TouchUp(0);
        }
        Lancia();
        Assert.True(bowling.pallaLanciata);
        Assert.True(bowling.pallaRigid.useGravity);

        // Pin 1 is tipped by hand after the throw. The ball's first child is then hidden, and the
        // UI reports one pin still standing.
        birilli[1].localEulerAngles = new Vector3(90f, 0f, 0f);
        Assert.True(Host.RunUntil(() => !bowling.pallaRigid.transform.GetChild(0).gameObject.activeSelf, 100));
        Assert.True(Host.RunUntil(() => UiManager.Instance.birilliInPiedi == 1, 300));
        Assert.False(bowling.IsInPiedi(birilli[1]));
        Assert.True(Host.RunUntil(() => bowling.canTap, 100));
        // Still round 1, now at throw 2, and taps are accepted again.
        Assert.Equal((1, 2), (bowling.round, bowling.tiro));

        Lancia();
        // Knocking down the last pin after the second throw starts round 2 at throw 1. Both pins
        // are back under the container, and pin 1 is at its set-up local position.
        birilli[0].localEulerAngles = new Vector3(90f, 0f, 0f);
        Assert.True(Host.RunUntil(() => bowling.round == 2 && bowling.canTap, 400));
        Assert.Equal(1, bowling.tiro);
        Assert.All(bowling.birilli, b => Assert.Same(bowling.containerBirilli, b.parent));
        Assert.Equal(new Vector3(1f, 0f, 20f), bowling.birilli[1].localPosition);
    }

    /// The cake on a surface that hands its touches to it; imposta fills in the tool's parts.
    static ControllerCake Torta(System.Action<ControllerCake> imposta)
    {
        ControllerCake torta = null;
        Host.Build(() =>
        {
            Telecamera();
            torta = Nuovo<ControllerCake>("Torta");
            // ~0 sets every bit of the layer mask, so the mask accepts colliders on any layer.
            torta.layerCollider = ~0;
            // imposta runs before the surface is created and wired, so the tool parts are in place
            // before any touch can reach the controller.
            imposta(torta);
            var superficie = Nuovo<Touchable>("Superficie");
            superficie.gameObject.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 2f);
            superficie.eventi.onPress.AddListener(torta.OnPress);
            superficie.eventi.onKeep.AddListener(torta.OnKeep);
            superficie.eventi.onRelease.AddListener(torta.OnRelease);
        });
        Host.Step(2);
        return torta;
    }

    [Fact]
    public void CakeFruitToolPlacesCherriesWhereTheFingerDrags()
    {
        SpawnerOggetti ciliegie = null;
        AudioSource suono = null;
        ControllerCake torta = Torta(torta =>
        {
            torta.raggioCiliegia = 0.1f;
            torta.suonoSpawnOggetti = new[] { Clip("pop") };
            torta.suonoTopping = suono = Nuovo<AudioSource>("SuonoTopping");
            var ciliegia = new GameObject("Ciliegia");
            // The cherry prefab is inactive, while the placed copy is expected to be active.
            ciliegia.SetActive(false);
            torta.spawnerCiliegie = ciliegie = Nuovo<SpawnerOggetti>("Ciliegie");
            ciliegie.prefab = ciliegia;
            ciliegie.listaOggettiSpawnati = new System.Collections.Generic.List<GameObject>();
        });

        // Choosing fruit and then cherries selects the fruit tool. The drag from world x -1 to x 1
        // places exactly one cherry, expected at an x from 0 to just over 1.
        torta.BottoneSelezionaFruttaPremuto();
        torta.BottoneFruttaCiliegiePremuto();
        Host.TouchDown(0, new Vector2(400f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(600f, 500f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();

        Assert.Equal(ControllerCake.StrumentoCorrente.Frutta, torta.strumentoCorrente);
        GameObject piazzata = Assert.Single(ciliegie.listaOggettiSpawnati);
        Assert.True(piazzata.activeSelf);
        Assert.InRange(piazzata.transform.position.x, 0f, 1.001f);
        // The single cherry gives exactly one sound on the topping source.
        Assert.Equal(1, Host.OneShots(suono));
    }

    [Fact]
    public void CakeCreamDragDrawsOneStrokeThroughEveryNode()
    {
        ControllerCake torta = Torta(torta =>
        {
            // Nodes must be at least 0.5 apart. Each drag step below moves the finger 100 pixels,
            // one world unit, which is far enough to add a node.
            torta.distanzaMinimaNodo = 0.5f;
            torta.distanzaMassimaPanna = 100f;
            torta.containerSpline = new GameObject("Spline").transform;
            torta.materialePanna = new Material((Shader)null);
            torta.materialePannaSaccapoche = new Material((Shader)null);
            torta.cursorePanna = new GameObject("Cursore").transform;
            torta.colori = new[] { Color.white };
            torta.suonoSpawnOggetti = new AudioClip[0];
            torta.spawnerSpruzzoPanna = Nuovo<SpawnerOggetti>("Spruzzo");
        });

        torta.BottonePannaPremuto();
        Host.TouchDown(0, new Vector2(300f, 500f));
        Host.Step();
        // Moves to screen x 400, 500 and 600, world x -1, 0 and 1, one frame each, after the press
        // at x -2.
        for (int x = 400; x <= 600; x += 100)
        {
            Host.TouchMove(0, new Vector2(x, 500f));
            Host.Step();
        }
        Host.TouchUp(0);
        Host.Step();

        // One drag, one cream stroke: its start node, the press and the three steps are nodes of one spline.
        Assert.Equal(1, torta.containerSpline.childCount);
        Assert.Equal(5, torta.containerSpline.GetChild(0).GetComponent<SplineMesh.Spline>().nodes.Count);
    }

    [Fact]
    public void FootballFlickKicksTheBallAtTheGoalAndTheNextBallRollsIn()
    {
        ControllerCalcio calcio = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = Nuovo<AudioManager>("Audio");
            calcio = Nuovo<ControllerCalcio>("Calcio");
            calcio.velocitaEntrataPalla = 10f;
            calcio.potenzaMassima = 20f;
            calcio.modificatorePotenzaTiro = 1f;
            calcio.particellaColpo = Nuovo<ParticleSystem>("Colpo");
            calcio.suoniPallaCalcio = new[] { Clip("calcio") };
            calcio.angoloBassoSinistraPorta = new GameObject("BassoSinistra").transform;
            // The goal spans (-3,0,20) to (3,2,20), well in front of the spot at the origin.
            calcio.angoloBassoSinistraPorta.position = new Vector3(-3f, 0f, 20f);
            calcio.angoloAltoDestraPorta = new GameObject("AltoDestra").transform;
            calcio.angoloAltoDestraPorta.position = new Vector3(3f, 2f, 20f);
            calcio.posizioneSpawnPalla = new GameObject("Spawn").transform;
            // Balls spawn at x -5 and roll in to the spot at the origin. The first RunUntil waits
            // for that before the flick.
            calcio.posizioneSpawnPalla.position = new Vector3(-5f, 0f, 0f);
            calcio.posizioneDischetto = new GameObject("Dischetto").transform;
            calcio.listaPalleInCampo = new System.Collections.Generic.List<GameObject>();
            var palla = Nuovo<Rigidbody>("Palla");
            palla.gameObject.AddComponent<SphereCollider>();
            calcio.poolPalle = Nuovo<PoolSystem>("Palle");
            calcio.poolPalle.prefab = palla.gameObject;
            calcio.poolPalle.numeroOggetti = 2;
            calcio.poolPalle.callbackInizializzazione = new UnityEngine.Events.UnityEvent();
            calcio.poolPalle.callbackInizializzazione.AddListener(calcio.PoolInizializzato);
            var zona = Nuovo<Touchable>("Zona");
            zona.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            // Only onExit is wired. The kick fires when the finger leaves the 2-unit zone, here by
            // moving from the centre to screen (500,800), three units up.
            zona.eventi.onExit.AddListener(calcio.OnExit);
        });
        Assert.True(Host.RunUntil(() => calcio.pallaCorrente != null && calcio.pallaCorrente.position == Vector3.zero, 100));
        Rigidbody calciata = calcio.pallaCorrente;

        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(500f, 800f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();

        Assert.False(calciata.isKinematic);
        // The upward flick sends the ball forward in z and upward in y. Its body is no longer
        // kinematic.
        Assert.True(calciata.velocity.z > 0f && calciata.velocity.y > 0f);
        Assert.True(calcio.particellaColpo.isPlaying);
        Assert.Equal(1, Suoni(audio));
        // Two balls now count as in the field: the kicked one, and the next one, which has become
        // pallaCorrente.
        Assert.Equal(2, calcio.numeroPalleInCampo);
        Assert.NotSame(calciata, calcio.pallaCorrente);
    }

    [Fact]
    public void CarWashSpongeWipesThePaneCleanAndTheNextWindowComesIn()
    {
        ControllerCarCleaner pulitore = null;
        CameraDrawTexture disegno = null;
        MuroFinestra[] finestre = new MuroFinestra[2];
        Host.Build(() =>
        {
            var camera = Telecamera();
            Nuovo<AudioManager>("Audio");
            pulitore = Nuovo<ControllerCarCleaner>("CarCleaner");
            pulitore.gameObject.AddComponent<AudioSource>();
            pulitore.suoniGirata = new[] { Clip("spruzzino"), Clip("spugna"), Clip("tergivetro") };
            pulitore.suoniSpruzzino = new[] { Clip("spruzzo") };
            pulitore.spugna = new GameObject("Spugna").transform;
            pulitore.tergivetro = new GameObject("Tergivetro").transform;
            pulitore.triggerTouchable = new GameObject("Trigger").transform;
            pulitore.spruzzino = new GameObject("Spruzzino").transform;
            pulitore.spruzzinoGrilletto = Nuovo<Pendolo>("Grilletto");
            pulitore.selettoreStrumento = Nuovo<RectTransform>("Selettore");
            pulitore.pulsanteSpugna = Nuovo<UnityEngine.UI.Button>("PulsanteSpugna");
            pulitore.materialeVetroSporco = new Material((Shader)null);
            pulitore.casa = new GameObject("Casa").transform;
            pulitore.vetroFinestra = Nuovo<MeshRenderer>("Vetro");
            pulitore.vetroFinestraTransform = pulitore.vetroFinestra.transform;
            pulitore.bottoneProssimaFinestra = NuovaTransizione("Prossima");
            pulitore.bottoneProssimaFinestra.ENTRATA = pulitore.bottoneProssimaFinestra.USCITA = true;
            pulitore.pernoCameraPostProcessing = new GameObject("PostProcessing").transform;
            pulitore.listaInterni = new System.Collections.Generic.List<GameObject> { new GameObject("Interno1"), new GameObject("Interno2") };
            pulitore.listaFinestre = new System.Collections.Generic.List<MuroFinestra>();
            for (int i = 0; i < 2; i++)
            {
                finestre[i] = Nuovo<MuroFinestra>("Finestra" + i);
                // Both curtains of a window share one transform, which also serves as their
                // starting positions.
                finestre[i].tenda_R = finestre[i].tenda_L = new GameObject("Tenda").transform;
                finestre[i].posizioneInizialeTenda_R = finestre[i].posizioneInizialeTenda_L = finestre[i].tenda_R;
                finestre[i].vetroPosizione = new GameObject("VetroPosizione").transform;
                // Window panes are placed at (0,1,0) and (4,1,0). The controller's pane transform
                // is expected to move onto the current window's pane.
                finestre[i].vetroPosizione.position = new Vector3(4f * i, 1f, 0f);
                // Moving on shifts the house by this offset, so after one step the house is at
                // (-4,0,0).
                finestre[i].offsetSpostamento = new Vector3(-4f, 0f, 0f);
                pulitore.listaFinestre.Add(finestre[i]);
            }
            disegno = Nuovo<CameraDrawTexture>("Disegno");
            // A copy of the main camera draws the dirt texture. Its tag is cleared so Camera.main,
            // which looks up the MainCamera tag, still finds the original.
            disegno.telecameraCheDisegna = Object.Instantiate(camera);
            disegno.telecameraCheDisegna.tag = "Untagged";
            disegno.telecameraCheDisegna.orthographicSize = 2f; // it sees the upright pane only
            // A 16 × 16 draw texture with a 16 × 16 control grid, and a brush radius given as
            // 0.3125 of the screen.
            disegno.width = disegno.height = 16;
            disegno.raggioSchermoDaMettere = 0.3125f;
            disegno.risoluzioneControlliPercentuale = new Vector2Int(16, 16);
            disegno.eventoInizializzato = new CameraDrawTexture.EventoRenderTexture();
            disegno.eventoInizializzato.AddListener(pulitore.Inizializza);
            pulitore.scriptCheDisegna = disegno;
            var vetro = Nuovo<Touchable>("Tela");
            vetro.gameObject.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
            vetro.eventi.onPress.AddListener(pulitore.OnPress);
            vetro.eventi.onKeep.AddListener(pulitore.OnKeep);
            vetro.eventi.onRelease.AddListener(pulitore.OnRelease);
        });
        // The controller starts the drawing once it has picked the first window.
        Host.StepSeconds(5.1f);
        // After 5.1 seconds, the first window has been picked and the pane sits on its position
        // (0,1,0).
        Assert.Equal(new Vector3(0f, 1f, 0f), pulitore.vetroFinestraTransform.position);

        // A spray alone leaves the edges of the pane dirty; the sponge wipes the whole pane.
        pulitore.Spruzza();
        Assert.False(finestre[0].finestraPulita);
        Assert.False(pulitore.bottoneProssimaFinestra.isAppearing);
        pulitore.PremiPulsanteSpugna();
        // Nine taps on a 3 × 3 grid: screen 350, 500 and 650 give world -1.5, 0 and 1.5 on each
        // axis. Only the spray after them marks the window clean and brings the next-window button
        // in.
        foreach (float x in new[] { 350f, 500f, 650f })
            foreach (float y in new[] { 350f, 500f, 650f })
            {
                Host.TouchDown(0, new Vector2(x, y));
                Host.Step();
                Host.TouchUp(0);
                Host.Step();
            }
        pulitore.Spruzza();
        Assert.True(finestre[0].finestraPulita);
        Assert.True(pulitore.bottoneProssimaFinestra.isAppearing);
        // The spray leaves its clip set on the controller's own AudioSource.
        Assert.Equal("spruzzo", pulitore.GetComponent<AudioSource>().clip.name);
        // Within 0.2 seconds, the next scheme moves the house and the pane to the second window
        // and shows the first interior.
        pulitore.PulsanteProssimoSchemaPremuto();
        Host.StepSeconds(0.2f);
        Assert.Equal(new Vector3(-4f, 0f, 0f), pulitore.casa.position);
        Assert.Equal(new Vector3(4f, 1f, 0f), pulitore.vetroFinestraTransform.position);
        Assert.True(pulitore.listaInterni[0].activeSelf);
    }

    [Fact]
    public void MusicBoxCrankOpensTheLidAndPlaysTheMelodyNoteByNote()
    {
        ControllerCarillon carillon = null;
        AudioManager audio = null;
        StellaCarillon stella = null;
        Host.Build(() =>
        {
            audio = Nuovo<AudioManager>("Audio");
            carillon = Nuovo<ControllerCarillon>("Carillon");
            // Eight note clips, named nota1 to nota8.
            carillon.note = Enumerable.Range(1, 8).Select(i => Clip("nota" + i)).ToArray();
            // A melody of Do, a rest, then Mi. Only two of its beats sound, so two sounds and two
            // note particles are expected.
            carillon.melodie = new[] { new Melodia { spartito = new System.Collections.Generic.List<Melodia.Note> { Melodia.Note.Do, Melodia.Note.Pausa, Melodia.Note.Mi } } };
            carillon.deltaAngoloMassimo = 5f;
            carillon.durataBattuta = 0.1f;
            carillon.modficatoreVelocitaProgresso = 1f;
            carillon.lerpVelocitaSmooth = 50f;
            carillon.manovellaRigid = Nuovo<Rigidbody>("Manovella");
            carillon.coperchio = new GameObject("Coperchio");
            carillon.particellaNote = Nuovo<ParticleSystem>("Note");
            carillon.luce = Nuovo<SpriteRenderer>("Luce");
            carillon.buio = Nuovo<SpriteRenderer>("Buio");
            stella = Nuovo<StellaCarillon>("Stella");
            carillon.stelle = new[] { stella };
        });
        Host.Step();
        Assert.True(carillon.coperchio.activeSelf);

        carillon.OnPress();
        // The crank is spun by setting its angular velocity right after OnPress. The RunUntil
        // result is not asserted; the checks that follow state what must hold.
        carillon.manovellaRigid.angularVelocity = new Vector3(0f, 0f, 10f);
        Host.RunUntil(() => carillon.battutaAttuale == 0 && Suoni(audio) == 2, 200);

        Assert.False(carillon.coperchio.activeSelf);
        Assert.Equal(2, Suoni(audio));
        Assert.Equal(2, carillon.particellaNote.particleCount);
        Assert.Equal(60f, stella.transform.localEulerAngles.z, 2);
        Assert.True(carillon.buio.color.a < 0.5f);

        // Letting go of the crank shows the lid again.
        carillon.OnRelease();
        Assert.True(carillon.coperchio.activeSelf);
    }

    [Fact]
    public void ColorWheelRingTurnedBackToItsPlaceSolvesTheScheme()
    {
        ControllerColorWheel ruota = null;
        AudioManager audio = null;
        Transform ghiera = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = Nuovo<AudioManager>("Audio");
            ruota = Nuovo<ControllerColorWheel>("ColorWheel");
            // Four segments and a step threshold of 30 degrees for the ring.
            ruota.numeroSpicchi = 4;
            ruota.sogliaStep = 30f;
            ruota.centro = new GameObject("Centro").transform;
            ruota.particelleVittoria = Nuovo<ParticleSystem>("Vittoria");
            ruota.bottoneProssimoSchema = Nuovo<Transizione>("Prossimo");
            ruota.suonoVittoria = Clip("vittoria");
            ruota.suoniGhiera = new[] { Clip("click") };
            var touchable = Nuovo<Touchable>("Ghiera");
            touchable.gameObject.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 1f);
            touchable.eventi.onPress.AddListener(ruota.OnPressGhiera);
            touchable.eventi.onKeep.AddListener(ruota.OnKeepSfondo);
            touchable.eventi.onRelease.AddListener(ruota.OnRelease);
            ruota.touchable = touchable;
            ghiera = touchable.transform;
            ruota.listaGhiere = new[] { ghiera };
        });
        Host.Step(2);
        // After setup the ring starts turned away from 0. giro is the turn that brings it back.
        float giro = -ghiera.localEulerAngles.z;
        Assert.NotEqual(0f, giro);

        // The finger goes round the centre, one unit away, by the ring's turn.
        Host.TouchDown(0, new Vector2(600f, 500f));
        Host.Step();
        // Four steps reach the full giro. For example, with giro 90 the finger goes 22.5, 45, 67.5
        // and 90 degrees round the centre, ending at screen (500,600).
        for (int i = 1; i <= 4; i++)
        {
            float angolo = giro * i / 4f * Mathf.Deg2Rad;
            Host.TouchMove(0, new Vector2(500f + 100f * Mathf.Cos(angolo), 500f + 100f * Mathf.Sin(angolo)));
            Host.Step();
        }
        Host.TouchUp(0);
        Host.Step();

        // DeltaAngle handles wrap-around, so both 359.995 and 0.005 pass as 0 to two decimals.
        Assert.Equal(0f, Mathf.DeltaAngle(ghiera.localEulerAngles.z, 0f), 2);
        Assert.True(ruota.particelleVittoria.isPlaying);
        // A solved scheme plays the win particles and switches off the ring's touchable. At least
        // two sounds are expected, because the number of clicks depends on how many steps the turn
        // crosses.
        Assert.False(ruota.touchable.enabled);
        Assert.True(Suoni(audio) >= 2);
    }

    [Fact]
    public void FirePaperFlameBurnsTheLetterAndTheNextLetterComes()
    {
        ControllerFire fuoco = null;
        CameraDrawTexture disegno = null;
        Host.Build(() =>
        {
            Telecamera();
            fuoco = Nuovo<ControllerFire>("Fire");
            fuoco.sogliaBruciato = 100f;
            fuoco.sogliaControlloBruciato = 0.1f;
            fuoco.fiamma = new GameObject("Fiamma").transform;
            fuoco.particelle = Nuovo<ParticleSystem>("Fuoco");
            fuoco.particelleFiammella = Nuovo<ParticleSystem>("Fiammella");
            fuoco.particelleFumo = Nuovo<ParticleSystem>("Fumo");
            fuoco.halo = Nuovo<SpriteRenderer>("Halo");
            fuoco.trailBruciacchiato = Nuovo<TrailRenderer>("Bruciacchiato");
            fuoco.maschera = Nuovo<SpriteRenderer>("Maschera");
            fuoco.spriteLettere = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
            fuoco.spriteMaschere = new[] { Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero), Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero) };
            fuoco.tilingOffset = new[] { new Vector4(1f, 1f, 0f, 0f), new Vector4(1f, 1f, 0f, 0f) };
            fuoco.materialeCarta = new Material((Shader)null);
            fuoco.materialeOmbraCarta = new Material((Shader)null);
            // A top-down orthographic camera, 10 units across, for the burn drawing.
            var dall_alto = Nuovo<Camera>("Dall'alto");
            dall_alto.orthographic = true;
            dall_alto.orthographicSize = 5f;
            dall_alto.transform.position = new Vector3(0f, 10f, 0f);
            dall_alto.transform.eulerAngles = new Vector3(90f, 0f, 0f);
            disegno = Nuovo<CameraDrawTexture>("Disegno");
            disegno.telecameraCheDisegna = dall_alto;
            disegno.width = disegno.height = 16;
            disegno.risoluzioneControlliPercentuale = new Vector2Int(16, 16);
            disegno.raggioSchermoDaMettere = 0.5f;
            disegno.onStart = true;
            disegno.eventoInizializzato = new CameraDrawTexture.EventoRenderTexture();
            disegno.eventoInizializzato.AddListener(fuoco.Inizializza);
            fuoco.scriptCheDisegna = disegno;
            var carta = Nuovo<Touchable>("Carta");
            carta.gameObject.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 1f);
            carta.eventi.onPress.AddListener(fuoco.OnPress);
            carta.eventi.onKeep.AddListener(fuoco.OnKeep);
            carta.eventi.onDrag.AddListener(fuoco.OnDrag);
            carta.eventi.onRelease.AddListener(fuoco.OnRelease);
        });
        Host.Step();
        Assert.False(fuoco.halo.enabled);

        // A press at the centre lights the halo and puts the flame at the origin. 0.2 seconds
        // later the paper counts as burnt, the next letter and mask come in, and the halo goes
        // off.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Assert.True(fuoco.halo.enabled);
        Assert.Equal(Vector3.zero, fuoco.fiamma.position);
        Host.StepSeconds(0.2f);

        Assert.Equal(1, fuoco.numeroLettera);
        Assert.Same(fuoco.spriteMaschere[1], fuoco.maschera.sprite);
        Assert.False(fuoco.halo.enabled);
        // The centre pixel (8,8) of the 16 × 16 drawing is fully transparent after the burn.
        Assert.Equal(0f, disegno.texture2D.GetPixel(8, 8).a);
    }

    [Fact]
    public void FireplaceMarshmallowCookedJustRightScoresAPoint()
    {
        ControllerFireplace camino = null;
        Host.Build(() =>
        {
            Telecamera();
            Nuovo<AudioManager>("Audio");
            camino = Nuovo<ControllerFireplace>("Fireplace");
            camino.velocitaCottura = 2f;
            camino.velocitaMettereSulFuoco = camino.velocitaTogliereDalFuoco = 10f;
            // Linear curves, so the stick's movement is proportional to elapsed time.
            camino.curvaAnimazioneMettere = camino.curvaAnimazioneTogliere = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            camino.coloreMarshmallowCrudo = Color.white;
            // The cooked colour has red 0.8 and black has red 0. The expected red between 0.7 and
            // 0.8 lies just past cooked, on the way toward burnt.
            camino.coloreMarshmallowCotto = new Color(0.8f, 0.5f, 0.2f);
            camino.coloreMarshmallowBruciato = Color.black;
            camino.rangeCotturaPerfetta = 0.2f;
            camino.suonoMastica = new[] { Clip("mastica") };
            camino.suonoBruciato = new[] { Clip("bruciato") };
            camino.suonoCrudo = new[] { Clip("crudo") };
            camino.suonoPerfetto = Clip("perfetto");
            camino.marshmallow = new GameObject("Marshmallow");
            camino.legnetto = new GameObject("Legnetto");
            camino.materialeMarshmellow = new Material((Shader)null);
            camino.particelleFumoMarshMellow = Nuovo<ParticleSystem>("Fumo");
            camino.particellePerfetto = Nuovo<ParticleSystem>("Perfetto");
            camino.scrittaPunti = Nuovo<UnityEngine.UI.Text>("Punti");
            camino.halo = Nuovo<SpriteRenderer>("Halo");
            camino.posizioneLegnettoIniziale = new GameObject("Fuori").transform;
            camino.posizioneLegnettoFinale = new GameObject("SulFuoco").transform;
            camino.posizioneLegnettoFinale.position = new Vector3(0f, -2f, 0f);
            var bastone = Nuovo<Touchable>("Bastone");
            bastone.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
            bastone.eventi.onPress.AddListener(camino.OnPress);
            bastone.eventi.onRelease.AddListener(camino.OnRelease);
        });
        Host.Step();

        Host.TouchDown(0, new Vector2(500f, 500f));
        // The touch is held until the temperature reaches 1, and by then the stick is on the fire
        // at (0,-2,0).
        Assert.True(Host.RunUntil(() => camino.temperaturaMarshmallow >= 1f, 200));
        Assert.Equal(new Vector3(0f, -2f, 0f), camino.legnetto.transform.position);
        Host.TouchUp(0);
        // Twenty frames after release, the stick is back at its starting point, the origin.
        Host.Step(20);
        Assert.Equal(Vector3.zero, camino.legnetto.transform.position);
        // Golden, on its way from cooked to burnt.
        Assert.InRange(camino.materialeMarshmellow.color.r, 0.7f, 0.8f);

        // Eating scores the first point, plays the perfect-cook particles and resets the
        // temperature to 0.
        camino.Mangia();
        Assert.Equal("1", camino.scrittaPunti.text);
        Assert.True(camino.particellePerfetto.isPlaying);
        Assert.Equal(0f, camino.temperaturaMarshmallow);
    }

    [Fact]
    public void FireworksTapLaunchesFiveBurstsAndADrawnTrailFollowsTheFinger()
    {
        ControllerFireworks fuochi = null;
        PoolSystem pool = null;
        Host.Build(() =>
        {
            Telecamera();
            fuochi = Nuovo<ControllerFireworks>("Fireworks");
            var fuoco = Nuovo<FuocoArtificiale>("Fuoco");
            fuoco.colori = new[] { new FuocoArtificiale.CoppiaColore { coloreA = Color.red, coloreB = Color.yellow } };
            fuoco.particella = fuoco.gameObject.AddComponent<ParticleSystem>();
            fuoco.suono = fuoco.gameObject.AddComponent<AudioSource>();
            fuoco.suonoScoppio = Clip("scoppio");
            // The prefab is inactive. Each pooled copy is expected to be active and playing once
            // launched.
            fuoco.gameObject.SetActive(false);
            fuochi.poolFuochiArtificiali = pool = Nuovo<PoolSystem>("PoolFuochi");
            pool.prefab = fuoco.gameObject;
            // Five pooled bursts. A single tap is expected to launch all five, each with one pop
            // on its own source.
            pool.numeroOggetti = 5;
            pool.callbackInizializzazione = new UnityEngine.Events.UnityEvent();
            fuochi.poolScie = Nuovo<PoolSystem>("PoolScie");
            fuochi.poolScie.callbackInizializzazione = new UnityEngine.Events.UnityEvent();
            var scia = Nuovo<SciaFirework>("Scia");
            scia.particella = scia.gameObject.AddComponent<ParticleSystem>();
            scia.particellaFiglio = Nuovo<ParticleSystem>("Figlio", scia.transform);
            scia.trail = scia.gameObject.AddComponent<TrailRenderer>();
            scia.trail.material = new Material((Shader)null);
            fuochi.poolScie.prefab = scia.gameObject;
            fuochi.poolScie.numeroOggetti = 1;
            fuochi.gameObject.AddComponent<PoolSystemInitializers>();
            var cielo = Nuovo<Touchable>("Cielo");
            cielo.gameObject.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            cielo.eventi.onTap.AddListener(fuochi.OnTap);
            cielo.eventi.onBeginDrag.AddListener(fuochi.OnBeginDrag);
            cielo.eventi.onDrag.AddListener(fuochi.OnDrag);
            cielo.eventi.onRelease.AddListener(fuochi.OnRelease);
            cielo.gameObject.AddComponent<ControllerTouch>();
            fuochi.touchable = cielo.gameObject;
        });
        // Both pools must report inizializzato within 50 frames before the tap.
        Assert.True(Host.RunUntil(() => pool.inizializzato && fuochi.poolScie.inizializzato, 50));

        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();

        Assert.True(SceneStateMachine.includeSceneToLoad);
        Assert.All(pool.oggettiPool, f => Assert.True(f.activeSelf && f.GetComponent<ParticleSystem>().isPlaying));
        Assert.All(pool.oggettiPool, f => Assert.Equal(1, Host.OneShots(f.GetComponent<AudioSource>())));
        Assert.Contains(pool.oggettiPool, f => f.transform.position == new Vector3(0.5f, 0f, -4f));
        // The first burst's start colour range begins at the pair's coloreA, red.
        Assert.Equal(Color.red, (Color)pool.oggettiPool[0].GetComponent<ParticleSystem>().main.startColor.colorMin);

        // A finger drawing across the sky takes a trail along with it.
        Host.TouchDown(1, new Vector2(300f, 300f));
        Host.Step();
        foreach (var punto in new[] { new Vector2(400f, 400f), new Vector2(600f, 400f) })
        {
            Host.TouchMove(1, punto);
            Host.Step();
        }
        // Touch 1 goes from screen (300,300) through (400,400) to (600,400), which is world
        // (-2,-2), (-1,-1) and (1,-1). The single trail is expected at (1,-1,0), under the last
        // finger point.
        Assert.True(Vector3.Distance(new Vector3(1f, -1f, 0f), fuochi.poolScie.oggettiPool[0].transform.position) < 1e-4f);
    }

    [Fact]
    public void HaircutClosingScissorsCutTheHairAndReopenTowardTheNextUncutOne()
    {
        ControllerForbici forbici = null;
        AudioManager audio = null;
        Capello capello = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = Nuovo<AudioManager>("Audio");
            forbici = Nuovo<ControllerForbici>("Forbici");
            forbici.velocitaMovimento = 0.3f;
            forbici.velocitaChiusura = 0.1f;
            forbici.curvaChiusura = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            forbici.suoniForbiciChiuse = new[] { Clip("chiuse") };
            forbici.suoniForbiciAperte = new[] { Clip("aperte") };
            forbici.forbici = new GameObject("Lame").transform;
            forbici.dito = new GameObject("Dito");
            forbici.dito.transform.position = new Vector3(2f, 0f, 0f);
            forbici.ditoCollider = forbici.dito.AddComponent<DynamicBoneCollider>();
            forbici.colliderForbice = new GameObject("ColliderForbice");
            forbici.colliderForbice.AddComponent<BoxCollider>();
            forbici.contenitoreCapelli = new GameObject("Chioma").transform;
            // Two hairs, at x -5 and -3. The loop leaves capello on the one at -3, which the
            // scissors cut below.
            foreach (float x in new[] { -5f, -3f })
            {
                capello = Nuovo<Capello>("Capello", forbici.contenitoreCapelli);
                capello.tag = "Capello";
                capello.transform.position = new Vector3(x, 0f, 0f);
                capello.gameObject.AddComponent<BoxCollider2D>();
                capello.gameObject.AddComponent<BoxCollider>();
                capello.dynamicBone = capello.gameObject.AddComponent<DynamicBone>();
                capello.meshRenderer = capello.gameObject.AddComponent<SkinnedMeshRenderer>();
                capello.materialeCapelloDaTagliare = new Material((Shader)null);
                capello.materialeCapelloTagliato = new Material((Shader)null);
                capello.controller = forbici;
            }
            var mano = Nuovo<Touchable>("Mano");
            // The hand is at (0,-3,0), which screen (500,200) reaches.
            mano.transform.position = new Vector3(0f, -3f, 0f);
            mano.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
            mano.eventi.onPress.AddListener(forbici.OnPressDito);
            mano.eventi.onKeep.AddListener(forbici.OnKeepDito);
            mano.eventi.onRelease.AddListener(forbici.OnReleaseDito);
        });
        Host.Step(2);
        forbici.SetCanTap(true);

        Host.TouchDown(0, new Vector2(500f, 200f));
        Host.StepSeconds(0.5f);
        // While the finger is held, it stays at (2,0,0), the scissors close fully within 0.5
        // seconds, and two sounds have played.
        Assert.Equal(new Vector3(2f, 0f, 0f), forbici.dito.transform.position);
        Assert.Equal(0f, forbici.aperturaForbici, 3);
        Assert.Same(capello.materialeCapelloDaTagliare, capello.meshRenderer.sharedMaterial);
        Assert.Equal(2, Suoni(audio));

        Host.Trigger(forbici.colliderForbice, capello.gameObject);
        Assert.True(capello.tagliato);
        Assert.Same(capello.materialeCapelloTagliato, capello.meshRenderer.sharedMaterial);

        Host.TouchUp(0);
        Host.StepSeconds(0.5f);
        // After release, the finger moves to the only uncut hair, at x -5, and the scissors
        // reopen, adding a third sound.
        Assert.Equal(new Vector3(-5f, 0f, 0f), forbici.dito.transform.position);
        Assert.Equal(1f, forbici.aperturaForbici, 3);
        Assert.Equal(3, Suoni(audio));
    }

    [Fact]
    public void SpongeWipesTheSplatsAwayAndTheCleanStoveOpensTheTrigger()
    {
        ControllerGas gas = null;
        Texture2D sporco = null;
        Host.Build(() =>
        {
            Telecamera();
            var dall_alto = Nuovo<Camera>("Dall'alto");
            dall_alto.orthographic = true;
            dall_alto.orthographicSize = 5f;
            dall_alto.transform.position = new Vector3(0f, 10f, 0f);
            dall_alto.transform.eulerAngles = new Vector3(90f, 0f, 0f);
            var disegno = Nuovo<CameraDrawTexture>("Disegno");
            disegno.telecameraCheDisegna = dall_alto;
            disegno.width = disegno.height = 16;
            disegno.risoluzioneControlliPercentuale = new Vector2Int(16, 16);
            // Brush radius 1, with a top camera 10 units across.
            disegno.raggioSchermoDaMettere = 1f;
            disegno.materialeSpugna = new Material((Shader)null);
            disegno.onStart = true;
            disegno.eventoInizializzato = new CameraDrawTexture.EventoRenderTexture();
            gas = Nuovo<ControllerGas>("Gas");
            disegno.eventoInizializzato.AddListener(gas.Inizializza);
            gas.scriptCheDisegna = disegno;
            gas.scrittaPercentuale = Nuovo<TextMesh>("Percentuale");
            gas.labelPercentuale = Nuovo<TextMesh>("Label");
            gas.trigger = Nuovo<trueAlphaClick>("Trigger").gameObject;
            sporco = new Texture2D(16, 16);
            // All 256 pixels of the 16 × 16 stove texture start as the same opaque brown.
            sporco.SetPixels(Enumerable.Repeat(new Color(0.3f, 0.2f, 0.1f, 1f), 256).ToArray());
            gas.materialeFornello = new Material((Shader)null) { mainTexture = sporco };
            var fornello = Nuovo<Touchable>("Fornello");
            fornello.gameObject.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 1f);
            fornello.eventi.onPress.AddListener(t => gas.OnPress());
            fornello.eventi.onKeep.AddListener(gas.OnKeep);
            fornello.eventi.onRelease.AddListener(t => gas.OnRelease());
        });
        // After this frame the drawing is set up. 256 / 5000 is 5.12 percent, so the clean share
        // 100 − 5.12 = 94.88 is expected as the whole number 94.
        Host.Step();
        // 256 dirty pixels of the 5000 that count as all dirty.
        Assert.Equal(94, gas.IsPulito());

        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step(2);
        Host.TouchUp(0);
        Host.Step();

        Assert.Equal(Color.clear, sporco.GetPixel(0, 0));
        Assert.Equal("100 %", gas.scrittaPercentuale.text);
        Assert.Equal(2, gas.trigger.GetComponent<trueAlphaClick>().isActive);
    }

    [Fact]
    public void GardenGrassGrowsUnderTheFingerAndTheScissorsCutIt()
    {
        ControllerGiardino giardino = null;
        Host.Build(() =>
        {
            Telecamera();
            Nuovo<AudioManager>("Audio");
            giardino = Nuovo<ControllerGiardino>("Giardino");
            giardino.numeroOggetti = 6;
            giardino.curvaVento = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            // A touch radius of 10 reaches every plant spread between the corners (-2,1) and
            // (2,-1).
            giardino.raggioTocco = 10f;
            giardino.velocitaCrescitaErba = 5f;
            giardino.velocitaTaglioErba = 20f;
            giardino.velocitaSuonoErba = 5f;
            giardino.coloriDisponibili = new[] { Color.magenta };
            giardino.suoniForbici = new[] { Clip("forbici") };
            giardino.suonoClick = Clip("click");
            // Fields are set by name, particella plus each suffix, so every suffix must match a
            // public field of ControllerGiardino. The bottone fields below are set the same way.
            foreach (var nome in new[] { "Erba", "Fiori", "Forbici" })
                typeof(ControllerGiardino).GetField("particella" + nome).SetValue(giardino, Nuovo<ParticleSystem>(nome));
            giardino.containerParticelle = new GameObject("Particelle").transform;
            giardino.suonoErba = Nuovo<AudioSource>("SuonoErba");
            giardino.suonoFiori = Nuovo<AudioSource>("SuonoFiori");
            giardino.suonoErba.volume = giardino.suonoFiori.volume = 0f;
            giardino.rotazioneSinistraErbaTransform = new GameObject("Sinistra").transform;
            giardino.rotazioneDestraErbaTransform = new GameObject("Destra").transform;
            giardino.verticeAltoSinistra = new GameObject("AltoSinistra").transform;
            giardino.verticeAltoSinistra.position = new Vector3(-2f, 1f, 0f);
            giardino.verticeBassoDestra = new GameObject("BassoDestra").transform;
            giardino.verticeBassoDestra.position = new Vector3(2f, -1f, 0f);
            // The plant prefab has a stem, a flower sprite and a shadow as children, in that
            // order.
            var pianta = new GameObject("Pianta");
            new GameObject("Filo").transform.SetParent(pianta.transform);
            Nuovo<SpriteRenderer>("Fiore", pianta.transform);
            new GameObject("Ombra").transform.SetParent(pianta.transform);
            giardino.prefabOggetto = pianta;
            giardino.containerOggetti = new GameObject("Piante").transform;
            giardino.selettore = new GameObject("Selettore").transform;
            giardino.selettoreColori = new GameObject("SelettoreColori");
            foreach (var nome in new[] { "Fiore", "Erba", "Forbici" })
                typeof(ControllerGiardino).GetField("bottone" + nome).SetValue(giardino, Nuovo<UnityEngine.UI.Image>(nome));
            giardino.bottoneTocca = Nuovo<UnityEngine.UI.Image>("Tocca");
            var prato = Nuovo<Touchable>("Prato");
            prato.gameObject.AddComponent<BoxCollider>().size = new Vector3(6f, 4f, 1f);
            prato.eventi.onPress.AddListener(giardino.OnPress);
            prato.eventi.onKeep.AddListener(giardino.OnKeep);
            prato.eventi.onRelease.AddListener(giardino.OnRelease);
        });
        Host.Step();
        Assert.All(giardino.listaOggetti, o => Assert.Equal(0f, o.valoreScala));

        giardino.PremiBottoneErba();
        Host.TouchDown(0, new Vector2(500f, 500f));
        // Half a second under the finger brings every stem to full scale and raises the grass
        // sound's volume above 0.9.
        Host.StepSeconds(0.5f);
        Assert.All(giardino.listaOggetti, o => Assert.Equal(Vector3.one, o.filoErba.localScale));
        Assert.True(giardino.suonoErba.volume > 0.9f);
        Host.TouchUp(0);
        Host.Step();

        giardino.PremiBottoneForbici();
        Assert.Equal(giardino.bottoneForbici.transform.position, giardino.selettore.position);
        Host.TouchDown(1, new Vector2(500f, 500f));
        Host.StepSeconds(0.2f);
        Host.TouchUp(1);
        Host.Step();
        // A 0.2-second press with the scissors selected cuts every stem back to zero scale.
        Assert.All(giardino.listaOggetti, o => Assert.Equal(Vector3.zero, o.filoErba.localScale));
    }

    [Fact]
    public void GlassBreakerBallsFlyAtTheTouchAndTheLastOneBringsANewScene()
    {
        ControllerGlassBreaker rompi = null;
        PoolSystem pool = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            Nuovo<AudioManager>("Audio");
            rompi = Nuovo<ControllerGlassBreaker>("GlassBreaker");
            rompi.telecamera = camera.transform;
            rompi.velocitaLancioPalle = 10f;
            rompi.container = new GameObject("Oggetti").transform;
            rompi.prefabBottiglia = new GameObject("Bottiglia");
            rompi.prefabCalice = new GameObject("Calice");
            rompi.posizioniCasuali = new[] { new GameObject("Posto1").transform, new GameObject("Posto2").transform };
            rompi.scrittaPalleRimanenti = Nuovo<TextMesh>("Palle");
            rompi.sipario = new GameObject("Sipario");
            // Two balls per scene, shown as "2" once the pool has called PoolSystemPronto.
            rompi.palleRimanenti = 2;
            var pallina = Nuovo<Rigidbody>("Pallina");
            rompi.poolSystemPallina = pool = Nuovo<PoolSystem>("Palline");
            pool.prefab = pallina.gameObject;
            pool.numeroOggetti = 2;
            pool.callbackInizializzazione = new UnityEngine.Events.UnityEvent();
            pool.callbackInizializzazione.AddListener(rompi.PoolSystemPronto);
            var scena = Nuovo<Touchable>("Scena");
            scena.gameObject.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            scena.eventi.onPress.AddListener(rompi.LanciaPallina);
        });
        Assert.True(Host.RunUntil(() => rompi.scrittaPalleRimanenti.text == "2", 50));
        Host.Step();
        int oggetti = rompi.container.childCount;
        // One or two objects are placed, using the two possible places.
        Assert.InRange(oggetti, 1, 2);

        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        // The first pooled ball flies at (0,0,10), the launch speed of 10 along z, and the count
        // drops to "1".
        Rigidbody lanciata = pool.oggettiPool[0].GetComponent<Rigidbody>();
        Assert.True(lanciata.gameObject.activeSelf);
        Assert.Equal(new Vector3(0f, 0f, 10f), lanciata.velocity);
        Assert.Equal("1", rompi.scrittaPalleRimanenti.text);

        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        // The last ball shows the curtain. A new scene then resets the count to "2" and hides the
        // curtain again.
        Assert.True(rompi.sipario.activeSelf);
        Assert.True(Host.RunUntil(() => rompi.scrittaPalleRimanenti.text == "2", 100));
        Assert.False(rompi.sipario.activeSelf);
    }

    [Fact]
    public void GoldenDustTouchScattersSparklesAndAChime()
    {
        ControllerGoldenDust polvere = null;
        Host.Build(() =>
        {
            Telecamera();
            polvere = Nuovo<ControllerGoldenDust>("GoldenDust");
            polvere.musica = polvere.gameObject.AddComponent<AudioSource>();
            polvere.musica.clip = Clip("musica");
            polvere.particella = Nuovo<ParticleSystem>("Polvere");
            polvere.suoniDust = new[] { Clip("dust") };
            var cielo = Nuovo<Touchable>("Cielo");
            cielo.gameObject.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            cielo.eventi.onPress.AddListener(polvere.OnPress);
        });
        Host.Step();
        // The music starts on its own, while the particles wait for a touch.
        Assert.True(polvere.musica.isPlaying);
        Assert.False(polvere.particella.isPlaying);

        // Screen (700,400) is world (2,-1,0), where the particles are expected to move.
        Host.TouchDown(0, new Vector2(700f, 400f));
        Host.Step();

        Assert.True(polvere.particella.isPlaying);
        Assert.True(Vector3.Distance(new Vector3(2f, -1f, 0f), polvere.particella.transform.position) < 1e-4f);
        // The chime is a one-shot played on the music's own source.
        Assert.Equal(1, Host.OneShots(polvere.musica));
    }

    [Fact]
    public void HanoiDiscGoesOnAnEmptyPegButNotOnASmallerDisc()
    {
        ControllerHanoi hanoi = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = Nuovo<AudioManager>("Audio");
            hanoi = Nuovo<ControllerHanoi>("Hanoi");
            hanoi.numeroDischi = 2;
            hanoi.lerpTocco = 1f;
            hanoi.altezzaDiscoSfilato = 3f;
            hanoi.prefabDisco = Nuovo<DiscoHanoi>("Disco").gameObject;
            hanoi.containerDischi = new GameObject("Dischi").transform;
            hanoi.sliderDifficolta = Nuovo<UnityEngine.UI.Slider>("Difficolta");
            hanoi.sliderDifficolta.maxValue = 5f;
            hanoi.scrittaMosse = Nuovo<UnityEngine.UI.Text>("Mosse");
            hanoi.suonoErrore = Clip("errore");
            hanoi.suonoLegno = Clip("legno");
            hanoi.torri = new TorreHanoi[3];
            for (int i = 0; i < 3; i++)
            {
                var torre = Nuovo<TorreHanoi>("Torre" + i);
                // Towers at x -3, 0 and 3, each with its base 1 unit below.
                torre.transform.position = new Vector3(3f * i - 3f, 0f, 0f);
                torre.numeroTorre = i;
                torre.controllerLivello = hanoi;
                torre.rootBase = new GameObject("Base").transform;
                torre.rootBase.SetParent(torre.transform, false);
                torre.rootBase.localPosition = new Vector3(0f, -1f, 0f);
                // Slot heights 0.4, 0.2 and 0 above the base, so index 2 is the bottom slot.
                torre.posizioniDischi = new[] { new Vector3(0f, 0.4f, 0f), new Vector3(0f, 0.2f, 0f), Vector3.zero };
                torre.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 4f, 1f);
                torre.scriptTouchable = torre.gameObject.AddComponent<Touchable>();
                torre.scriptTouchable.eventi.onPress.AddListener(torre.OnPress);
                torre.scriptTouchable.eventi.onKeep.AddListener(hanoi.OnKeep);
                torre.scriptTouchable.eventi.onRelease.AddListener(hanoi.OnRelease);
                hanoi.torri[i] = torre;
            }
        });
        Assert.True(Host.RunUntil(() => hanoi.canInput, 200));
        DiscoHanoi piccolo = hanoi.torri[0].listaDischi[1], grande = hanoi.torri[0].listaDischi[2];
        Assert.Equal(1, piccolo.numeroDisco);
        // The small disc is in slot 1: base (-3,-1,0) plus (0,0.2,0) gives (-3,-0.8,0).
        Assert.Equal(new Vector3(-3f, -0.8f, 0f), piccolo.transform.position);

        // Drags from the tower at x daX to the tower at x aX, at 100 pixels per unit around the
        // screen centre. For example, -3 maps to screen x 200 and 0 to 500.
        void Sposta(float daX, float aX)
        {
            Host.TouchDown(0, new Vector2(500f + 100f * daX, 500f));
            Host.Step();
            Host.TouchMove(0, new Vector2(500f + 100f * aX, 500f));
            Host.Step();
            Host.TouchUp(0);
            Host.Step();
        }

        Sposta(-3f, 0f);
        // Moved to the empty middle tower, the small disc drops into the bottom slot at (0,-1,0)
        // and the move count shows 1.
        Assert.Equal(new Vector3(0f, -1f, 0f), piccolo.transform.position);
        Assert.Same(piccolo, hanoi.torri[1].listaDischi[2]);
        Assert.Equal("1", hanoi.scrittaMosse.text);

        // Trying to put the big disc on the small one leaves it at the bottom of tower 0. The move
        // count stays at 1, and the error sound is the last one-shot on the first audio source.
        Sposta(-3f, 0f);
        Assert.Equal(new Vector3(-3f, -1f, 0f), grande.transform.position);
        Assert.Same(grande, hanoi.torri[0].listaDischi[2]);
        Assert.Equal(1, hanoi.mosse);
        Assert.Equal(hanoi.suonoErrore, Host.LastOneShot(audio.GetComponentsInChildren<AudioSource>()[0]));
    }

    [Fact]
    public void KalimbaTinesRingAsTheFingerSlidesOffThemAndTheHintHidesWhenIdle()
    {
        TastoKalimba[] tasti = new TastoKalimba[2];
        ControllerKalimba kalimba = null;
        Host.Build(() =>
        {
            Telecamera();
            for (int i = 0; i < 2; i++)
            {
                tasti[i] = Nuovo<TastoKalimba>("Tasto" + i);
                tasti[i].transform.position = new Vector3(i, 0f, 0f);
                // Tines 0.9 units wide at x 0 and 1, so the 0.1 gap keeps the two colliders apart.
                tasti[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(0.9f, 3f, 1f);
                tasti[i].gameObject.AddComponent<AudioSource>();
                tasti[i].gameObject.AddComponent<Animator>();
                tasti[i].suono = Clip("nota" + i);
                tasti[i].particella = Nuovo<ParticleSystem>("Particella", tasti[i].transform);
                var tasto = tasti[i];
                // Copying tasti[i] into tasto gives each lambda its own tine. The lambda captures
                // a variable rather than its value, and i would be 2 by the time a touch exits.
                tasti[i].gameObject.AddComponent<Touchable>().eventi.onExit.AddListener(t => tasto.OnExit());
            }
            kalimba = Nuovo<ControllerKalimba>("Kalimba");
            kalimba.dito = Nuovo<SpriteRenderer>("Dito");
            kalimba.dito.enabled = false;
        });
        Host.Step();
        Assert.True(kalimba.dito.enabled);

        // The touch starts on tine 0, slides to world x 1 (leaving tine 0), then to x 3 (leaving
        // tine 1). Each tine therefore rings exactly once, with one Click trigger and its
        // particles.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(600f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(800f, 500f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();

        foreach (var tasto in tasti)
        {
            Assert.Equal(1, Host.OneShots(tasto.GetComponent<AudioSource>()));
            Assert.Equal(new[] { "Click" }, Host.AnimatorTriggers(tasto.GetComponent<Animator>()));
            Assert.True(tasto.particella.isPlaying);
        }

        // Six idle seconds hide the finger hint. MostraTutorial shows it again by the next frame.
        Host.StepSeconds(6f);
        Assert.False(kalimba.dito.enabled);
        kalimba.MostraTutorial();
        Host.Step();
        Assert.True(kalimba.dito.enabled);
    }
}
