/*
 * Tests for the toy controllers that build each toy's scene in code, drive it through the shared
 * Host with touches, mouse moves, clicks, triggers, collisions and tilts, and then check the
 * controller's fields, the objects it moved and the sounds it played. Each test creates its
 * objects inside a Host.Build callback and keeps the ones it checks in locals declared outside
 * that callback. Most tests step the Host at least once before any input, then alternate input
 * with Host.Step or Host.StepSeconds so that frame-driven and timed behaviour can run. The static
 * helpers below make colliders with Touchables, silent clips and shaderless materials. They also
 * count one-shot sounds under the AudioManager and turn world coordinates into the screen points
 * that the touch calls take.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// Toys, part 2 of 6: one test a toy, driven as its scene and its user would.
public class ToysPart2Tests : TestBase
{
    /// <summary>
    /// Makes a GameObject with a BoxCollider of the given size and a Touchable, and returns the
    /// Touchable so callers can hook its eventi. Parenting happens first and the world position is
    /// set afterwards, so the object lands at posizione whatever the parent's transform is. A null
    /// padre leaves it at the scene root. The collider is added before the Touchable.
    /// </summary>
    static Touchable NuovoTouchable(string nome, Vector3 posizione, Vector3 dimensioni, Transform padre = null)
    {
        var go = new GameObject(nome);
        go.transform.SetParent(padre);
        go.transform.position = posizione;
        go.AddComponent<BoxCollider>().size = dimensioni;
        return go.AddComponent<Touchable>();
    }

    /// <summary>
    /// A clip of 100 mono samples at 44100 Hz. The tests only need a non-null clip to assign and
    /// count, not audible content.
    /// </summary>
    static AudioClip Clip(string nome) => AudioClip.Create(nome, 100, 1, 44100, false);

    /// <summary>
    /// The cast to Shader picks the Material(Shader) constructor over Material(Material), which a
    /// bare null would leave ambiguous. The result is a material with no shader, whose colours and
    /// properties the tests can still set and read back.
    /// </summary>
    static Material Materiale() => new Material((Shader)null);

    /// <summary>
    /// Adds up Host.OneShots over every AudioSource on the AudioManager and its children, so a test
    /// can count sounds played through the AudioManager without knowing which of its sources played
    /// them.
    /// </summary>
    static int Suoni(AudioManager audio) => audio.GetComponentsInChildren<AudioSource>().Sum(Host.OneShots);

    /// <summary>
    /// Maps world units to screen pixels: 100 pixels per unit, with (0, 0) at pixel (500, 500). For
    /// example, Schermo(4, -4) is (900, 100) and Schermo(1, 0) is (600, 500). The tests pair
    /// Schermo(x, y) with world points at x and y on the camera's view plane, so they rely on a
    /// camera that frames the scene at that scale.
    /// </summary>
    static Vector2 Schermo(float x, float y) => new Vector2(500f + x * 100f, 500f + y * 100f);

    /// <summary>
    /// Slices made by the sand must each count once when the knife passes, and only the cut that
    /// finishes the set plays a sound.
    /// </summary>
    [Fact]
    public void KineticSandKnifeStrokesCutEachSliceOnceAndTheLastSounds()
    {
        ControllerKineticSand sabbia = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            sabbia = new GameObject("KineticSand").AddComponent<ControllerKineticSand>();
            sabbia.materialeOpaco = Materiale();
            sabbia.materialeParticelle = Materiale();
            sabbia.colori = new[] { Color.red, Color.blue };
            sabbia.coltello = new GameObject("Coltello").AddComponent<ColtelloKineticSand>();
            sabbia.coltello.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            sabbia.coltello.controller = sabbia;
            sabbia.touchableColtello = new GameObject("TouchableColtello").AddComponent<Touchable>();
            // Slice layout handed to the controller; the test expects four slices from it after
            // CreaSabbia.
            sabbia.limitiFette = new Vector2Int(2, 1);
            sabbia.prefabFetta = new GameObject("Fetta");
            sabbia.prefabFetta.AddComponent<BoxCollider>();
            sabbia.prefabFetta.AddComponent<Rigidbody>();
            sabbia.prefabFetta.AddComponent<IK.RigidbodySleep>();
            sabbia.containerFette = new GameObject("Fette").transform;
            sabbia.suonoSabbia = new[] { Clip("sabbia0"), Clip("sabbia1") };
        });
        // Runs one frame so the components' start-up code has run before CreaSabbia is called by
        // hand.
        Host.Step();

        // Building the sand is expected to fill containerFette with four slices and to play two
        // sounds, one per entry of suonoSabbia.
        sabbia.CreaSabbia();
        Assert.Equal(4, sabbia.containerFette.childCount);
        Assert.Equal(2, Suoni(audio));
        // The knife comes out when the sand is set again; nothing in the game starts that yet.
        sabbia.StartCoroutine(sabbia.Resetta());
        // Lets the reset coroutine that was started just above run for 1.6 seconds, long enough,
        // as the test expects, for the knife to be out and able to cut.
        Host.StepSeconds(1.6f);

        // Slices are looked up by child index, so the steps below depend on the order in which
        // they were added to containerFette.
        GameObject Fetta(int i) => sabbia.containerFette.GetChild(i).gameObject;
        // Slice 0 is hit twice. The second hit must not count, so fetteTagliate stays at 2, and
        // the sound count stays at the two from CreaSabbia because these cuts are silent.
        foreach (int i in new[] { 0, 1, 0 })
            Host.Trigger(sabbia.coltello.gameObject, Fetta(i));
        Assert.Equal(2, sabbia.fetteTagliate);
        Assert.Equal(2, Suoni(audio));
        // Cutting the remaining two slices finishes the set. Only then does one more sound play,
        // bringing the count from 2 to 3.
        foreach (int i in new[] { 2, 3 })
            Host.Trigger(sabbia.coltello.gameObject, Fetta(i));
        Assert.Equal(3, Suoni(audio));

        // With colori set to red then blue, changing the colour is expected to put blue, the
        // second entry, into the opaque material's _Color2.
        sabbia.CambiaColore();
        Assert.Equal(Color.blue, sabbia.materialeOpaco.GetColor("_Color2"));
    }

    [Fact]
    public void KotoMovesTheCameraAgainstTheTilt()
    {
        ControllerKoto koto = null;
        Host.Build(() =>
        {
            koto = new GameObject("Koto").AddComponent<ControllerKoto>();
            koto.telecamera = new GameObject("Telecamera").transform;
            // Starting point of the camera. After the call below, only its x should change.
            koto.telecamera.position = new Vector3(0f, 1f, -10f);
        });
        Host.Step();

        // Feeds one accelerometer reading by hand. A tilt of +0.1 on x is expected to move the
        // camera to x = -0.2: the opposite way, by twice the amount, with y and z unchanged.
        koto.OnUpdate(new Vector3(0.1f, 0f, 0f));

        // Unity's Vector3 == compares within a small tolerance, so float rounding in the move does
        // not fail the check the way an exact Assert.Equal could.
        Assert.True(koto.telecamera.position == new Vector3(-0.2f, 1f, -10f));
    }

    [Fact]
    public void ChalkboardPicksTheChalkPressedAndDrawsWhereTheFingerMoves()
    {
        ControllerLavagna lavagna = null;
        Host.Build(() =>
        {
            Telecamera();
            lavagna = new GameObject("Lavagna").AddComponent<ControllerLavagna>();
            // A 6-by-6 board around the origin takes the held finger through OnKeep, so drawing
            // only happens while a touch stays on it.
            var board = NuovoTouchable("Board", Vector3.zero, new Vector3(6f, 6f, 1f));
            board.eventi.onKeep.AddListener(lavagna.OnKeep);
            var rosso = new GameObject("ControlliRosso").transform;
            rosso.position = new Vector3(4f, -4f, 0f);
            // Only the red chalk has a pressable Touchable, one unit wide at (4, -4) under its
            // control transform. The other chalk and eraser controls are bare transforms the
            // controller can move but that nothing can press.
            NuovoTouchable("Touch", new Vector3(4f, -4f, 0f), Vector3.one, rosso).eventi.onPress.AddListener(lavagna.OnPress);
            Transform Punto(string nome, float y) { var t = new GameObject(nome).transform; t.position = new Vector3(0f, y, 0f); return t; }
            lavagna.controlli_rosso = rosso;
            lavagna.controlli_bianco = Punto("ControlliBianco", -4f);
            lavagna.controlli_verde = Punto("ControlliVerde", -4f);
            lavagna.controlli_blu = Punto("ControlliBlu", -4f);
            lavagna.controlli_cancellino = Punto("ControlliCancellino", -4f);
            // The selected slot sits half a unit above the resting row at y = -4, so the
            // controller can tell raised from resting controls.
            lavagna.posizioneControlloSelezionato = Punto("Selezionato", -3.5f);
            lavagna.posizioneControlloRiposo = Punto("Riposo", -4f);
            lavagna.materialeLavagna = Materiale();
            lavagna.trail = new GameObject("Trail").AddComponent<TrailRenderer>();
            lavagna.gessetto = lavagna.trail.transform;
            lavagna.spriteRenderGessetto = new GameObject("Sprite").AddComponent<SpriteRenderer>();
            lavagna.cursoreGessetto = new GameObject("CursoreGessetto");
            lavagna.cursoreCancellino = new GameObject("CursoreCancellino");
        });
        // Waits 1.1 seconds so the board's start-up has finished before the first touch.
        Host.StepSeconds(1.1f);

        // Schermo(4, -4) is pixel (900, 100), right on the red chalk's touchable.
        Host.TouchDown(0, Schermo(4f, -4f));
        Host.Step();
        Host.TouchUp(0);
        // Several frames after lifting the finger, so the selection has settled before it is
        // checked.
        Host.Step(5);
        Assert.Equal(ControllerLavagna.TipoGesso.Rosso, lavagna.gesso);
        // The red chalk's trail colour is (255, 50, 50) in byte terms with alpha 0.
        Assert.Equal(new Color(1f, 50f / 255f, 50f / 255f, 0f), lavagna.trail.startColor);

        // A second finger id starts the stroke in the middle of the board. Moving it to Schermo(1,
        // 2) is expected to bring the chalk tip to world (1, 2, 0) one frame later.
        Host.TouchDown(1, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(1, Schermo(1f, 2f));
        Host.Step();
        Assert.True(lavagna.gessetto.position == new Vector3(1f, 2f, 0f));
    }

    [Fact]
    public void MemoryCountsTheAttemptsAndCoversTwoDifferentFruits()
    {
        ControllerMemory memory = null;
        var tessere = new TesseraMemory[4];
        Host.Build(() =>
        {
            new GameObject("AudioManager").AddComponent<AudioManager>();
            memory = new GameObject("Memory").AddComponent<ControllerMemory>();
            memory.scrittaTentativi = new GameObject("Tentativi").AddComponent<UnityEngine.UI.Text>();
            for (int i = 0; i < 4; i++)
            {
                // Each tile gets an Animator, an AudioSource and a SpriteRenderer, and every tile
                // reports back to the same controller.
                tessere[i] = new GameObject("Tessera" + i).AddComponent<TesseraMemory>();
                tessere[i].gameObject.AddComponent<Animator>();
                tessere[i].gameObject.AddComponent<AudioSource>();
                tessere[i].spriteImmagine = tessere[i].gameObject.AddComponent<SpriteRenderer>();
                // Nine empty sprite slots, one per fruit the tile can show; the sprites themselves
                // stay null because only the fruit index is compared.
                tessere[i].spriteFrutta = new Sprite[9];
                tessere[i].controllerMemory = memory;
            }
            memory.tessere = tessere;
        });
        // One frame so that the tiles carry the frutto values the pairing below reads.
        Host.Step();
        // The tile's button turns it; its flip animation ends with GiroCompletato.
        void Gira(TesseraMemory t) { t.GiraTessera(); t.GiroCompletato(); }

        // Takes tile 0 and the first tile with a different fruit. First throws if every tile has
        // the same fruit, so the test relies on the deal putting at least two fruits on the board.
        var prima = tessere[0];
        var diversa = tessere.First(t => t.frutto != prima.frutto);
        Gira(prima);
        Gira(diversa);
        // Two turned tiles make one attempt. A mismatch scores nothing and covers both tiles
        // again.
        Assert.Equal(1, memory.tentativi);
        Assert.Equal(0, memory.punti);
        Assert.True(prima.coperta && diversa.coperta);

        // Tile 0 is turned again together with the other tile that has its fruit. That match makes
        // a second attempt and the first point, and the attempts label shows "2".
        Gira(prima);
        Gira(tessere.First(t => t != prima && t.frutto == prima.frutto));
        Assert.Equal(2, memory.tentativi);
        Assert.Equal(1, memory.punti);
        Assert.Equal("2", memory.scrittaTentativi.text);
    }

    [Fact]
    public void MercuryFingerFollowsTheTouchAndLiftsOnRelease()
    {
        ControllerMercurio mercurio = null;
        Host.Build(() =>
        {
            Telecamera();
            mercurio = new GameObject("Mercurio").AddComponent<ControllerMercurio>();
            mercurio.dito = new GameObject("Dito");
            // The finger model starts hidden, so activeSelf after the press shows that the touch
            // brought it up.
            mercurio.dito.SetActive(false);
            var piatto = NuovoTouchable("Piatto", Vector3.zero, new Vector3(8f, 8f, 1f));
            // OnPress and OnRelease are called without the Touchable the event passes, so lambdas
            // drop that argument. OnKeep is hooked directly.
            piatto.eventi.onPress.AddListener(t => mercurio.OnPress());
            piatto.eventi.onKeep.AddListener(mercurio.OnKeep);
            piatto.eventi.onRelease.AddListener(t => mercurio.OnRelease());
        });
        Host.Step();

        // Press in the middle of the 8-by-8 plate, then move to Schermo(2, -1). The finger model
        // is expected to be visible and at world (2, -1, 0) after one more frame.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(2f, -1f));
        Host.Step();
        Assert.True(mercurio.dito.activeSelf);
        Assert.True(mercurio.dito.transform.position == new Vector3(2f, -1f, 0f));

        // Lifting the touch hides the finger again.
        Host.TouchUp(0);
        Host.Step();
        Assert.False(mercurio.dito.activeSelf);
    }

    [Fact]
    public void MouseClickOnTheButtonScoresAndClicks()
    {
        ControllerMouse controller = null;
        Host.Build(() =>
        {
            Telecamera();
            controller = new GameObject("Mouse").AddComponent<ControllerMouse>();
            // The physical mouse model hangs under a pivot transform, so its position is read in
            // world space under that parent.
            var perno = new GameObject("Perno").transform;
            controller.mouse = new GameObject("MouseFisico").transform;
            controller.mouse.SetParent(perno);
            controller.lookAtMouse = new GameObject("LookAt").transform;
            controller.cursore = new GameObject("Cursore").transform;
            // The cursor starts exactly on the button, which has a SphereCollider at (3, 3, 0), so
            // the hand cursor is expected from the first frames.
            controller.cursore.position = new Vector3(3f, 3f, 0f);
            controller.cursorePuntatore = new GameObject("Puntatore");
            controller.cursoreManina = new GameObject("Manina");
            controller.limiteSchermoAltoSx = new GameObject("AltoSx").transform;
            controller.limiteSchermoBassoDx = new GameObject("BassoDx").transform;
            controller.scrittaPunti = new GameObject("Punti").AddComponent<TextMesh>();
            controller.particelleBottone = new GameObject("Particelle").AddComponent<ParticleSystem>();
            var main = controller.particelleBottone.main;
            // playOnAwake is turned off so the score particles are stopped at first, and isPlaying
            // later can only come from a scored click. The main module is a struct, but setting a
            // field on this copy still changes the particle system.
            main.playOnAwake = false;
            controller.source = controller.gameObject.AddComponent<AudioSource>();
            var bottone = new GameObject("Bottone");
            bottone.transform.position = new Vector3(3f, 3f, 0f);
            bottone.AddComponent<SphereCollider>();

            var sinistro = NuovoTouchable("Sinistro", new Vector3(-1f, -3f, 0f), Vector3.one, controller.transform);
            var click = sinistro.gameObject.AddComponent<ClickDelMouse>();
            click.pulsante = ClickDelMouse.PulsanteDelMouse.Sinistro;
            click.pulsanteMesh = new GameObject("Mesh").transform;
            click.pulsanteMesh.SetParent(sinistro.transform, false);
            // A negative click depth, so a pressed button's mesh moves to negative local z, which
            // the press check below looks for.
            click.lunghezzaClick = -0.002f;
            click.velocitaClick = 10f;
            click.suoniClickGiu = new[] { Clip("giu") };
            click.suoniClickSu = new[] { Clip("su") };
            // Press and release each go first to the button's own click animation and sound, then
            // to the controller's scoring, in the order UnityEvent listeners were added.
            sinistro.eventi.onPress.AddListener(click.OnPress);
            sinistro.eventi.onPress.AddListener(controller.OnPressLeftButton);
            sinistro.eventi.onRelease.AddListener(click.OnRelease);
            sinistro.eventi.onRelease.AddListener(controller.OnReleaseLeftButton);
        });
        // After two frames the cursor over the button shows the hand and no particles play. The
        // physical mouse has moved from the origin by a distance of 0.48.
        Host.Step(2);
        Assert.True(controller.cursoreManina.activeSelf && !controller.particelleBottone.isPlaying);
        Assert.Equal(0.48f, controller.mouse.position.magnitude, 3);

        // Schermo(-1, -3) is pixel (400, 200), on the left mouse button's touchable.
        Host.TouchDown(0, Schermo(-1f, -3f));
        Host.Step(2);
        // Two frames into the press, the button mesh has started moving toward its negative click
        // depth.
        var mesh = controller.GetComponentInChildren<ClickDelMouse>().pulsanteMesh;
        Assert.True(mesh.localPosition.z < 0f);
        // The button is held for 0.3 seconds and then released for 0.5 seconds, long enough for
        // the release to score and for the mesh to settle.
        Host.StepSeconds(0.3f);
        Host.TouchUp(0);
        Host.StepSeconds(0.5f);

        // One click on the button scores one point, starts the particles and plays two one-shots
        // on the controller's own source. The mesh settles at local z = 0.0005.
        Assert.Equal("1", controller.scrittaPunti.text);
        Assert.True(controller.particelleBottone.isPlaying);
        Assert.Equal(2, Host.OneShots(controller.source));
        Assert.Equal(0.0005f, mesh.localPosition.z, 5);
    }

    [Fact]
    public void MouseCursorPastTheScreenEdgeComesBackWhenDraggedInward()
    {
        ControllerMouse controller = null;
        Host.Build(() =>
        {
            Telecamera();
            controller = new GameObject("Mouse").AddComponent<ControllerMouse>();
            controller.mouse = new GameObject("MouseFisico").transform;
            controller.mouse.SetParent(new GameObject("Perno").transform);
            controller.lookAtMouse = new GameObject("LookAt").transform;
            controller.cursore = new GameObject("Cursore").transform;
            // The cursor starts at x = 4.5, outside the screen limits set below at x = -4 and x =
            // 4.
            controller.cursore.position = new Vector3(4.5f, 0f, 0f);
            controller.cursorePuntatore = new GameObject("Puntatore");
            controller.cursoreManina = new GameObject("Manina");
            controller.limiteSchermoAltoSx = new GameObject("AltoSx").transform;
            controller.limiteSchermoAltoSx.position = new Vector3(-4f, 4f, 0f);
            controller.limiteSchermoBassoDx = new GameObject("BassoDx").transform;
            controller.limiteSchermoBassoDx.position = new Vector3(4f, -4f, 0f);
            // A 6-by-2 mat at (0, -3) drives the cursor only through OnKeep, so nothing happens
            // until a held touch moves on it.
            NuovoTouchable("Tappetino", new Vector3(0f, -3f, 0f), new Vector3(6f, 2f, 1f)).eventi.onKeep.AddListener(controller.OnKeep);
        });
        Host.Step(2);

        // The finger drags left on the mat: the cursor, right of the right edge, moves back left.
        Host.TouchDown(0, Schermo(1f, -3f));
        // The touch goes down at world x = 1 on the mat.
        Host.Step();
        // Five moves of 0.2 units each take the finger from x = 0.8 to x = 0 (pixels 580 down to
        // 500), a leftward drag of one unit in total.
        for (int i = 1; i <= 5; i++)
        {
            Host.TouchMove(0, Schermo(1f - i * 0.2f, -3f));
            Host.Step();
        }
        Host.TouchUp(0);
        // Several frames after release so any smoothing of the cursor has run.
        Host.Step(5);
        // A leftward drag from beyond the right edge must pull the cursor back inside, below x =
        // 4.4, and not leave it clamped or stuck at 4.5.
        Assert.True(controller.cursore.position.x < 4.4f);
    }

    [Fact]
    public void NailPaintBrushFollowsTheFingerSoundsInItsBoxAndTheNailComesOffClean()
    {
        ControllerNailPaint unghie = null;
        CameraDrawTexture disegna = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            // The camera is at y = 10 looking straight down, so screen x follows world x and
            // screen y follows world z. Strokes land on the y = 0 plane.
            camera.transform.SetPositionAndRotation(new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
            unghie = new GameObject("NailPaint").AddComponent<ControllerNailPaint>();
            Transform T(string nome) => new GameObject(nome).transform;
            disegna = new GameObject("Disegna").AddComponent<CameraDrawTexture>();
            // The drawing script sets itself up when it starts, on a 1000-by-1000 texture, with
            // its control grid at 16 percent resolution on each axis.
            disegna.onStart = true;
            disegna.width = disegna.height = 1000;
            disegna.risoluzioneControlliPercentuale = new Vector2Int(16, 16);
            // The drawing camera is a copy of the main one, and a copy keeps the original's tag.
            // Clearing it leaves a single camera with the tag the original carries.
            disegna.telecameraCheDisegna = Object.Instantiate(camera);
            disegna.telecameraCheDisegna.tag = "Untagged";
            unghie.scriptCheDisegna = disegna;
            unghie.pernoSmalto = T("PernoSmalto");
            unghie.pernoCamera = T("PernoCamera");
            unghie.telecamera = T("Telecamera");
            unghie.centro = T("Centro");
            unghie.limiteSinistro = T("LimiteSx");
            unghie.limiteDestro = T("LimiteDx");
            unghie.animatoreDito = new GameObject("Dito").AddComponent<Animator>();
            unghie.spriteDisegnaPennellone = new GameObject("SpritePennellone").AddComponent<SpriteRenderer>();
            unghie.spriteDisegnaPennellino = new GameObject("SpritePennellino").AddComponent<SpriteRenderer>();
            unghie.trailDisegnaPennellone = new GameObject("TrailPennellone").AddComponent<TrailRenderer>();
            unghie.trailDisegnaPennellino = new GameObject("TrailPennellino").AddComponent<TrailRenderer>();
            unghie.particelleGlitter = new GameObject("Glitter").AddComponent<ParticleSystem>();
            unghie.particelleVisiveGlitter = new GameObject("GlitterVisivo").AddComponent<ParticleSystem>();
            SuonoVariaConVelocita Suono(string nome) { var suono = new GameObject(nome).AddComponent<SuonoVariaConVelocita>(); suono.audioSource = suono.gameObject.AddComponent<AudioSource>(); return suono; }
            unghie.suonoPennellone = Suono("SuonoPennellone");
            unghie.suonoPennellino = Suono("SuonoPennellino");
            unghie.suonoGlitter = Suono("SuonoGlitter");
            // The sound box is a one-unit cube at x = -2, so a stroke at x = 1 is outside it and
            // one at x = -2 is inside.
            unghie.boxSuono = new Box { posizione = new Vector3(-2f, 0f, 0f), dimensione = Vector3.one };
            unghie.sliderColori = new GameObject("Slider").AddComponent<UnityEngine.UI.Slider>();
            // The slider calls CambiaColore directly, so setting its value below recolours the
            // nail without any touch.
            unghie.sliderColori.onValueChanged.AddListener(unghie.CambiaColore);
            unghie.immagineStrumento = new GameObject("Strumento").AddComponent<UnityEngine.UI.Image>();
            unghie.colorPicker = new GameObject("Picker").AddComponent<UnityEngine.UI.Image>();
            unghie.coloriDisponibili = new[] { Color.red, Color.blue };
            unghie.materialeUnghia = Materiale();
            unghie.materialePennellone = Materiale();
            unghie.materialePennellino = Materiale();
            var mano = NuovoTouchable("Mano", Vector3.zero, new Vector3(10f, 10f, 1f));
            mano.eventi.onPress.AddListener(unghie.OnPress);
            mano.eventi.onKeep.AddListener(unghie.OnKeep);
            mano.eventi.onRelease.AddListener(unghie.OnRelease);
            // These are added after the controller's listeners, so on each phase the controller
            // handles the touch before the drawing script records it.
            foreach (var fase in new[] { mano.eventi.onPress, mano.eventi.onKeep, mano.eventi.onRelease })
                fase.AddListener(disegna.AggiungiTocco);
        });
        // Three frames so the drawing script has created its texture before any stroke.
        Host.Step(3);

        // Schermo(1, 0) under this top-down camera is world (1, y, 0).
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step(2);
        Assert.True(unghie.trailDisegnaPennellone.enabled);
        Vector3 pennello = unghie.trailDisegnaPennellone.transform.position;
        // The thick brush trail is on and sits under the finger: x within 0.01 of 1 and z within
        // 0.01 of 0.
        Assert.True(Mathf.Abs(pennello.x - 1f) < 0.01f && Mathf.Abs(pennello.z) < 0.01f);
        // This stroke is outside boxSuono, so the thick brush's sound stays off.
        Assert.False(unghie.suonoPennellone.attivo);
        Host.TouchUp(0);
        Host.Step();
        // Lifting the finger stops the thick brush trail.
        Assert.False(unghie.trailDisegnaPennellone.enabled);

        // Schermo(-2, 0) is inside the sound box, so here the brush sound comes on.
        Host.TouchDown(0, Schermo(-2f, 0f));
        Host.Step();
        Assert.True(unghie.suonoPennellone.attivo);
        Host.TouchUp(0);
        Host.Step();
        // Pixel (600, 500) is the point Schermo(1, 0) names, where the first stroke went. It is
        // expected to be painted white.
        Assert.Equal(Color.white, disegna.texture2D.GetPixel(600, 500));
        // Taking the nail off is expected to clear that same pixel to full transparency.
        unghie.TogliUnghia();
        Assert.Equal(0f, disegna.texture2D.GetPixel(600, 500).a);

        // A slider value of 1 is expected to give the colour halfway between red and blue.
        unghie.sliderColori.value = 1f;
        Assert.Equal(Color.Lerp(Color.red, Color.blue, 0.5f), unghie.materialeUnghia.color);
        Assert.Equal(unghie.materialeUnghia.color, unghie.colorPicker.color);
        // The same colour must reach the nail material, the colour picker image and the thick
        // brush trail.
        Assert.Equal(unghie.materialeUnghia.color, unghie.trailDisegnaPennellone.material.color);
    }

    [Fact]
    public void FryingPanButteredAllOverCooksTheEggAndTheRestartButtonClearsIt()
    {
        ControllerPadella padella = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            // Top-down camera as in the nail test: screen (x, y) falls on world (x, 0, y), where
            // the 10-by-10 base lies flat.
            camera.transform.SetPositionAndRotation(new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
            padella = new GameObject("Padella").AddComponent<ControllerPadella>();
            GameObject G(string nome) => new GameObject(nome);
            Transform T(string nome) => G(nome).transform;
            (padella.sogliaImburrato, padella.velocitaCottura) = (0.9f, 1f);
            padella.rotazionePernoAlzato = T("PernoAlzato");
            (padella.perno, padella.panetto, padella.uovoGuscio, padella.uovoIntero, padella.uovoMolle) = (G("Perno"), G("Panetto"), G("Guscio"), G("UovoIntero"), G("UovoMolle"));
            padella.panetto.transform.position = new Vector3(0f, 0f, 3f);
            padella.panettoRigid = padella.panetto.AddComponent<Rigidbody>();
            (padella.uovoGuscioSu = G("GuscioSu")).AddComponent<Rigidbody>();
            (padella.uovoGuscioGiu = G("GuscioGiu")).AddComponent<Rigidbody>();
            (padella.posizioneInizialeGuscioUovo, padella.posizioneFinaleGuscioUovo, padella.posizioneInizialePanetto) = (T("GuscioInizio"), T("GuscioFine"), T("PanettoInizio"));
            padella.scriptOssa = G("Ossa").AddComponent<DynamicBone>();
            padella.scriptOssa.man = G("Mano").AddComponent<AudioSource>();
            padella.suonoSfrigolio = padella.gameObject.AddComponent<AudioSource>();
            padella.suonoSfrigolio.enabled = false;
            padella.particelleUovo = G("Particelle").AddComponent<ParticleSystem>();
            padella.materialePadellaCentro = Materiale();
            padella.materialeAlbume = Materiale();
            // The raw white is clear and the cooked white is white, so a cooked egg is seen as
            // white reaching the pan's centre material.
            padella.materialeAlbume.SetColor("_ColoreCruda", Color.clear);
            padella.materialeAlbume.SetColor("_Colore", Color.white);
            padella.materialeTuorlo = Materiale();
            // The pan's base is drawn on by finger. Its texture is 16 by 16 and is made when the
            // script starts, with a 0.5 screen radius per touch.
            var disegno = padella.scriptCheDisegna = G("Fondo").AddComponent<CameraDrawTexture>();
            disegno.gameObject.AddComponent<MeshRenderer>();
            disegno.telecameraCheDisegna = Object.Instantiate(camera);
            disegno.telecameraCheDisegna.tag = "Untagged";
            (disegno.width, disegno.height, disegno.risoluzioneControlliPercentuale) = (16, 16, new Vector2Int(16, 16));
            (disegno.onStart, disegno.creaAtRuntime, disegno.raggioSchermoDaMettere) = (true, true, 0.5f);
            // Once the drawing texture is ready and still blank, the controller's Inizializza
            // runs.
            disegno.eventoInizializzatoTextureSenzaModifiche = new CameraDrawTexture.EventoRenderTexture();
            disegno.eventoInizializzatoTextureSenzaModifiche.AddListener(padella.Inizializza);
            // A 10-by-10 touch area that is thin in y and lies flat under the top-down camera.
            // Press and keep both add drawing; release adds nothing.
            var fondo = NuovoTouchable("TouchFondo", Vector3.zero, new Vector3(10f, 1f, 10f));
            fondo.eventi.onPress.AddListener(disegno.AggiungiTocco);
            fondo.eventi.onKeep.AddListener(disegno.AggiungiTocco);
        });
        Host.Step();

        // The stroke starts at one corner of a 5-by-5 square around the centre.
        Host.TouchDown(0, Schermo(-2.5f, -2.5f));
        Host.Step(2);
        // One corner covered is far below the 0.9 buttered threshold.
        Assert.False(padella.padellaImburrata);
        // Moving through the other three corners draws all four sides of the square.
        foreach (var (x, y) in new[] { (2.5f, -2.5f), (2.5f, 2.5f), (-2.5f, 2.5f) })
        {
            Host.TouchMove(0, Schermo(x, y));
            Host.Step();
        }
        Host.TouchUp(0);
        Host.Step();
        // Once the whole square is drawn, the pan counts as buttered and the sizzle source, which
        // started disabled, is switched on.
        Assert.True(padella.padellaImburrata && padella.suonoSfrigolio.enabled);

        // With velocitaCottura at 1, two seconds are expected to be enough for cotturaUovo to
        // reach 1 and for the soft egg to show.
        Host.StepSeconds(2f);
        Assert.True(padella.uovoCotto && padella.cotturaUovo >= 1f && padella.uovoMolle.activeSelf);
        // The cooked white colour, white, has been carried into the pan centre material's
        // _ColoreUovoAlbume.
        Assert.Equal(Color.white, padella.materialePadellaCentro.GetColor("_ColoreUovoAlbume"));

        // The restart clears the butter and hides the soft egg again within two frames.
        padella.Resetta();
        Host.Step(2);
        Assert.False(padella.padellaImburrata || padella.uovoMolle.activeSelf);
    }

    [Fact]
    public void SnowballsRollWithTheTiltAndWakeWhenTheSnowmanIsPressed()
    {
        ControllerPalleNeve neve = null;
        Rigidbody2D palla = null;
        Host.Build(() =>
        {
            neve = new GameObject("PalleNeve").AddComponent<ControllerPalleNeve>();
            neve.testaPupazzo = new GameObject("Testa").transform;
            // A tilt strength large enough for a single frame of tilt to give the ball a clear
            // velocity.
            neve.potenzaInclinazione = 100f;
            palla = new GameObject("Palla").AddComponent<Rigidbody2D>();
            neve.palleRigid = new[] { palla };
        });
        Host.Step();
        // The ball is put to sleep after the first frame, so the checks below show the tilt moving
        // it and the press waking it.
        palla.Sleep();

        // Tilting right and down (x +0.5, y -1) is expected to send the ball right and down, and
        // to turn the snowman's head to a y angle between 351.5 and 352.5 degrees.
        Host.SetAcceleration(new Vector3(0.5f, -1f, -0.5f));
        Host.Step();
        Assert.True(palla.velocity.x > 0f && palla.velocity.y < 0f);
        Assert.InRange(neve.testaPupazzo.localEulerAngles.y, 351.5f, 352.5f);

        // Pressing the snowman is expected to leave the ball awake.
        neve.PupazzoPremuto();
        Assert.False(palla.IsSleeping());
    }

    [Fact]
    public void FurHairsLieDownTheWayTheStrokeGoes()
    {
        ControllerPeliNuovo peli = null;
        Host.Build(() =>
        {
            Telecamera();
            peli = new GameObject("Peli").AddComponent<ControllerPeliNuovo>();
            peli.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            peli.myTrans = peli.transform;
            Transform T(string nome, float x, float y) { var t = new GameObject(nome).transform; t.position = new Vector3(x, y, 0f); return t; }
            // Both corners lie at y = 0, so the fur is one row from x = -1 to x = 1. With one unit
            // between hairs, the test expects three hairs.
            peli.angoloAltoSx = T("AltoSx", -1f, 0f);
            peli.angoloBassoDx = T("BassoDx", 1f, 0f);
            peli.direzioneIniziale = T("Direzione", 0f, 0f);
            peli.containerSequin = T("Container", 0f, 0f);
            peli.gapTraRighe = peli.distanzaTraFili = 1f;
            peli.prefabSequin = new GameObject("Pelo");
            peli.prefabSequin.AddComponent<BoxCollider>();
            // No random colours, so hair creation does not pick from a colour list.
            peli.coloriCausali = new Color[0];
            peli.listaSequinToccati = new System.Collections.Generic.List<Transform>();
            peli.dampingRotazione = 1f;
            peli.velocitaLerp = 10f;
            peli.suonoSequin = new[] { Clip("pelo") };
            new GameObject("AudioManager").AddComponent<AudioManager>();
            // The fur Touchable is at z = 1: press starts a stroke, keep moves it, and release
            // ends it.
            var pelliccia = NuovoTouchable("Pelliccia", new Vector3(0f, 0f, 1f), new Vector3(6f, 6f, 1f));
            pelliccia.eventi.onPress.AddListener(peli.OnPress);
            pelliccia.eventi.onKeep.AddListener(peli.Tocca);
            pelliccia.eventi.onRelease.AddListener(peli.FinisciTratto);
        });
        Host.Step();
        Assert.Equal(3, peli.containerSequin.childCount);
        // The third hair created is the one the stroke below works on, starting at x = 1.
        var pelo = peli.containerSequin.GetChild(2);

        // Press at world (1, 0), then report the hair as touched by the controller's trigger
        // before moving.
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step();
        Host.Trigger(peli.gameObject, pelo.gameObject);
        // The finger moves two units straight down, and the touched hair is expected to point down
        // within one degree after three frames.
        Host.TouchMove(0, Schermo(1f, -2f));
        Host.Step(3);
        Assert.True(Vector3.Angle(pelo.forward, Vector3.down) < 1f);

        // The hair leaves the trigger and the stroke ends, and the list of touched hairs is then
        // empty.
        Host.Trigger(peli.gameObject, pelo.gameObject, "Exit");
        Host.TouchUp(0);
        Host.Step();
        Assert.Empty(peli.listaSequinToccati);
    }

    [Fact]
    public void PiggyBankEatsTheCoinDroppedInAndSpitsOneBack()
    {
        ControllerPiggyBank maiale = null;
        GameObject fessura = null, moneta = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            // The music box holds the coin sound, the only clip the coin drop plays through the
            // AudioManager here.
            new GameObject("MusicBox").AddComponent<MusicBox>().suoni = new[] { Clip("Moneta") };
            maiale = new GameObject("Salvadanaio").AddComponent<ControllerPiggyBank>();
            maiale.gameObject.AddComponent<AudioSource>();
            maiale.suoniMaiale = new[] { Clip("sputo") };
            maiale.occhioAperto = new GameObject("OcchioAperto");
            maiale.occhioChiuso = new GameObject("OcchioChiuso");
            maiale.posizioneSputo = new GameObject("PosizioneSputo").transform;
            maiale.containerMonete = new GameObject("Monete").transform;
            var modello = new GameObject("Modello");
            modello.AddComponent<Rigidbody>();
            // The coin template stays inactive and is the only entry of listaMonete, so a spat
            // coin is made from it.
            modello.SetActive(false);
            maiale.listaMonete = new[] { modello.transform };
            fessura = new GameObject("Fessura");
            // The slot is a trigger that passes coins to the piggy bank. The coin is a plain
            // collider with its MonetaPiggy marker.
            fessura.AddComponent<BoxCollider>().isTrigger = true;
            fessura.AddComponent<MangiaMonetePiggy>().controllerPiggy = maiale;
            moneta = new GameObject("Moneta");
            moneta.AddComponent<BoxCollider>();
            moneta.AddComponent<MonetaPiggy>();
        });
        Host.Step();

        // The coin touching the slot is expected to be destroyed within a frame, raising the count
        // to one with one sound.
        Host.Trigger(fessura, moneta);
        Host.Step();
        // A destroyed Unity object compares equal to null through UnityEngine.Object's ==, while
        // the C# reference is still set, so Assert.Null would not see it.
        Assert.True(moneta == null);
        Assert.Equal(1, maiale.monete);
        Assert.Equal(1, Suoni(audio));

        // Spitting takes the count back to zero, adds one coin under containerMonete, and puts the
        // spit clip on the pig's own AudioSource.
        maiale.SputaMoneta();
        Host.Step();
        Assert.Equal(0, maiale.monete);
        Assert.Equal(1, maiale.containerMonete.childCount);
        Assert.Equal(maiale.suoniMaiale[0], maiale.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void PizzaDoughTakesTheKneadingThenGoesThroughToppingsAndTheOvenOutToTasteAndShare()
    {
        ControllerPizza pizza = null;
        ShareMio share = null;
        Host.Build(() =>
        {
            Telecamera();
            pizza = new GameObject("Pizza").AddComponent<ControllerPizza>();
            pizza.pernoCamera = new GameObject("PernoCamera").transform;
            pizza.bloccoPizza = new GameObject("BloccoPizza").transform;
            pizza.posizioneFinaleBloccoPizza = new GameObject("Forno").transform;
            pizza.posizioneFinaleBloccoPizza.position = new Vector3(0f, 0f, 5f);
            pizza.posizioneCameraInforna = new GameObject("CameraInforna").transform;
            (pizza.velocitaInfornata, pizza.velocitaMovimentoCamera, pizza.tempoDiCottura) = (10f, 1f, 1f);
            pizza.particelleFumo = new GameObject("Fumo").AddComponent<ParticleSystem>();
            var pasta = pizza.scriptPastaPizza = new GameObject("Pasta").AddComponent<PastaPizza>();
            pasta.gameObject.AddComponent<MeshFilter>();
            // The dough script is disabled at build, so kneading only starts when the controller
            // turns it on.
            pasta.enabled = false;
            // Eleven radial bones for the dough shape.
            pasta.listaOssaRadiali = Enumerable.Range(0, 11).Select(i => new GameObject("Osso" + i).transform).ToArray();
            (pasta.ossoInMezzo, pasta.posizioneOssoInMezzoIniziale, pasta.posizioneOssoInMezzoFinale) = (new GameObject("OssoInMezzo").transform, pasta.transform, pasta.transform);
            pasta.raggioMassimoOssa = 1f;
            // A 4-by-4 kneading area around the origin with a draggable child under it.
            var impasto = NuovoTouchable("TriggerImpasto", Vector3.zero, new Vector3(4f, 4f, 1f));
            var pelo = new GameObject("Pelo");
            pelo.transform.SetParent(impasto.transform);
            pelo.AddComponent<Rigidbody>();
            pelo.AddComponent<Draggable>();
            pizza.triggerImpasto = impasto.gameObject;
            pizza.scriptCondimenti = new GameObject("Condimenti").AddComponent<CondimentiPizza>();
            pizza.scriptCondimenti.enabled = false;
            share = new GameObject("Share").AddComponent<ShareMio>();
            share.barraOpzioni = new GameObject("BarraOpzioni");
        });
        // 2.1 seconds for the kneading stage to be ready before the first touch.
        Host.StepSeconds(2.1f);
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step(2);
        Host.TouchUp(0);
        // No Step follows TouchUp, so these checks see the mark the press left. It is a child of
        // the dough at world (1, 0, 0), where the finger went down.
        Assert.True(pizza.scriptPastaPizza.transform.childCount > 0);
        Assert.True(pizza.scriptPastaPizza.transform.GetChild(0).position == new Vector3(1f, 0f, 0f));

        // Ending the kneading is expected, after 1.1 seconds, to mark the dough finished and turn
        // on the toppings script.
        pizza.PremiBottoneFineImpasto();
        Host.StepSeconds(1.1f);
        Assert.True(pizza.scriptPastaPizza.onPlayerFinishCook);
        Assert.True(pizza.scriptCondimenti.enabled);
        // The dough's mark count is kept here. A press now must not add one, as kneading has
        // ended.
        int segni = pizza.scriptPastaPizza.transform.childCount;
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step(2);
        Host.TouchUp(0);
        Assert.Equal(segni, pizza.scriptPastaPizza.transform.childCount);

        // After ending the toppings and 0.6 seconds, the pizza is in the oven stage and the block
        // has reached the oven at (0, 0, 5).
        pizza.PremiBottoneFineCondimenti();
        Host.StepSeconds(0.6f);
        Assert.Equal(ControllerPizza.Modalita.Inforna, pizza.modalitaCorrente);
        Assert.True(pizza.scriptCondimenti.onPlayerFinishCook);
        Assert.True(pizza.bloccoPizza.position == pizza.posizioneFinaleBloccoPizza.position);
        // With tempoDiCottura at 1, two more seconds are expected to bring the mode to Gusta with
        // the block back at the origin.
        Host.StepSeconds(2f);
        Assert.Equal(ControllerPizza.Modalita.Gusta, pizza.modalitaCorrente);
        Assert.True(pizza.bloccoPizza.position == Vector3.zero);

        // The share bar was created active, so finding it inactive shows that the share button hid
        // it.
        pizza.PremiBottoneShare();
        Assert.False(share.barraOpzioni.activeSelf);
    }

    [Fact]
    public void PlasmaBallRayLightsUpUnderTheFingerAndTheFingersArcIsDrawnToIt()
    {
        ControllerPlasmaBall plasma = null;
        RaggioPlasma raggio = null;
        Host.Build(() =>
        {
            Telecamera();
            plasma = new GameObject("PlasmaBall").AddComponent<ControllerPlasmaBall>();
            // A ray counts as near the finger within 0.5 units.
            plasma.distanzaMassimaRaggi = 0.5f;
            plasma.velocitaLerp = plasma.velocitaLerpLuce = 1f;
            plasma.coloreLuceFioca = Color.black;
            plasma.coloreLucePiena = Color.white;
            plasma.luce = new GameObject("Luce").AddComponent<SpriteRenderer>();
            raggio = new GameObject("Raggio").AddComponent<RaggioPlasma>();
            raggio.transform.position = new Vector3(1f, 1f, 0f);
            raggio.linea = raggio.gameObject.AddComponent<LineRenderer>();
            raggio.coloreNonEvidenziato = Color.blue;
            raggio.coloreEvidenziato = Color.magenta;
            plasma.raggi = new[] { raggio };
            // No touch slots yet. The pool's ready callback is expected to fill tocchiPlasmaBall,
            // since the test reads entry 0 later.
            plasma.tocchiPlasmaBall = new ToccoPlasmaBall[0];
            var dito = NuovoTouchable("Dito", new Vector3(-3f, -3f, 0f), Vector3.one);
            // The finger object is inactive: it only serves as the template for a pool of one.
            dito.gameObject.SetActive(false);
            // Each pooled finger carries its own arc ray, and its line length range is fixed at
            // exactly 2.
            var arco = dito.gameObject.AddComponent<ToccoPlasmaBall>().raggio = new GameObject("Arco").AddComponent<RaggioPlasma>();
            arco.transform.SetParent(dito.transform, false);
            arco.linea = arco.gameObject.AddComponent<LineRenderer>();
            arco.curva = arco.curvaModificatoreDeformazione = new AnimationCurve();
            arco.intervalloLunghezzaLinea = new Vector2(2f, 2f);
            dito.eventi.onPress.AddListener(plasma.OnPress);
            dito.eventi.onKeep.AddListener(plasma.OnKeep);
            dito.eventi.onRelease.AddListener(plasma.OnRelease);
            plasma.poolTocchi = new GameObject("PoolTocchi").AddComponent<PoolSystem>();
            (plasma.poolTocchi.prefab, plasma.poolTocchi.numeroOggetti) = (dito.gameObject, 1);
            plasma.poolTocchi.callbackInizializzazione = new UnityEngine.Events.UnityEvent();
            plasma.poolTocchi.callbackInizializzazione.AddListener(plasma.PoolTocchiInizializzato);
        });
        // Two frames so the pool is set up and the ray shows its plain colour.
        Host.Step(2);
        Assert.Equal(Color.blue, raggio.colore);

        // Pressing at (-3, -3) then moving onto the ray at (1, 1) is expected to highlight it and
        // light the glow fully.
        Host.TouchDown(0, Schermo(-3f, -3f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 1f));
        Host.Step(2);
        Assert.Equal(Color.magenta, raggio.colore);
        Assert.Equal(Color.white, plasma.luce.color);
        LineRenderer linea = plasma.tocchiPlasmaBall[0].raggio.linea;
        // The finger's arc is expected to be a 35-point line whose first point is at (-1, 0, 0).
        Assert.True(linea.positionCount == 35 && linea.GetPosition(0) == new Vector3(-1f, 0f, 0f));

        // On release, the pooled finger goes back to the template's position and the ray goes back
        // to blue.
        Host.TouchUp(0);
        Host.Step(2);
        Assert.True(plasma.tocchiPlasmaBall[0].transform.position == new Vector3(-3f, -3f, 0f));
        Assert.Equal(Color.blue, raggio.colore);
    }

    [Fact]
    public void SantaHouseGnomeDrawsALetterAndTakingItCounts()
    {
        ControllerSantaHouse casa = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            casa = new GameObject("SantaHouse").AddComponent<ControllerSantaHouse>();
            casa.containerLettere = new GameObject("Lettere").transform;
            for (int i = 0; i < 2; i++)
            {
                var lettera = new GameObject("Lettera" + i);
                lettera.transform.SetParent(casa.containerLettere);
                lettera.AddComponent<MeshRenderer>();
                lettera.AddComponent<BoxCollider>();
                lettera.AddComponent<AppariLetterine>();
                // Both letters start hidden. The controller is expected to gather the two into its
                // draw list within the first 0.6 seconds.
                lettera.SetActive(false);
            }
            casa.scritpTestaGnomo = new GameObject("TestaGnomo").AddComponent<Scala>();
            // A linear curve at speed 2 to a final scale of 2, so the head grows over about half a
            // second after a press.
            casa.scritpTestaGnomo.curva = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            casa.scritpTestaGnomo.velocita = 2f;
            casa.scritpTestaGnomo.dontRunEveryFrame = true;
            casa.scritpTestaGnomo.scalaFinale = new Vector3(2f, 2f, 2f);
            casa.scritpTestaGnomo.eventiAnimazione = new EventoAnimazione[0];
            casa.suonoGnomo = new[] { Clip("gnomo") };
            casa.suonoLetteraPresa = Clip("lettera");
            casa.scrittaContatore = new GameObject("Contatore").AddComponent<TMPro.TextMeshPro>();
            // The gnome's one-unit Touchable at the origin only reports presses.
            NuovoTouchable("Gnomo", Vector3.zero, Vector3.one).eventi.onPress.AddListener(_ => casa.PremiGnomo());
        });
        Host.StepSeconds(0.6f);
        Assert.Equal(2, casa.listaLettereDaEstrarre.Count);

        Host.TouchDown(0, Schermo(0f, 0f));
        Host.StepSeconds(0.3f);
        // Halfway through, the head is already above its normal scale.
        Assert.True(casa.scritpTestaGnomo.transform.localScale.x > 1f);
        Host.StepSeconds(0.3f);
        // After the head's cycle, one letter has been drawn out of the list.
        Assert.Single(casa.listaLettereDaEstrarre);
        // Exactly one letter child is active and visible. Single throws if none or both are, and
        // Transform enumerates its children, which is why Cast works here.
        var lettera = casa.containerLettere.Cast<Transform>().Single(t => t.gameObject.activeSelf).gameObject;
        Assert.True(lettera.GetComponent<Renderer>().enabled);
        // One press, one cycle of the head: it stops and draws no further letter.
        Host.StepSeconds(0.6f);
        Assert.Single(casa.listaLettereDaEstrarre);
        Assert.False(casa.scritpTestaGnomo.isPlaying);

        // Taking the letter shows "1" on the counter and hides it. The sound total is two: the
        // gnome's and the letter taken.
        casa.LetteraPresa(lettera);
        Assert.Equal("1", casa.scrittaContatore.text);
        Assert.False(lettera.activeSelf);
        Assert.Equal(2, Suoni(audio));
    }

    [Fact]
    public void SparklerBurnsDownAndGoesOut()
    {
        ControllerScintille scintille = null;
        OrdignoPirotecnico ordigno = null;
        QualityManager qualita = null;
        Host.Build(() =>
        {
            Telecamera();
            qualita = new GameObject("QualityManager").AddComponent<QualityManager>();
            // Starts set, so the test can see the sparkler clear the flag when it goes out.
            qualita.isOrdignoInAria = true;
            scintille = new GameObject("Scintille").AddComponent<ControllerScintille>();
            ordigno = new GameObject("Ordigno").AddComponent<OrdignoPirotecnico>();
            ordigno.transform.SetParent(scintille.transform);
            var mesh = new GameObject("Mesh").transform;
            mesh.SetParent(ordigno.transform);
            new GameObject("Punta").transform.SetParent(mesh);
            ordigno.meshDaAccorciare = mesh;
            // The mesh shortens between a y scale of 1 and 0.2 over a lifetime of half a second.
            ordigno.estremiMeshDaAccorciare = new Vector2(1f, 0.2f);
            ordigno.durataVitaMassima = 0.5f;
            var scintilla = new GameObject("Scintilla").AddComponent<ParticleSystem>();
            ordigno.gruppiParticelle = new[] { new OrdignoPirotecnico.GruppoParticelle { particelle = new[] { scintilla } } };
            ordigno.aloneLuce = new[] { new GameObject("Alone") };
            scintille.ordigno = ordigno;
            scintille.suono = scintille.gameObject.AddComponent<AudioSource>();
            scintille.particelleFumo = new GameObject("Fumo").AddComponent<ParticleSystem>();
            // One device to spawn, free to fly inside a 4-unit cube around the origin.
            scintille.ordignoDaSpawnare = 1;
            ordigno.areaDiGioco = new Box { dimensione = new Vector3(4f, 4f, 4f) };
            ordigno.curvaTraiettoriaGettato = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            var zona = NuovoTouchable("Zona", Vector3.zero, new Vector3(10f, 10f, 1f));
            zona.eventi.onPress.AddListener(scintille.OnPress);
            // A press both triggers the controller and tries to catch the device mid-throw.
            zona.eventi.onPress.AddListener(_ => ordigno.RiprendiAlVolo());
            zona.eventi.onRelease.AddListener(scintille.OnRelease);
            var accelerometro = new GameObject("Accelerometro").AddComponent<AccelerometroEventi>();
            (accelerometro.sogliaMagnitudineFermo, accelerometro.sogliaTempoFermo, accelerometro.frequenzaPolling) = (0.5f, 0.05f, 0.01f);
            (accelerometro.onMuovi, accelerometro.onUpdate, accelerometro.onFerma) = (new UnityEventVector3(), new UnityEventVector3(), new UnityEventVector3());
            // Any movement the accelerometer reports throws the device.
            accelerometro.onMuovi.AddListener(ordigno.GettaVia);
        });
        Host.Step();
        // After the first frame the sparkler is lit, its particles play, and the controller has
        // taken it as the sparkling wand type.
        Assert.True(ordigno.gruppiParticelle[0].particelle[0].isPlaying);
        Assert.Equal(OrdignoPirotecnico.TipoOrdigno.BacchettaScintillante, ordigno.tipoOrdigno);

        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        // A press scales the mesh's first child, its tip, to 5 on each axis.
        Assert.True(ordigno.meshDaAccorciare.GetChild(0).localScale == new Vector3(5f, 5f, 5f));
        Host.TouchUp(0);
        // 0.6 seconds is past the 0.5-second lifetime, so the sparkler burns out.
        Host.StepSeconds(0.6f);

        Assert.False(ordigno.acceso);
        Assert.False(ordigno.gruppiParticelle[0].particelle[0].isPlaying);
        // Burnt out, the mesh is at its shortest y scale of 0.2, the halo is off and the in-air
        // flag is cleared.
        Assert.Equal(0.2f, ordigno.meshDaAccorciare.localScale.y, 3);
        Assert.False(ordigno.aloneLuce[0].activeSelf);
        Assert.False(qualita.isOrdignoInAria);
        // One more frame leaves the controller where it is.
        var posizione = scintille.transform.position;
        Host.Step();
        Assert.True(scintille.transform.position == posizione);

        // A strong tilt (magnitude above 3) sets off a throw. Half a second in, the device is
        // still flying and has passed x = 0.5.
        Host.SetAcceleration(new Vector3(3f, 1f, 0f));
        Host.StepSeconds(0.5f);
        Assert.True(ordigno.isGettandoVia && ordigno.transform.localPosition.x > 0.5f);
        Host.StepSeconds(0.6f);
        // 0.6 seconds later, the throw has landed at local (2, 1, 0) and is over. The controller
        // has moved and its sound has played twice.
        Assert.True(ordigno.transform.localPosition == new Vector3(2f, 1f, 0f) && !ordigno.isGettandoVia);
        Assert.True(scintille.transform.position != posizione);
        Assert.Equal(2, Host.Plays(scintille.suono));

        // Still for 0.2 seconds, longer than sogliaTempoFermo, then a throw to the left.
        Host.SetAcceleration(Vector3.zero);
        Host.StepSeconds(0.2f);
        Host.SetAcceleration(new Vector3(-1f, 0f, 0f));
        Host.StepSeconds(0.5f);
        // A press mid-throw catches the device. It must stay where it was caught, between x = 1
        // and x = 2, for the next 0.6 seconds.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        var presa = ordigno.transform.localPosition;
        Host.StepSeconds(0.6f);
        Assert.True(ordigno.transform.localPosition == presa && presa.x < 2f && presa.x > 1f);

        // A second landed throw restarts the sparkler once more, not twice.
        Host.TouchUp(0);
        // Stillness again before the next throw to the right, which lands within 1.1 seconds.
        Host.SetAcceleration(Vector3.zero);
        Host.StepSeconds(0.2f);
        Host.SetAcceleration(new Vector3(1f, 0f, 0f));
        Host.StepSeconds(1.1f);
        Assert.Equal(3, Host.Plays(scintille.suono));
    }

    [Fact]
    public void PopItBubblePopsWithASoundAndTheBoardFlippedPushesItBack()
    {
        ControllerPopIt popIt = null;
        AudioManager audio = null;
        SkinnedMeshRenderer forma = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            var container = NuovoTouchable("Container", Vector3.zero, new Vector3(6f, 3f, 1f));
            popIt = new GameObject("PopIt").AddComponent<ControllerPopIt>();
            popIt.raggioTocco = 0.25f;
            // The board starts face up, with one bubble whose press animation lasts 0.1 seconds.
            popIt.direzioneAttuale = Direzione.Up;
            popIt.durataAnimazioneBolla = 0.1f;
            popIt.curvaPremuta = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            popIt.bolleTotali = 1;
            popIt.colori = new[] { Color.red };
            popIt.container = container.gameObject;
            popIt.ombra = new GameObject("Ombra");
            popIt.materiale = Materiale();
            popIt.suonoBolla = new[] { Clip("pop") };
            popIt.suonoGirata = Clip("girata");
            var bolla = new GameObject("Bolla");
            // The bubble sits under the board and its mesh under the bubble, so turning the board
            // turns both.
            bolla.transform.SetParent(container.transform);
            (forma = new GameObject("Mesh").AddComponent<SkinnedMeshRenderer>()).transform.SetParent(bolla.transform, false);
            popIt.bolleObj = new[] { bolla };
            container.eventi.onPress.AddListener(popIt.OnPress);
        });
        // Two frames before the first press.
        Host.Step(2);

        // One tap in the middle of the board, then 0.2 seconds, which is twice the bubble's
        // animation time.
        void Premi() { Host.TouchDown(0, Schermo(0f, 0f)); Host.Step(); Host.TouchUp(0); Host.StepSeconds(0.2f); }
        Premi();
        Assert.Equal(1, Suoni(audio));
        // A press from the face-up side plays one pop and takes the bubble's blend shape to 100.
        Assert.Equal(100f, forma.GetBlendShapeWeight(0), 3);

        // Turning the board takes 2.2 seconds, plays the turn sound and leaves the board at 180
        // degrees on z.
        popIt.Gira();
        Host.StepSeconds(2.2f);
        Assert.Equal(2, Suoni(audio));
        Assert.Equal(180f, popIt.container.transform.eulerAngles.z, 2);
        Premi();
        // Pressed from the turned side, the bubble's blend shape goes back to 0.
        Assert.Equal(0f, forma.GetBlendShapeWeight(0), 3);

        // A slower bubble, turned back and pressed, still ends fully pushed, no further.
        popIt.durataAnimazioneBolla = 1f;
        // The board turns back to face up. The press below is followed by 1.2 seconds for the
        // one-second animation, and the shape must end at exactly 100.
        popIt.Gira();
        Host.StepSeconds(2.2f);
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.StepSeconds(1.2f);
        Assert.Equal(100f, forma.GetBlendShapeWeight(0), 3);
    }

    [Fact]
    public void PralineUnwrapsByDraggingAndTheChocolateGoesInTheTray()
    {
        ControllerPraline praline = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            praline = new GameObject("Praline").AddComponent<ControllerPraline>();
            Transform T(string nome, float x, float y) { var t = new GameObject(nome).transform; t.position = new Vector3(x, y, 0f); return t; }
            ControllerPraline.Pralina Pralina(string nome)
            {
                var pralina = new GameObject(nome);
                var cioccolatino = T("Cioccolatino" + nome, 0f, 0f);
                cioccolatino.SetParent(pralina.transform);
                // Each praline has a wrapper mesh on its root and a chocolate child at the origin.
                return new ControllerPraline.Pralina { gameObjectPralina = pralina, meshInvolucro = pralina.AddComponent<SkinnedMeshRenderer>(), cioccolatino = cioccolatino };
            }
            praline.listaPraline = new System.Collections.Generic.List<ControllerPraline.Pralina> { Pralina("Pralina0"), Pralina("Pralina1") };
            praline.posizionePralinaFuori = T("Fuori", -8f, 0f);
            praline.posizionePralinaCentrale = T("Centro", 0f, 0f);
            // The wrapper to flatten waits at (0, 1) and goes out at (8, 1). The tray holds
            // chocolates at (3, -3) and (4, -3).
            praline.posizioneIncartoDaAppiattire = T("DaAppiattire", 0f, 1f);
            praline.posizioneIncartoFuori = T("IncartoFuori", 8f, 1f);
            praline.posizioniPralineInVassoio = new[] { T("Vassoio0", 3f, -3f), T("Vassoio1", 4f, -3f) };
            praline.modificatoreScartoccio = 0.5f;
            // The "next" and "close tray" buttons: Transizioni that come in and, pressed, go out.
            Transizione Pulsante(string nome, UnityEngine.Events.UnityAction premuto)
            {
                var pulsante = new GameObject(nome).AddComponent<Transizione>();
                // Both the entry and exit transitions are on, with empty animations, so the
                // buttons appear and leave without animating.
                pulsante.ENTRATA = pulsante.USCITA = true;
                pulsante.animazioneEntrata = new Transizione.AnimazioneCompleta();
                pulsante.animazioneUscita = new Transizione.AnimazioneCompleta();
                pulsante.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(premuto);
                return pulsante;
            }
            praline.pulsanteAvanti = Pulsante("Avanti", praline.PulsanteProssimaPralina);
            praline.pulsanteChiudiVassoio = Pulsante("ChiudiVassoio", praline.PulsanteChiudiVassoioPremuto);
            // The close-tray button stays hidden until every praline is unwrapped.
            praline.pulsanteChiudiVassoio.gameObject.SetActive(false);
            praline.toccoAppiattente = T("ToccoAppiattente", 0f, 0f);
            praline.trailToccoAppiattente = praline.toccoAppiattente.gameObject.AddComponent<TrailRenderer>();
            praline.suoniScartoccio = new[] { Clip("scartoccio") };
            var tavolo = NuovoTouchable("Tavolo", Vector3.zero, new Vector3(10f, 10f, 1f));
            tavolo.eventi.onPress.AddListener(praline.OnPress);
            tavolo.eventi.onKeep.AddListener(praline.OnKeep);
            tavolo.eventi.onRelease.AddListener(praline.OnRelease);
        });
        // Tells the controller by hand that its render texture is ready. A null is passed, since
        // these checks do not use the texture.
        praline.RenderTextureInizializzata(null);
        Host.StepSeconds(0.6f);
        // Within 0.6 seconds the first praline is at the centre.
        Assert.True(praline.gameObjectPralinaCorrente.transform.position == Vector3.zero);

        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 0f));
        Host.Step(2);
        // A one-unit drag is expected to set the wrapper's first blend shape to 50.
        Assert.Equal(50f, praline.meshInvolucroCorrente.GetBlendShapeWeight(0), 1);
        Host.TouchMove(0, Schermo(3f, 0f));
        Host.Step();
        Host.TouchUp(0);
        // Dragging on to x = 3 and letting go unwraps it. The chocolate goes to the first tray
        // slot and the mode moves to flattening the wrapper.
        Host.StepSeconds(1.2f);
        Assert.True(praline.cioccolatinoCorrente.position == new Vector3(3f, -3f, 0f));
        Assert.Equal(ControllerPraline.Modalita.AppiattisciFoglio, praline.modalitaCorrente);

        // A new finger on the wrapper at (0, 2) moves the flattening touch with it and makes its
        // trail emit.
        Host.TouchDown(1, Schermo(0f, 2f));
        Host.Step();
        Host.TouchMove(1, Schermo(1f, 2f));
        Host.Step();
        Assert.True(praline.toccoAppiattente.position == new Vector3(1f, 2f, 0f));
        Assert.True(praline.trailToccoAppiattente.emitting);
        Host.TouchUp(1);
        Host.Step();

        // "Next": the second praline comes in; unwrapped, "next" shows again and leads to "close tray".
        Host.Click(praline.pulsanteAvanti.gameObject);
        Host.StepSeconds(1.2f);
        // After "next", the second praline is the current one.
        Assert.Equal(1, praline.pralinaCorrente);
        Host.TouchDown(2, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(2, Schermo(3f, 0f));
        Host.Step();
        Host.TouchUp(2);
        Host.StepSeconds(1.2f);
        // The second chocolate fills the second tray slot at (4, -3, 0).
        Assert.True(praline.cioccolatinoCorrente.position == new Vector3(4f, -3f, 0f));
        // With both pralines unwrapped, "next" is expected to bring out the close-tray button.
        Host.Click(praline.pulsanteAvanti.gameObject);
        Host.StepSeconds(0.6f);
        Assert.True(praline.pulsanteChiudiVassoio.gameObject.activeSelf);
    }

    [Fact]
    public void PaperShredderEatsTheSheetPutInItAndTheNextComes()
    {
        ControllerPaperShred shredder = null;
        Touchable bocca = null;
        Host.Build(() =>
        {
            Telecamera();
            // Layer 5 is named "UI" and a settings asset is registered under "variables" before
            // the shredder starts.
            Host.SetLayerName(5, "UI");
            Host.RegisterResource("variables", ScriptableObject.CreateInstance<WSVariablesSettings>());
            shredder = new GameObject("PaperShred").AddComponent<ControllerPaperShred>();
            shredder.modalitaAttuale = ControllerPaperShred.Modalita.MettiFoglio;
            shredder.numeroFogliNellaRisma = 3;
            shredder.velocitaConsumoFoglio = 0.5f;
            // A very high lerp speed, so a dragged sheet reaches the finger within a frame or two.
            shredder.velocitaLerpFoglioInMano = 1000f;
            shredder.tritatutti = new Transform[0];
            shredder.particelle = new GameObject("Particelle").AddComponent<ParticleSystem>();
            shredder.suonoShredder = shredder.gameObject.AddComponent<AudioSource>();
            shredder.suonoFoglioInMano = shredder.suonoFoglioMesso = shredder.suonoFoglioPreso = new[] { Clip("carta") };
            Transform T(string nome, float x, float y, float z = 0f) { var t = new GameObject(nome).transform; t.position = new Vector3(x, y, z); return t; }
            shredder.socketShredder = T("Risma", -2f, 0f);
            shredder.rotazioneFoglioAppoggiato = T("Appoggiato", -2f, 0f);
            shredder.rotazioneFoglioPreso = T("Preso", 0f, 0f);
            shredder.posizioneFoglioFinale = T("Finale", 2f, 0f);
            shredder.socketShredderFinito = T("Finito", 2f, -2f);
            var foglio = new GameObject("Foglio");
            // The template sheet waits far out of view at (50, 50, 0). The three sheets in the
            // ream are expected to be made from it.
            foglio.transform.position = new Vector3(50f, 50f, 0f);
            foglio.AddComponent<BoxCollider>();
            foglio.AddComponent<FoglioShredder>().meshRenderer = foglio.AddComponent<SkinnedMeshRenderer>();
            var toccabile = foglio.AddComponent<Touchable>();
            shredder.prefabFoglio = foglio;
            // The shredder's mouth is a one-unit Touchable at (2, 2). Press, keep and release on
            // it drive the shredding.
            bocca = NuovoTouchable("Bocca", new Vector3(2f, 2f, 0f), Vector3.one);
            shredder.triggerCollider = bocca;
            bocca.eventi.onPress.AddListener(shredder.OnPress);
            bocca.eventi.onKeep.AddListener(shredder.OnKeep);
            bocca.eventi.onRelease.AddListener(shredder.OnRelease);
        });
        Host.Step();
        // After the first frame the first sheet is in hand. Its own Touchable is hooked so a press
        // on it reaches the controller.
        var primo = shredder.foglioInMano;
        primo.GetComponent<Touchable>().eventi.onPress.AddListener(shredder.OnPressTriggerFoglio);

        void Metti()
        {
            // The mouse picks the sheet up at the ream (-2, 0), drags it to (2, 0) and drops it,
            // leaving the hand empty. A tap on the mouth then sets it in place.
            Host.MouseDown(Schermo(-2f, 0f));
            Host.Step();
            Host.MouseMove(Schermo(2f, 0f));
            Host.Step(2);
            Host.MouseUp(Schermo(2f, 0f));
            Host.Step();
            Assert.Null(shredder.foglioInMano);
            Host.TouchDown(1, Schermo(2f, 2f));
            Host.Step();
            Host.TouchUp(1);
            Host.Step();
        }
        Metti();
        // After that, the shredder is ready to shred.
        Assert.Equal(ControllerPaperShred.Modalita.TritaFoglio, shredder.modalitaAttuale);

        // Holding the mouth pulls the sheet in, and after 0.3 seconds it is already half a unit
        // below the start.
        Host.TouchDown(2, Schermo(2f, 2f));
        Host.StepSeconds(0.3f);
        Assert.True(primo.transform.position.y < -0.5f);
        Host.StepSeconds(0.4f);
        Host.TouchUp(2);
        Host.Step();

        // After 0.7 seconds the first sheet is gone. The second sheet of the ream is now in hand,
        // the tank is one third full and the mode is back to putting in a sheet.
        Assert.Equal(1, shredder.foglioCorrente);
        Assert.Same(shredder.rismaFogli[1], shredder.foglioInMano);
        Assert.Equal(1f / 3f, shredder.riempimentoSerbatoio, 3);
        Assert.Equal(ControllerPaperShred.Modalita.MettiFoglio, shredder.modalitaAttuale);

        // Two more put-and-shred rounds use up the three-sheet ream: three thirds fill the tank,
        // and the mouth's collider is turned off.
        for (int i = 0; i < 2; i++)
        {
            Metti();
            Host.TouchDown(2, Schermo(2f, 2f));
            Host.StepSeconds(0.7f);
            Host.TouchUp(2);
            Host.Step();
        }
        Assert.Equal(1f, shredder.riempimentoSerbatoio, 3);
        Assert.False(shredder.triggerCollider.enabled);
    }

    [Fact]
    public void ScrapbookStickerDraggedOffTheShelfLandsOnTopAndMovesWithTheFinger()
    {
        ControllerScrapbook scrapbook = null;
        SpawnerOggettoScrapbook spawner = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            // A 1000-by-1000 screen with an orthographic size of 5 shows 10 world units across.
            // That gives the 100 pixels per unit Schermo assumes, with the camera looking down on
            // the y = 0 plane.
            Host.SetScreen(1000, 1000);
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.transform.position = new Vector3(0f, 10f, 0f);
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            camera.AddComponent<Camera>().orthographic = true;
            camera.GetComponent<Camera>().orthographicSize = 5f;
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            scrapbook = new GameObject("Scrapbook").AddComponent<ControllerScrapbook>();
            scrapbook.modalitaTrasformazione = ControllerScrapbook.ModalitaTrasformazione.Trascinamento;
            scrapbook.limiteSXMask = new GameObject("LimiteSX").transform;
            scrapbook.limiteDXMask = new GameObject("LimiteDX").transform;
            scrapbook.suonoCreazione = Clip("creazione");
            // The shelf is a thin strip along z = -4, and dragging off it spawns a sticker.
            var mensola = NuovoTouchable("Mensola", new Vector3(0f, 0f, -4f), new Vector3(8f, 0.1f, 1f));
            scrapbook.mensolaSpawner = mensola.transform;
            spawner = new GameObject("Spawner").AddComponent<SpawnerOggettoScrapbook>();
            spawner.controllerScrapbook = scrapbook;
            spawner.contenitoreOggetti = new GameObject("Oggetti").transform;
            var prefab = new GameObject("Adesivo");
            prefab.AddComponent<BoxCollider>();
            var oggetto = prefab.AddComponent<OggettoScrapbook>();
            oggetto.spriteSuCuiApplicareOutline = prefab.AddComponent<SpriteRenderer>();
            oggetto.materialeSelezionato = Materiale();
            oggetto.materialeDefault = Materiale();
            // The sticker template waits far from the scene.
            prefab.transform.position = new Vector3(100f, 100f, 100f);
            spawner.prefabOggettoDaSpawnare = prefab;
            mensola.eventi.onPress.AddListener(spawner.OnPress);
            mensola.eventi.onBeginDrag.AddListener(spawner.OnBeginDrag);
            mensola.eventi.onKeep.AddListener(spawner.OnKeep);
            mensola.eventi.onRelease.AddListener(spawner.OnRelease);
            // The sheet lies just below y = 0. A press selects a sticker there, and a drag moves
            // it.
            var foglio = NuovoTouchable("Foglio", new Vector3(0f, -0.5f, 0f), new Vector3(10f, 0.1f, 6f));
            foglio.eventi.onPress.AddListener(scrapbook.OnPressTrigger);
            foglio.eventi.onDrag.AddListener(scrapbook.OnDragTrigger);
        });
        Host.Step();

        // A drag starting on the shelf at z = -4 and moving through z = -2 to z = 1 spawns a
        // sticker.
        Host.TouchDown(0, Schermo(0f, -4f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, -2f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 1f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        // The new sticker is selected and shows the selected material. It lies at (1, 0, 1) where
        // the finger left it, and its creation sound played once.
        var adesivo = scrapbook.oggettoSelezionato;
        Assert.NotNull(adesivo);
        Assert.Equal(1, scrapbook.numeroOggettiSpawnati);
        Assert.Equal(adesivo.materialeSelezionato, adesivo.spriteSuCuiApplicareOutline.material);
        Assert.True(Vector3.Distance(adesivo.transform.position, new Vector3(1f, 0f, 1f)) < 0.01f);
        Assert.Equal(1, Suoni(audio));

        // Dragging the sticker by three units to the left moves it to (-2, 0, 1).
        Host.TouchDown(1, Schermo(1f, 1f));
        Host.Step();
        Host.TouchMove(1, Schermo(-2f, 1f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();
        Assert.True(Vector3.Distance(adesivo.transform.position, new Vector3(-2f, 0f, 1f)) < 0.01f);

        // Two more stickers land above it; brought to the top, the first goes over both.
        OggettoScrapbook Spawna(float x)
        {
            // Each spawn uses finger id 2, which is lifted before the next spawn, and returns the
            // sticker the controller then selects.
            Host.TouchDown(2, Schermo(0f, -4f));
            Host.Step();
            Host.TouchMove(2, Schermo(x, -2f));
            Host.Step();
            Host.TouchMove(2, Schermo(x, 1f));
            Host.Step();
            Host.TouchUp(2);
            Host.Step();
            return scrapbook.oggettoSelezionato;
        }
        // A tap with finger id 3 at (x, 1) selects the sticker under it.
        void Tocca(float x) { Host.TouchDown(3, Schermo(x, 1f)); Host.Step(); Host.TouchUp(3); Host.Step(); }
        var secondo = Spawna(2f);
        var terzo = Spawna(4f);
        int[] Livelli() => new[] { adesivo.livelloOccupato, secondo.livelloOccupato, terzo.livelloOccupato };
        // Stickers take levels in the order they are spawned: 0, 1, 2.
        Assert.Equal(new[] { 0, 1, 2 }, Livelli());
        // The first sticker is selected and then brought to the top. It takes level 2, and the
        // other two move down one level while keeping their order.
        Tocca(-2f);
        Assert.Same(adesivo, scrapbook.oggettoSelezionato);
        scrapbook.PortaInCima();
        Assert.Equal(new[] { 2, 0, 1 }, Livelli());
        Assert.Equal(2, scrapbook.livelloPiuInAlto);
        Assert.Equal(-0.01f, terzo.transform.position.y, 4);

        // Sent to the bottom, the third goes under the other two, which keep their order.
        Tocca(4f);
        // Sending the third to the bottom gives it level 0 and moves the second up to level 1.
        // Their heights follow: the second at y = -0.01 and the third at y = 0.
        scrapbook.PortaInFondo();
        Assert.Equal(new[] { 2, 1, 0 }, Livelli());
        Assert.Equal(-0.01f, secondo.transform.position.y, 4);
        Assert.Equal(0f, terzo.transform.position.y, 4);

        // The top one deleted, a new sticker still lands above all that are left.
        Tocca(-2f);
        // Deleting the first sticker, which is on top, leaves level 1 as the highest. A new
        // sticker is then given level 2, above the rest.
        scrapbook.PulsanteEliminaOggetto();
        Host.Step();
        Assert.Equal(1, scrapbook.livelloPiuInAlto);
        var quarto = Spawna(0f);
        Assert.Equal(2, quarto.livelloOccupato);
    }

    [Fact]
    public void ColouredPencilsComeShuffledInAnOpenBoxSortedByDraggingWinAndTheNextBoxIsAnother()
    {
        ControllerMatiteColorate matite = null;
        AudioManager audio = null;
        // Both schemes use the same two pencil colours and differ only in the box colour, so
        // changing box changes the colour and reshuffles.
        Color[] colori = { Color.green, Color.yellow };
        Host.Build(() =>
        {
            Telecamera().transform.SetPositionAndRotation(new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            matite = new GameObject("Matite").AddComponent<ControllerMatiteColorate>();
            matite.raggioMatita = 0.5f;
            matite.coordinataMatitaSollevata = 1f;
            matite.velocitaLerpMatite = 1000f;
            (matite.suonoMischia, matite.suonoVittoria) = (Clip("mischia"), Clip("vittoria"));
            matite.suoniMatitaLasciata = new[] { Clip("lasciata") };
            matite.particelleVittoria = new GameObject("Vittoria").AddComponent<ParticleSystem>();
            var main = matite.particelleVittoria.main;
            main.playOnAwake = false;
            // Two schemes give CambiaScatola a different box to move to.
            matite.listaSchemi = new System.Collections.Generic.List<ControllerMatiteColorate.Schema>
            {
                new ControllerMatiteColorate.Schema { coloreScatola = Color.red, listaColori = colori },
                new ControllerMatiteColorate.Schema { coloreScatola = Color.blue, listaColori = colori },
            };
            matite.materialeScatola = Materiale();
            matite.coperchioBox = new GameObject("Coperchio");
            (matite.rotazioneBoxChiuso, matite.rotazioneBoxAperto) = (new GameObject("Chiuso").transform, new GameObject("Aperto").transform);
            // The lid's open rotation is -90 degrees about x and its closed rotation is the
            // identity. Opening and closing each take half a second.
            matite.rotazioneBoxAperto.rotation = Quaternion.Euler(-90f, 0f, 0f);
            (matite.tempoAperturaBox, matite.tempoChiusuraBox) = (0.5f, 0.5f);
            matite.curvaAnimazioneAperturaBox = matite.curvaAnimazioneChiusuraBox = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            matite.listaIncavi = new IncavoMatitaColorata[2];
            matite.listaMatiteColorate = new MatitaColorata[2];
            for (int i = 0; i < 2; i++)
            {
                var incavo = new GameObject("Incavo" + i).AddComponent<IncavoMatitaColorata>();
                // Slots at x = -1 and x = 1. Each pencil starts in the slot with its number, and
                // slot and pencil point at each other.
                incavo.transform.position = new Vector3(i * 2f - 1f, 0f, 0f);
                incavo.posizioneIncavo = i;
                var matita = new GameObject("Matita" + i).AddComponent<MatitaColorata>();
                matita.mesh = matita.gameObject.AddComponent<MeshRenderer>();
                matita.numeroMatita = i;
                matita.transform.position = incavo.transform.position;
                incavo.matitaDiAppartenenza = matita;
                matita.incavoDiAppartenenza = incavo;
                matite.listaIncavi[i] = incavo;
                matite.listaMatiteColorate[i] = matita;
            }
            var scatola = NuovoTouchable("Scatola", Vector3.zero, new Vector3(6f, 0.1f, 4f));
            scatola.eventi.onPress.AddListener(matite.OnPress);
            scatola.eventi.onKeep.AddListener(matite.OnKeep);
            scatola.eventi.onRelease.AddListener(matite.OnRelease);
        });
        // One second covers the shuffle and the lid opening: taps are allowed, at least the
        // shuffle sound has played and the lid is open.
        Host.StepSeconds(1f);
        Assert.True(matite.canTap && Suoni(audio) >= 1);
        Assert.True(Quaternion.Angle(matite.coperchioBox.transform.rotation, matite.rotazioneBoxAperto.rotation) < 0.1f);
        Color scatola = matite.materialeScatola.color;
        // Each pencil shows the colour at its own number.
        foreach (var matita in matite.listaMatiteColorate)
            Assert.Equal(colori[matita.numeroMatita], matita.mesh.material.color);
        // With two pencils, shuffling can only mean swapping them, so slot 0 now holds pencil 1.
        var inCima = matite.listaIncavi[0].matitaDiAppartenenza;
        Assert.Equal(1, inCima.numeroMatita);

        int suoni = Suoni(audio);
        Host.TouchDown(0, Schermo(-1f, 0f));
        Host.Step();
        // A pencil under the finger is lifted to y = 1 (coordinataMatitaSollevata) and follows the
        // finger, to (0, 1, 1) halfway.
        Host.TouchMove(0, Schermo(0f, 1f));
        Host.Step();
        Assert.True(inCima.transform.position == new Vector3(0f, 1f, 1f));
        Host.TouchMove(0, Schermo(1f, 0f));
        Host.Step();
        // No victory while the pencil is still held.
        Assert.False(matite.particelleVittoria.isPlaying);
        Host.TouchUp(0);
        // Dropping it on slot 1 swaps the pencils back into order. Two sounds follow (the drop and
        // the victory) and the victory particles start.
        Host.Step(3);

        Assert.Same(inCima, matite.listaIncavi[1].matitaDiAppartenenza);
        Assert.True(matite.listaIncavi[0].matitaDiAppartenenza.transform.position == new Vector3(-1f, 0f, 0f));
        Assert.True(matite.particelleVittoria.isPlaying && Suoni(audio) == suoni + 2);

        // Changing box closes the lid first, more than 10 degrees from open after 0.3 seconds. It
        // then comes back with another colour and a fresh shuffle that puts pencil 1 in slot 0
        // again.
        matite.CambiaScatola();
        Host.StepSeconds(0.3f);
        Assert.True(Quaternion.Angle(matite.coperchioBox.transform.rotation, matite.rotazioneBoxAperto.rotation) > 10f);
        Host.StepSeconds(1.5f);
        Assert.NotEqual(scatola, matite.materialeScatola.color);
        Assert.Equal(1, matite.listaIncavi[0].matitaDiAppartenenza.numeroMatita);
    }

    [Fact]
    public void MortarPestleBreaksTheGemToPowderPouredIntoTheVialThatStrokesShake()
    {
        ControllerMortaio mortaio = null;
        GemmaMortaio gemma = null;
        GameObject pezzo = null, pestello = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera().transform.SetPositionAndRotation(new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            mortaio = new GameObject("Mortaio").AddComponent<ControllerMortaio>();
            (mortaio.raggioMortaio, mortaio.altezzaPestello, mortaio.velocitaAlfa, mortaio.alfaPestelloAlzato) = (1f, 2f, 10f, 0.3f);
            // The pestle carries the tag that the gem checks in tagPestello.
            pestello = new GameObject("Pestello") { tag = "Pestello" };
            (mortaio.pestello, mortaio.meshPestello, mortaio.colliderPestello) = (pestello.transform, pestello.AddComponent<MeshRenderer>(), pestello.AddComponent<CapsuleCollider>());
            mortaio.meshPestello.material = Materiale();
            (mortaio.targetPestello, mortaio.centroPestello) = (new GameObject("Target").transform, new GameObject("Centro").transform);
            mortaio.suonoPestello = mortaio.gameObject.AddComponent<SuonoVariaConVelocita>();
            mortaio.suonoPestello.audioSource = mortaio.gameObject.AddComponent<AudioSource>();
            // An 8-by-8 pressing area lies flat under the top-down camera.
            var touchable = NuovoTouchable("TouchablePestello", Vector3.zero, new Vector3(8f, 1f, 8f));
            mortaio.touchablePestello = touchable.transform;
            touchable.eventi.onPress.AddListener(mortaio.OnPress);
            touchable.eventi.onKeep.AddListener(mortaio.OnKeep);
            touchable.eventi.onRelease.AddListener(mortaio.OnRelease);
            gemma = new GameObject("Gemma").AddComponent<GemmaMortaio>();
            (gemma.vitaIniziale, gemma.tagPestello, gemma.suonoRotto, gemma.myCollider) = (2, "Pestello", Clip("rotto"), gemma.gameObject.AddComponent<SphereCollider>());
            (gemma.isRiducibileInPolvere, gemma.raggioSpargimento, gemma.materialeDaColorarePolverina) = (true, 0.5f, Materiale());
            (pezzo = new GameObject("Pezzo")).transform.SetParent(gemma.transform);
            // The gem's one piece is expected to be hidden once the scene starts.
            gemma.figli = new[] { pezzo };
            mortaio.testSpawner = new GameObject("Spawner").AddComponent<SpawnerOggetti>();
            (mortaio.testSpawner.prefab = new GameObject("Polverina")).AddComponent<MeshRenderer>();
            (mortaio.testSpawner.container, mortaio.testSpawner.listaOggettiSpawnati) = (mortaio.testSpawner.transform, new System.Collections.Generic.List<GameObject>());
            // Two powder pieces are spawned for the gem.
            mortaio.testSpawnerNumeroPolvere = 2;
            (mortaio.studioMortaio, mortaio.studioBoccetta) = (new GameObject("StudioMortaio"), new GameObject("StudioBoccetta"));
            // The vial's scene starts hidden.
            mortaio.studioBoccetta.SetActive(false);
            (mortaio.containerPolverina, mortaio.posizioneVersaPolverine) = (new GameObject("InBoccetta").transform, new GameObject("Versa").transform);
            mortaio.scriptShakeAccelerometro = new GameObject("Boccetta").AddComponent<AccelerometroShake>();
            mortaio.movimentoSuonoBoccetta = mortaio.scriptShakeAccelerometro.gameObject.AddComponent<Muovi>();
            (mortaio.movimentoSuonoBoccetta.eventiAnimazione, mortaio.movimentoSuonoBoccetta.curva) = (new Muovi.EventoAnimazione[0], AnimationCurve.Linear(0f, 0f, 1f, 1f));
            // The vial's trigger sits at height 2 above the pressing area, so a touch at the
            // centre reaches the vial.
            NuovoTouchable("TriggerBoccetta", new Vector3(0f, 2f, 0f), Vector3.one).eventi.onKeep.AddListener(mortaio.OnKeepTriggerBoccetta);
        });
        Host.Step();
        Assert.False(pezzo.activeSelf);

        // A touch three units out is expected to hold the pestle at (1, 0, 0), on the mortar's
        // one-unit radius.
        Host.TouchDown(0, Schermo(3f, 0f));
        Host.Step(2);
        Assert.True(pestello.transform.position == new Vector3(1f, 0f, 0f));
        Host.TouchUp(0);
        // Ten frames after release, the pestle has risen to the height of 2 and faded to the
        // lifted alpha of 0.3.
        Host.Step(10);
        Assert.True(pestello.transform.position == new Vector3(1f, 2f, 0f));
        Assert.Equal(0.3f, mortaio.meshPestello.material.color.a, 3);

        // The gem has two lives. It survives the first hit, and the second breaks it: it hides,
        // shows its piece and plays one sound.
        Host.Collide(gemma.gameObject, pestello);
        Assert.True(gemma.gameObject.activeSelf);
        Host.Collide(gemma.gameObject, pestello);
        Assert.True(!gemma.gameObject.activeSelf && pezzo.activeSelf && Suoni(audio) == 1);
        GameObject polvere = mortaio.listaPolverine[0];
        // Breaking the gem brings out the first powder piece only, within 0.5 units of the gem and
        // sharing its material.
        Assert.True(polvere.activeSelf && !mortaio.listaPolverine[1].activeSelf);
        Assert.True(Vector3.Distance(polvere.transform.position, gemma.transform.position) <= 0.5f);
        Assert.Same(gemma.materialeDaColorarePolverina, polvere.GetComponent<MeshRenderer>().material);

        // Pouring switches to the vial stage and moves the powder into the vial.
        mortaio.PremiBottoneVersaPolverina();
        Host.Step();
        Assert.True(mortaio.isFaseBoccetta && mortaio.studioBoccetta.activeSelf && !mortaio.studioMortaio.activeSelf);
        Assert.Same(mortaio.containerPolverina, polvere.transform.parent);
        // A short finger stroke on the vial's trigger shakes it away from the origin.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(0.2f, 0f));
        Host.Step(2);
        Assert.NotEqual(Vector3.zero, mortaio.scriptShakeAccelerometro.transform.position);

        // Starting again goes back to the mortar stage and hides the powder.
        mortaio.PremiBottoneRicomincia();
        Assert.True(!mortaio.isFaseBoccetta && mortaio.studioMortaio.activeSelf && !polvere.activeSelf);
    }

    [Fact]
    public void PopcornCobComesUnderTheFingerItsKernelsPopAndAFullPotEndsTheLevel()
    {
        ControllerPannocchia controller = null;
        AudioManager audio = null;
        Touchable trigger = null;
        // -1 until the win/lose callback records the mode it reports.
        int vinto = -1;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            // The AudioManager's source as hooked here.
            audio.VachedilloXS = audio.gameObject.AddComponent<AudioSource>();
            new GameObject("Accelerometro").AddComponent<Accelerometro>().palle = new GameObject[0];
            new GameObject("CONTAINER GAMEPLAY");
            // The level asks for two details, and the score label shows them as "0/2".
            Stato.infoLivello = new Stato.InfoLivello { total_details_left = new[] { 2 } };
            // Stato and GameplayEventListeners are reached through their types, so the level info
            // and the win callback set here are shared state that outlives this test.
            GameplayEventListeners.instance.OnWinlose = modalita => vinto = modalita;
            controller = new GameObject("Popcorn").AddComponent<ControllerPannocchia>();
            controller.pannocchiaOriginale = new GameObject("Pannocchia");
            for (int i = 0; i < 2; i++)
            {
                var chicco = new GameObject("Chicco").AddComponent<ChiccoMais>();
                chicco.transform.SetParent(controller.pannocchiaOriginale.transform);
                chicco.sphereCollider = chicco.gameObject.AddComponent<SphereCollider>();
                chicco.popCornSpriteRenderer = (chicco.popCorn = new GameObject("PopCorn")).AddComponent<SpriteRenderer>();
                // Three 4-by-4 sprites per kernel for its popped look.
                chicco.spritePopCorn = Enumerable.Range(0, 3).Select(n => Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero)).ToArray();
            }
            // The cob collects its two kernels when the test calls this, after both are its
            // children.
            controller.pannocchiaOriginale.AddComponent<Pannocchia>().PrendiChicchiIniziali();
            controller.scrittaPunteggio = new GameObject("Punteggio").AddComponent<UnityEngine.UI.Text>();
            controller.touchableSfondo = controller.gameObject.AddComponent<Touchable>();
            trigger = NuovoTouchable("Trigger", Vector3.zero, new Vector3(4f, 4f, 1f));
            var script = controller.scriptTriggerPannocchia = trigger.gameObject.AddComponent<TriggerPannocchia>();
            (script.controllerPannocchia, script.suonoPopCorn, script.transformPannocchia) = (controller, new[] { Clip("pop") }, controller.containerPannocchie = new GameObject("Pannocchie").transform);
            // The popcorn row's start, end, direction and container all point to one transform.
            controller.posizioneIniziale = controller.posizioneFinale = controller.direzioneCreazione = controller.containerPopCorn = new GameObject("Fila").transform;
            (controller.spessoreChicco, controller.prefabPopCorn, controller.fumo, controller.chiccoScoppiato) = (1f, new GameObject("PopCornFila"), new GameObject("Fumo"), new GameObject("Scoppiato"));
            trigger.eventi.onPress.AddListener(controller.EntraTrigger);
            trigger.eventi.onKeep.AddListener(controller.MuoviTrigger);
        });
        // 3.5 seconds for the first cob to come in and allow taps.
        Host.StepSeconds(3.5f);
        Assert.True(controller.canTap && controller.scrittaPunteggio.text == "0/2");

        // A touch at (1, 0) shows the active cob and brings its container to x = 1. Each kernel
        // shows one of its three popcorn sprites.
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step(2);
        Assert.True(controller.scriptPannocchiaAttiva.gameObject.activeSelf);
        Assert.Equal(1f, controller.containerPannocchie.position.x, 3);
        var chicchi = controller.scriptPannocchiaAttiva.GetComponentsInChildren<ChiccoMais>();
        Assert.Contains(chicchi[0].popCornSpriteRenderer.sprite, chicchi[0].spritePopCorn);

        // Each kernel meeting the trigger pops. Two pops fill the two-detail goal: "2/2", two
        // sounds, the win callback with the current mode, and the original cob is active again.
        foreach (var chicco in chicchi) Host.Trigger(chicco.gameObject, trigger.gameObject);
        Assert.True(controller.scrittaPunteggio.text == "2/2" && Suoni(audio) == 2);
        Assert.True(vinto == Stato.modalitaCorrente && controller.pannocchiaOriginale.activeSelf);
        // The level is over: the next cob comes but takes no taps.
        Host.StepSeconds(3.5f);
        Assert.False(controller.canTap);
    }

    [Fact]
    public void ScreenProtectorFingerPushesTheBubbleAndTheFilmPeelsOffOnlyAfterALongPull()
    {
        ControllerPellicola pellicola = null;
        GameObject bolla = null, bottone = null, applica = null;
        TransizionePellicola transizione = null;
        AudioManager audio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            pellicola = new GameObject("Pellicola").AddComponent<ControllerPellicola>();
            (pellicola.velocitaLerpSegueDito, pellicola.velocitaMovimentoBolle, pellicola.sogliaSwipe, pellicola.velocitaRitorno, pellicola.velocitaPeelOff) = (100f, 1f, 500f, 2f, 2f);
            // Both the return and the peel-off move along a straight linear curve.
            pellicola.curvaAnimazioneRitorno = pellicola.curvaAnimazionePeelOff = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            Transform Punto(string nome, float x, float y) { var t = new GameObject(nome).transform; t.position = new Vector3(x, y, 0f); return t; }
            (pellicola.parteStaccata, pellicola.posizioneInizialeStaccata, pellicola.posizioneArrivoPeelOff) = (Punto("Staccata", 0f, 0f), Punto("Iniziale", 0f, 0f), Punto("PeelOff", 10f, 0f));
            (pellicola.limiteAlto, pellicola.limiteBasso) = (Punto("Alto", 0f, 3f), Punto("Basso", 0f, -3f));
            (pellicola.coperchio, pellicola.posizioneCoperchioChiuso, pellicola.rotazioneCoperchioChiuso) = (Punto("Coperchio", 0f, -6f), Punto("Chiuso", 0f, -6f), Punto("RotazioneChiuso", 0f, 0f));
            (pellicola.posizioneCoperchioAperto = Punto("Aperto", 0f, -4f)).rotation = Quaternion.Euler(-90f, 0f, 0f);
            (pellicola.containerScatola, pellicola.posizioneScatolaEsce, pellicola.posizioneScatolaEntra) = (Punto("Scatola", 0f, -6f), Punto("Esce", 10f, -6f), Punto("Entra", -10f, -6f));
            // Two phone models, each with its own new mesh and shadow mesh, so switching model can
            // be checked by reference.
            pellicola.modelli = new[] { ControllerPellicola.TipoSmartphone.iPhone6, ControllerPellicola.TipoSmartphone.iPhoneX }.Select(t => new ControllerPellicola.ModelloSmartphone { tipoSmartphone = t, mesh = new Mesh(), ombra = new Mesh() }).ToArray();
            (pellicola.meshSmartphone, pellicola.meshOmbra) = (new GameObject("Smartphone").AddComponent<MeshFilter>(), new GameObject("Ombra").AddComponent<MeshFilter>());
            (pellicola.bottoneIphone6, pellicola.suonoScatolaAperta, pellicola.suonoScatolaChiusa) = (new GameObject("BottoneHome"), Clip("aperta"), Clip("chiusa"));
            bottone = new GameObject("CambiaSmartphone");
            bottone.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(pellicola.CambiaSmartphone);
            bolla = new GameObject("Bolla");
            // The bubble starts just right of centre, at x = 0.2 and z = -0.6.
            bolla.transform.position = new Vector3(0.2f, 0f, -0.6f);
            bolla.AddComponent<SphereCollider>();
            pellicola.bollePellicola = new[] { bolla.AddComponent<BollaPellicola>() };
            // The 3-by-8 bubble area only reacts to held touches.
            NuovoTouchable("Bolle", Vector3.zero, new Vector3(3f, 8f, 1f)).eventi.onKeep.AddListener(pellicola.OnKeepTriggerBolle);
            // The film's corner at (2, 2) takes press, keep and release for peeling.
            var angolo = NuovoTouchable("Angolo", new Vector3(2f, 2f, 0f), Vector3.one);
            angolo.eventi.onPress.AddListener(pellicola.OnPressTriggerAngolo);
            angolo.eventi.onKeep.AddListener(pellicola.OnKeepTriggerAngolo);
            angolo.eventi.onRelease.AddListener(pellicola.OnReleaseTriggerAngolo);
            // The film's bubble, whose button applies the film with a sideways slide.
            transizione = new GameObject("TransizionePellicola").AddComponent<TransizionePellicola>();
            (transizione.bollaPellicola = new GameObject("Film").transform).localPosition = new Vector3(0.5f, 0f, 2f);
            (transizione.materialePellicola, transizione.suono, transizione.TEMPO_TRANSIZIONE) = (Materiale(), Clip("film"), 0.5f);
            var bollaFilm = new GameObject("BollaFilm1").AddComponent<BollaPellicola>();
            bollaFilm.transizione = transizione;
            transizione.bolle = new System.Collections.Generic.List<BollaPellicola> { bollaFilm };
            for (int i = 0; i < 2; i++) new GameObject("Sprite" + i).AddComponent<SpriteRenderer>().transform.SetParent(bollaFilm.transform);
            applica = new GameObject("Applica");
            // The apply button shows the film's bubble, which slides the film into place.
            applica.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(bollaFilm.Appari);
        });
        // Held at the centre for 30 frames, the finger pushes the bubble to an x between 0.5 and 1
        // without changing its depth.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step(30);
        Host.TouchUp(0);
        Assert.InRange(bolla.transform.position.x, 0.5f, 1f);
        Assert.Equal(-0.6f, bolla.transform.position.z, 3);

        // Each pull grabs the corner at (2, 2) with finger id 1, then moves it to (x, y) over two
        // frames.
        void Tira(float x, float y) { Host.TouchDown(1, Schermo(2f, 2f)); Host.Step(); Host.TouchMove(1, Schermo(x, y)); Host.Step(2); }
        // Pulling up to y = 5 holds the detached part at y = 3, the upper limit.
        Tira(2f, 5f);
        Assert.True(pellicola.parteStaccata.position == new Vector3(2f, 3f, 0f));
        Host.TouchUp(1);
        // That pull covers 300 pixels on screen, and the controller lets the film fall back to the
        // start within one second.
        Host.StepSeconds(1f);
        Assert.True(pellicola.parteStaccata.position == Vector3.zero);

        // A pull six units to the left covers 600 pixels, past the sogliaSwipe of 500. The film
        // peels off to (10, 0, 0), and the box lid opens to (0, -4, 0) with one sound.
        Tira(-4f, 2f);
        Host.TouchUp(1);
        Host.StepSeconds(1f);
        Assert.True(pellicola.parteStaccata.position == new Vector3(10f, 0f, 0f));
        Assert.True(pellicola.coperchio.position == new Vector3(0f, -4f, 0f) && Suoni(audio) == 1);

        // Changing phone closes the lid, back to (0, -6, 0) with no rotation, within 0.6 seconds.
        Host.Click(bottone);
        Host.StepSeconds(0.6f);
        Assert.True(pellicola.coperchio.position == new Vector3(0f, -6f, 0f) && pellicola.coperchio.rotation == Quaternion.identity);
        // 1.5 seconds later the second model's mesh is shown and the home button hidden. The film
        // and box are back, the lid is open again and three box sounds have played.
        Host.StepSeconds(1.5f);
        Assert.Same(pellicola.modelli[1].mesh, pellicola.meshSmartphone.sharedMesh);
        Assert.False(pellicola.bottoneIphone6.activeSelf);
        Assert.True(pellicola.parteStaccata.position == Vector3.zero && pellicola.containerScatola.position == new Vector3(0f, -6f, 0f));
        Assert.True(pellicola.coperchio.position == new Vector3(0f, -4f, 0f) && Suoni(audio) == 3);

        // The film slides sideways to its stop and keeps its depth.
        Host.Click(applica);
        // Within one second the film slides sideways from local x = 0.5 to x = -1, and keeps z =
        // 2.
        Host.StepSeconds(1f);
        Assert.True(Vector3.Distance(new Vector3(-1f, 0f, 2f), transizione.bollaPellicola.localPosition) < 0.01f);
    }
}
