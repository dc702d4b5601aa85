/*
 * Runs scenario tests for a set of touch toys, from sequins and a singing bowl to a bento box and
 * a paint sheet. Each Fact builds its scene inside Host.Build, wires the events of Touchable
 * components to the toy's handlers, and then drives simulated touches, triggers and time through
 * Host while asserting on transforms, component fields and sound counts. The static helpers place
 * objects, turn world offsets into screen points and total the one-shot sounds played on the
 * AudioManager channels. The order each test keeps is build, step so that start-up code runs,
 * fetch the audio channels, and only then touch, so the sound counts start from the built scene.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The class has no fields. Each Fact keeps its scene in locals that the Host.Build lambda assigns,
/// which is why the objects the asserts need are declared null before Build and only read after it.
/// </summary>
public class ToysPart6Tests : TestBase
{
    /// <summary>
    /// Turns a world offset in units into a screen point: 500 pixels plus 100 per unit on each
    /// axis, so Schermo(-1, 0.5) is (400, 550). The asserts that follow touches rely on this
    /// mapping; for example, a touch at Schermo(1, 1) is expected to put the pencil at world (1, 1,
    /// 0).
    /// </summary>
    static Vector2 Schermo(float x, float y) => new Vector2(500f + x * 100f, 500f + y * 100f);

    /// <summary>
    /// Builds a touch target: the box collider of the given size goes on first and the Touchable
    /// after it. Sizes with a thin z, such as 0.1, make flat surfaces facing the camera.
    /// </summary>
    static Touchable NuovoTouchable(string nome, Vector3 posizione, Vector3 dimensioni)
    {
        var go = new GameObject(nome);
        go.transform.position = posizione;
        go.AddComponent<BoxCollider>().size = dimensioni;
        return go.AddComponent<Touchable>();
    }

    /// <summary>
    /// A GameObject always has a Transform and cannot take a second one, so for T = Transform the
    /// existing one is returned. The cast goes through Component because T cannot be cast straight
    /// from Transform. The default position is Vector3.zero.
    /// </summary>
    static T Nuovo<T>(string nome, Vector3 posizione = default) where T : Component
    {
        var go = new GameObject(nome);
        go.transform.position = posizione;
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    /// <summary>
    /// Compares positions by Euclidean distance with a tolerance of 0.001 units and reports both
    /// vectors on failure.
    /// </summary>
    static void Vicino(Vector3 atteso, Vector3 reale) => Assert.True(Vector3.Distance(atteso, reale) < 1e-3f, $"{atteso} != {reale}");

    /// <summary>
    /// Creates a fresh AudioManager and returns the AudioSources under it, which are the channels
    /// the toys' sounds are counted on. Each call makes another manager, so tests that call it
    /// inside Build later look it up with FindObjectOfType.
    /// </summary>
    static AudioSource[] Audio()
    {
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        return audio.GetComponentsInChildren<AudioSource>();
    }

    /// <summary>
    /// Adds up the one-shots on every channel, so the asserts check a total and do not depend on
    /// which channel played. With two channels holding 1 and 2 one-shots, the result is 3.
    /// </summary>
    static int Suoni(AudioSource[] canali)
    {
        int n = 0;
        foreach (var canale in canali) n += Host.OneShots(canale);
        return n;
    }

    /// <summary>
    /// Scenario: the sequin grid is laid out on start, a downward stroke moves the sequin marker,
    /// and the sequin the marker leaves is flipped to the down orientation with one sound.
    /// </summary>
    [Fact]
    public void SequinsAreLaidOutAndAStrokeDownFlipsTheSequinItLeaves()
    {
        Sequin sequin = null;
        AudioSource[] canali;
        Host.Build(() =>
        {
            Telecamera();
            // The template sequin is a root holding GestitoreSequin and one child face with a
            // trigger sphere and a renderer. The asserts later reach that face as GetChild(0) and
            // its colour through GetComponentInChildren<MeshRenderer>.
            var prefab = new GameObject("PrefabSequin");
            prefab.AddComponent<GestitoreSequin>();
            var faccia = new GameObject("Faccia");
            faccia.transform.SetParent(prefab.transform, false);
            faccia.AddComponent<SphereCollider>().isTrigger = true;
            faccia.AddComponent<MeshRenderer>();
            // The template is parked at (50, 50), away from the 4 x 4 fabric around the origin
            // that the test touches.
            prefab.transform.position = new Vector3(50f, 50f, 0f);

            sequin = Nuovo<Sequin>("Sequin");
            // The marker's own trigger sphere is the object that Host.Trigger later pairs with a
            // sequin's face.
            sequin.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            sequin.prefabSequin = prefab;
            sequin.listaSequinToccati = new List<Transform>();
            sequin.myTrans = sequin.transform;
            sequin.direzioneOrientatoInBasso = Nuovo<Transform>("Basso");
            // The "down" reference is turned 180 degrees about z, and that is the local z angle
            // the touched sequin is expected to end on after the downward stroke.
            sequin.direzioneOrientatoInBasso.rotation = Quaternion.Euler(0f, 0f, 180f);
            sequin.direzioneOrientatoInAlto = Nuovo<Transform>("Alto");
            // The corners (-1, 1) and (1, -1) bound the 2 x 2 rectangle the grid fills. The first
            // sequin is expected at the top-left corner.
            sequin.angoloAltoSx = Nuovo<Transform>("AltoSx", new Vector3(-1f, 1f, 0f));
            sequin.angoloBassoDx = Nuovo<Transform>("BassoDx", new Vector3(1f, -1f, 0f));
            sequin.containerSequin = Nuovo<Transform>("Container");
            // With a single colour to choose from, every sequin must come out red, which the
            // assert on the first one checks.
            sequin.coloriCausali = new[] { Color.red };
            sequin.materialeSequin = new Material((Shader)null);
            var riflessoPadre = Nuovo<GestitoreSequin>("RiflessoPadre");
            sequin.riflessoSprite = new GameObject("Riflesso").AddComponent<SpriteRenderer>();
            sequin.riflesso = sequin.riflessoSprite.transform;
            sequin.riflesso.SetParent(riflessoPadre.transform, false);
            // A ten-sample mono clip is enough here, because the sound is only counted as a
            // one-shot.
            sequin.suonoSequin = AudioClip.Create("sequin", 10, 1, 44100, false);

            // The fabric sits at z 1 behind the sequins and covers them. Press, keep and release
            // are wired to OnPress, Tocca and FinisciTratto, so Tocca runs on every step the
            // finger stays down.
            var touchable = NuovoTouchable("Tessuto", new Vector3(0f, 0f, 1f), new Vector3(4f, 4f, 0.1f));
            touchable.eventi.onPress.AddListener(sequin.OnPress);
            touchable.eventi.onKeep.AddListener(sequin.Tocca);
            touchable.eventi.onRelease.AddListener(sequin.FinisciTratto);
        });
        Host.Step();
        // The channels are taken after the first step, so the one sound asserted at the end comes
        // from the stroke.
        canali = Audio();

        // Rows and columns one unit apart across the 2 x 2 rectangle: 3 x 3 sequins, in a colour of coloriCausali.
        Assert.Equal(9, sequin.containerSequin.childCount);
        var primo = sequin.containerSequin.GetChild(0);
        Vicino(new Vector3(-1f, 1f, 0f), primo.position);
        Assert.Equal(Color.red, primo.GetComponentInChildren<MeshRenderer>().material.color);

        // The touch at Schermo(-1, 0.5), which is pixel (400, 550), must bring the marker to world
        // (-1, 0.5, 0). It stays in the z 0 plane of the sequins, not on the fabric at z 1.
        Host.TouchDown(0, Schermo(-1f, 0.5f));
        Host.Step();
        Vicino(new Vector3(-1f, 0.5f, 0f), sequin.transform.position);
        // Dragging to Schermo(-1, -0.5) makes the stroke run downward, and after two steps the
        // marker's y has reached -0.5.
        Host.TouchMove(0, Schermo(-1f, -0.5f));
        Host.Step(2);
        Assert.Equal(-0.5f, sequin.transform.position.y, 3);

        var faccia = primo.GetChild(0).gameObject;
        // The trigger between the marker and the first sequin's face must record the sequin's
        // root, primo, once, not the face object.
        Host.Trigger(sequin.gameObject, faccia);
        Assert.Same(primo, Assert.Single(sequin.listaSequinToccati));
        // The marker leaves the face and the finger lifts. Ninety steps later the flip has settled
        // at 180 degrees, and exactly one sound has played.
        Host.Trigger(sequin.gameObject, faccia, "Exit");
        Host.TouchUp(0);
        Host.Step(90);
        Assert.Equal(180f, primo.localEulerAngles.z, 1);
        Assert.Equal(1, Suoni(canali));
    }

    // An orthographic camera 10 units above the origin looking down: screen x is world x, screen y is world z.
    static Camera TelecameraDallAlto()
    {
        var camera = Telecamera();
        // Euler(90, 0, 0) turns the camera's forward axis from +z to -y, so it looks straight down
        // on the x-z plane.
        camera.transform.position = new Vector3(0f, 10f, 0f);
        camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        return camera;
    }

    /// <summary>
    /// The layer is set in the initializer, before the collider exists. Callers that pass no layer
    /// get layer 0.
    /// </summary>
    static GameObject Collisore(string nome, Vector3 posizione, Vector3 dimensioni, int layer = 0)
    {
        var go = new GameObject(nome) { layer = layer };
        go.transform.position = posizione;
        go.AddComponent<BoxCollider>().size = dimensioni;
        return go;
    }

    /// <summary>
    /// Mono at 44100 Hz, with ten samples by default. The duck and soap test asks for 44100
    /// samples, and the zipper test asks for 441000, so that their isPlaying checks see clips
    /// lasting one second and ten seconds.
    /// </summary>
    static AudioClip Clip(string nome, int campioni = 10) => AudioClip.Create(nome, campioni, 1, 44100, false);

    /// <summary>
    /// Scenario: a touch on the rim strikes the bowl, dragging round the rim moves the mallet and
    /// adds up the sweep angle, and lifting ends the contact.
    /// </summary>
    [Fact]
    public void SingingBowlRingsOnTheRimAndTheMalletFollowsTheFingerRound()
    {
        SingingBowl ciotola = null;
        Host.Build(() =>
        {
            var camera = TelecameraDallAlto();
            // GameManager must exist because the test reads GameManager.Instance.ripro after the
            // first touch.
            new GameObject("HandTracker").AddComponent<HandTracker>();
            new GameObject("GameManager").AddComponent<GameManager>();
            // The bowl is a flat 2 x 2 box on layer 8 at the origin, and the floor is a wide box
            // on layer 9 one unit below it.
            Collisore("Ciotola", Vector3.zero, new Vector3(2f, 0.2f, 2f), 8);
            Collisore("Pavimento", new Vector3(0f, -1f, 0f), new Vector3(20f, 0.1f, 20f), 9);
            ciotola = Nuovo<SingingBowl>("SingingBowl");
            ciotola.teleCamera = camera;
            // 1 << 8 is 256 and selects only the bowl's layer. 1 << 9 is 512 and selects only the
            // floor's.
            ciotola.layerMask = 1 << 8;
            ciotola.layerMask2 = 1 << 9;
            // The pointer and the collider start at (0, 0, -0.5), which is the near edge of the
            // rim. Under the top-down camera that point is the first touch, Schermo(0, -0.5).
            ciotola.puntatore = Nuovo<Transform>("Puntatore", new Vector3(0f, 0f, -0.5f));
            ciotola.collisore = Nuovo<Transform>("Collisore", new Vector3(0f, 0f, -0.5f));
            ciotola.mazza = Nuovo<Transform>("Mazza");
            ciotola.pernoCamera = Nuovo<Transform>("Perno");
            ciotola.lerpSpeed = 10f;
            ciotola.suono = ciotola.gameObject.AddComponent<AudioSource>();
            // The tone source starts silent. The later assert that its volume passes 0.5 therefore
            // shows the sweep raised it toward volume 1.
            ciotola.suono.volume = 0f;
            ciotola.volume = 1f;
            ciotola.volumeLerpSpeed = 5f;
            ciotola.velocitaFadeOutVolume = 1f;
            ciotola.suonoDong = new GameObject("Dong").AddComponent<AudioSource>();
            ciotola.suonoDongClip = Clip("dong");
        });

        // The press on the rim sets toccato, starts the dong source and sets the game manager's
        // ripro flag.
        Host.TouchDown(0, Schermo(0f, -0.5f));
        Host.Step();
        Assert.True(ciotola.toccato);
        Assert.True(ciotola.suonoDong.isPlaying);
        Assert.True(GameManager.Instance.ripro);

        // Sliding to Schermo(1, -0.5) follows the rim. After 60 steps the collider has reached x
        // 1, and the sweep angle lies between -70 and -60.
        Host.TouchMove(0, Schermo(1f, -0.5f));
        Host.Step(60);
        Assert.Equal(1f, ciotola.collisore.position.x, 2);
        Assert.InRange(ciotola.angolo, -70f, -60f);

        // Round the rim past the far side: the sweep adds up, the mallet flips at half a turn and the tone swells.
        Host.TouchMove(0, Schermo(1f, 0.5f));
        Host.Step(30);
        Host.TouchMove(0, Schermo(-1f, 0.5f));
        Host.Step(30);
        // Past half a turn, the mallet's local y rotation reads 180 degrees.
        Assert.Equal(180f, ciotola.mazza.localEulerAngles.y, 1);
        Assert.InRange(ciotola.angolo, -64f, -40f);
        Assert.True(ciotola.suono.volume > 0.5f, ciotola.suono.volume.ToString());
        // The lift is checked after one step, when toccato has cleared.
        Host.TouchUp(0);
        Host.Step();
        Assert.False(ciotola.toccato);
    }

    /// <summary>
    /// Scenario: a press puts the pencil on the sheet with a hit sound, a drag eases the pencil
    /// toward the finger, and the lift puts it at the finger's last point.
    /// </summary>
    [Fact]
    public void SketchPencilFollowsTheDragAndEndsWhereTheFingerLifts()
    {
        SketchController sketch = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("GameManager").AddComponent<GameManager>();
            sketch = Nuovo<SketchController>("Sketch");
            sketch.matita = Nuovo<Transform>("Matita");
            sketch.scia = sketch.matita.gameObject.AddComponent<TrailRenderer>();
            sketch.velocitaLerp = 10f;
            sketch.suoniHit = new[] { Clip("hit") };
            // With no drag sounds to pick from, the hit sound is the only one-shot the counts can
            // see.
            sketch.suoniTrascinamento = new AudioClip[0];
            // The 8 x 8 sheet at the origin gives the four handlers their press, drag start, drag
            // and release events.
            var foglio = NuovoTouchable("Foglio", Vector3.zero, new Vector3(8f, 8f, 0.1f));
            foglio.eventi.onPress.AddListener(sketch.OnPress);
            foglio.eventi.onBeginDrag.AddListener(sketch.OnBeginDrag);
            foglio.eventi.onDrag.AddListener(sketch.OnDrag);
            foglio.eventi.onRelease.AddListener(sketch.OnRelease);
        });
        var canali = Audio();

        // Pressing at Schermo(1, 1) must move the pencil to (1, 1, 0) at once, flag ripro and play
        // one hit.
        Host.TouchDown(0, Schermo(1f, 1f));
        Host.Step();
        Vicino(new Vector3(1f, 1f, 0f), sketch.matita.position);
        Assert.True(GameManager.Instance.ripro);
        Assert.Equal(1, Suoni(canali));

        // One step after moving to Schermo(2, 1), the pencil's x lies strictly between 1 and 2. It
        // eases toward the finger rather than jumping, with velocitaLerp at 10.
        Host.TouchMove(0, Schermo(2f, 1f));
        Host.Step();
        Assert.InRange(sketch.matita.position.x, 1.01f, 1.99f);
        // On lift the pencil must stand at the finger's last point, (2, 1, 0), after a single
        // step.
        Host.TouchUp(0);
        Host.Step();
        Vicino(new Vector3(2f, 1f, 0f), sketch.matita.position);
    }

    /// <summary>
    /// Scenario: holding a finger on the slime pushes a vertex in, and after the lift the vertex
    /// springs most of the way back.
    /// </summary>
    [Fact]
    public void SlimeDentsUnderTheFingerAndSpringsBack()
    {
        Slime slime = null;
        Mesh mesh = null;
        Host.Build(() =>
        {
            Telecamera();
            var corpo = NuovoTouchable("Slime", Vector3.zero, new Vector3(4f, 4f, 0.1f));
            mesh = corpo.gameObject.AddComponent<MeshFilter>().mesh;
            // Three vertices are enough for the test. Vertex 0 is at the origin, right under the
            // touch at Schermo(0, 0).
            mesh.vertices = new[] { Vector3.zero, new Vector3(2f, 0f, 0f), new Vector3(0f, 2f, 0f) };
            var deformer = corpo.gameObject.AddComponent<MeshDeformer>();
            var input = corpo.gameObject.AddComponent<MeshDeformerInput>();
            corpo.eventi.onKeep.AddListener(input.OnKeep);
            slime = corpo.gameObject.AddComponent<Slime>();
            slime.scriptMeshDeformer = deformer;
            slime.scriptMeshDeformerInput = input;
            slime.meshRenderer = corpo.gameObject.AddComponent<MeshRenderer>();
            slime.numeroSlime = 1;
            // The settings for one slime material. After the first step the deformer's force must
            // read 20, copied from this entry.
            slime.materiali = new[] { new Slime.MaterialeSlime { materiale = new Material((Shader)null), force = 20f, forceOffset = 0.1f, springForce = 20f, damping = 5f } };
        });
        Host.Step();
        Assert.Equal(20f, slime.scriptMeshDeformer.force);

        // Ten steps of holding at the origin must move vertex 0 along +z by more than 0.01. The
        // onKeep wiring feeds the deformer input on each of those steps.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step(10);
        float affondato = mesh.vertices[0].z;
        Assert.True(affondato > 0.01f, affondato.ToString());
        // After the lift and 180 steps, the remaining offset must be under a tenth of the depth
        // measured while held, so the spring and damping pull the vertex back.
        Host.TouchUp(0);
        Host.Step(180);
        Assert.True(Mathf.Abs(mesh.vertices[0].z) < affondato / 10f);
    }

    /// <summary>
    /// Scenario: a drag on the swipe area lays one ink stroke, the lift crumbles it away, and Undo
    /// shows its pieces again.
    /// </summary>
    [Fact]
    public void SmoothInkStrokeCrumblesOnReleaseAndUndoBringsItBack()
    {
        SmoothInk inchiostro = null;
        Host.Build(() =>
        {
            Telecamera();
            Audio();
            new GameObject("HandTracker").AddComponent<HandTracker>();
            new GameObject("GameManager").AddComponent<GameManager>();
            // The swipe area is on layer 8, the only layer in the ink's layerMask of 1 << 8.
            Collisore("SwipeArea", Vector3.zero, new Vector3(8f, 8f, 0.1f), 8);
            // The stroke template carries SgranaScia with its particle system and animation, plus
            // a child Punta. It is parked at (50, 50), away from the area touched.
            var tratto = new GameObject("Tratto");
            tratto.transform.position = new Vector3(50f, 50f, 0f);
            var sgrana = tratto.AddComponent<SgranaScia>();
            sgrana.animParticle = tratto.AddComponent<ParticleSystem>();
            sgrana.animTratto = tratto.AddComponent<Animation>();
            new GameObject("Punta").transform.SetParent(tratto.transform, false);
            inchiostro = Nuovo<SmoothInk>("SmoothInk");
            inchiostro.layerMask = 1 << 8;
            inchiostro.tocchiMassimi = 20;
            inchiostro.velocitaLerp = 10f;
            inchiostro.prefabTocco = tratto;
            inchiostro.prefabToccoMirror = new GameObject("Specchio");
            inchiostro.pennello = Nuovo<Transform>("Pennello");
            inchiostro.containerScie = Nuovo<Transform>("Scie");
            inchiostro.suoni = new[] { Clip("inchiostro") };
        });

        // A press and a drag of one unit must leave exactly one stroke under containerScie,
        // holding 7 children, and set ripro.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 0f));
        Host.Step(5);
        Assert.Equal(1, inchiostro.containerScie.childCount);
        var scia = inchiostro.containerScie.GetChild(0);
        Assert.Equal(7, scia.childCount);
        Assert.True(GameManager.Instance.ripro);

        // Ten steps after the lift, every child of the stroke is inactive while the stroke root
        // stays. GetComponentsInChildren(true) includes the inactive children, so none are
        // skipped.
        Host.TouchUp(0);
        Host.Step(10);
        Assert.All(scia.GetComponentsInChildren<Transform>(true), t => Assert.True(t == scia || !t.gameObject.activeSelf));
        // Undo must make every object in the stroke active again, the children included.
        inchiostro.Undo();
        Host.Step(10);
        Assert.All(scia.GetComponentsInChildren<Transform>(true), t => Assert.True(t.gameObject.activeSelf));
    }

    /// <summary>
    /// Scenario: the fireflies fill a grid on start, and sliding onto one plays one melody note,
    /// shows its circle and sets off a burst that reaches the grid's corner.
    /// </summary>
    [Fact]
    public void SoundFirefliesFillTheScreenAndOneSlidOntoPlaysANoteAndChainsItsBurst()
    {
        SoundFirefliesController controller = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            var firefly = new GameObject("Firefly");
            firefly.transform.position = new Vector3(50f, 50f, 0f);
            // Each firefly is 0.8 units wide, so neighbours one unit apart leave a 0.2-unit gap
            // between them.
            firefly.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
            firefly.AddComponent<Touchable>();
            var script = firefly.AddComponent<SoundFirefly>();
            script.particelle = firefly.AddComponent<ParticleSystem>();
            script.particelle_1 = new GameObject("P1").AddComponent<ParticleSystem>();
            script.particelle_2 = new GameObject("P2").AddComponent<ParticleSystem>();
            script.particelle_1.transform.SetParent(firefly.transform, false);
            script.particelle_2.transform.SetParent(firefly.transform, false);
            script.cerchio = new GameObject("Cerchio");
            script.cerchio.transform.SetParent(firefly.transform, false);
            // The circle starts hidden, and the asserts watch it turn on when the firefly is hit
            // and off again later.
            script.cerchio.SetActive(false);

            controller = Nuovo<SoundFirefliesController>("Controller");
            controller.telecamera = camera;
            controller.telecameraTrans = camera.transform;
            controller.container = Nuovo<Transform>("Container");
            controller.prefabFirefly = firefly;
            // Anchors at x -2 and 2, one unit apart, give the columns -2, -1, 0, 1 and 2.
            controller.ancoraSinistra = Nuovo<AncoraAiBordi>("Sinistra", new Vector3(-2f, 0f, 0f));
            controller.ancoraDestra = Nuovo<AncoraAiBordi>("Destra", new Vector3(2f, 0f, 0f));
            controller.spazioOrizzontale = 1f;
            controller.spazioVerticale = 2f;
            controller.tempoMinimoTraNote = 0.2f;
            controller.tempoTraNote = 0.1f;
            controller.volume = 1f;
            controller.colori = new[] { Color.white, Color.cyan };
            // The melody is one note, Mi, then a rest. Playing the note must move notaCorrente
            // from 0 to 1.
            controller.melodia = new Melodia { spartito = new List<Melodia.Note> { Melodia.Note.Mi, Melodia.Note.Pausa } };
            controller.note = new AudioClip[8];
            for (int i = 0; i < 8; i++) controller.note[i] = Clip("nota" + i);
            controller.listaAudioSources = new[] { controller.gameObject.AddComponent<AudioSource>() };
        });
        Host.Step();
        // 5 columns from x -2 to 2, 5 rows 2 apart across the 10 units of the screen's height.
        Assert.Equal(25, controller.container.childCount);
        // Grid cell (2, 2) is the middle of the 5 x 5 grid and must sit at the origin.
        var centrale = controller.PrendiFireflyInPosizione(2, 2);
        Vicino(Vector3.zero, centrale.transform.position);
        // The enter listeners go on the spawned fireflies after the first step, so only the copies
        // in the grid respond, not the template.
        foreach (var firefly in controller.fireflies) firefly.GetComponent<Touchable>().eventi.onEnter.AddListener(firefly.OnEnter);

        // Schermo(0.5, 1) lands in a gap: column 0 spans x -0.4 to 0.4, column 1 spans 0.6 to 1.4,
        // and the rows at y 0 and 2 leave y 1 uncovered. The press touches no firefly, and sliding
        // to the origin then enters the central one.
        Host.TouchDown(0, Schermo(0.5f, 1f));
        Host.Step();
        Host.TouchMove(0, Schermo(0f, 0f));
        Host.Step();
        // Entering the central firefly plays one note on the controller's single source and shows
        // its circle.
        Assert.Equal(1, Host.OneShots(controller.listaAudioSources[0]));
        Assert.True(centrale.cerchio.activeSelf);
        // Half a second later the burst has reached firefly (0, 0), whose particles are emitting,
        // and the central circle has hidden again.
        Host.StepSeconds(0.5f);
        Assert.True(controller.PrendiFireflyInPosizione(0, 0).particelle_1.particleCount > 0);
        Assert.False(centrale.cerchio.activeSelf);
        Assert.Equal(1, controller.notaCorrente);
    }

    /// <summary>
    /// Scenario: dragging the pointer over a pad raises that pad's speaker and sets its bar to half
    /// width, and moving off lets both fall back.
    /// </summary>
    [Fact]
    public void SynthPadUnderTheDraggedPointerTurnsItsSpeakerUpAndWidensItsBar()
    {
        Synth synth = null;
        Host.Build(() =>
        {
            TelecameraDallAlto();
            synth = Nuovo<Synth>("Synth");
            synth.speaker = new AudioSource[4];
            synth.rettangoli = new RectTransform[4];
            string[] pad = { "Cassa", "Snare", "Hat", "Basso" };
            for (int i = 0; i < 4; i++)
            {
                // The pads sit at x = i * 2 - 3, that is -3, -1, 1 and 3. Each is 1.5 x 1.5 and
                // tagged Synth.
                Collisore(pad[i], new Vector3(i * 2f - 3f, 0f, 0f), new Vector3(1.5f, 0.2f, 1.5f)).tag = "Synth";
                synth.speaker[i] = new GameObject("Speaker" + i).AddComponent<AudioSource>();
                synth.speaker[i].volume = 0f;
                synth.rettangoli[i] = new GameObject("Barra" + i).AddComponent<RectTransform>();
                // The bars start at zero width, and the speakers start silent.
                synth.rettangoli[i].localScale = new Vector3(0f, 1f, 1f);
            }
            // The pointer starts at (-3, 0.3, -3), in line with pad 0 but two and a quarter units
            // in front of it, above the pads' tops.
            synth.pointer = Nuovo<Transform>("Pointer", new Vector3(-3f, 0.3f, -3f));
            var trascina = synth.pointer.gameObject.AddComponent<Draggable>();
            // The table one unit below the pads takes the touches, and its events drive the
            // pointer's Draggable.
            var tavolo = NuovoTouchable("Tavolo", new Vector3(0f, -1f, 0f), new Vector3(20f, 0.1f, 20f));
            tavolo.eventi.onPress.AddListener(trascina.OnPress);
            tavolo.eventi.onKeep.AddListener(trascina.OnKeep);
            tavolo.eventi.onRelease.AddListener(trascina.OnRelease);
        });

        // Under the top-down camera, Schermo(-3, -3) is the pointer's spot and Schermo(-1, 0) is
        // the centre of pad 1.
        Host.TouchDown(0, Schermo(-3f, -3f));
        Host.Step();
        Host.TouchMove(0, Schermo(-1f, 0f));
        Host.Step(20);
        // With the pointer over pad 1, its speaker passes 0.9 and its bar is exactly 0.5 wide,
        // while pad 0's speaker stays silent.
        Assert.True(synth.speaker[1].volume > 0.9f);
        Assert.Equal(0.5f, synth.rettangoli[1].localScale.x);
        Assert.Equal(0f, synth.speaker[0].volume, 3);

        // Schermo(-1, -3) is outside pad 1, which spans z -0.75 to 0.75. After 60 steps that pad's
        // speaker is near silent and its bar is at zero.
        Host.TouchMove(0, Schermo(-1f, -3f));
        Host.Step(60);
        Assert.True(synth.speaker[1].volume < 0.01f);
        Assert.Equal(0f, synth.rettangoli[1].localScale.x);
    }

    /// <summary>
    /// Scenario: the lawn lays its rows on start, a shears trigger cuts the row it is over, and a
    /// drag cuts rows under the finger until the lawn regrows with fresh rows.
    /// </summary>
    [Fact]
    public void GrassCutLaysTheLawnTheShearsCutTheRowTheyAreOverAndTheMownLawnGrowsBack()
    {
        TagliaErba erba = null;
        GameObject cesoie = null;
        Host.Build(() =>
        {
            TelecameraDallAlto();
            var controller = new GameObject("Controller").AddComponent<ControllerPrato>();
            controller.mappaCameraAppono = new GameObject("Mappa").AddComponent<Camera>();
            controller.fineLivello = new GameObject("FineLivello");
            new GameObject("Scritta").transform.SetParent(controller.fineLivello.transform);
            new GameObject("Animazione").AddComponent<Animation>().transform.SetParent(controller.fineLivello.transform);
            // The row template carries a Rigidbody and a ConfigurableJoint, and the asserts read a
            // cut row as one whose joint is gone. It is parked at z 50, off the lawn.
            var fila = new GameObject("Fila");
            fila.transform.position = new Vector3(0f, 0f, 50f);
            fila.AddComponent<Rigidbody>();
            fila.AddComponent<ConfigurableJoint>();
            erba = Nuovo<TagliaErba>("Prato");
            erba.tag = "loto";
            erba.gameObject.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
            erba.prefab = fila;
            // A lawn of no map level: once mown it grows back in place.
            erba.gameObject.AddComponent<Prato>().enabled = false;
            erba.fili = new GameObject[3];
            // The lawn's surface, on the grass layer, a unit above the shears.
            var prato = Nuovo<Touchable>("Mesh", new Vector3(0f, 1f, 0f));
            prato.gameObject.layer = 17;
            var superficie = prato.gameObject.AddComponent<MeshCollider>();
            superficie.sharedMesh = new Mesh { vertices = new[] { new Vector3(-5f, 0f, -5f), new Vector3(5f, 0.1f, 5f) } };
            superficie.enabled = false;
            erba.mesh = prato.transform;
            erba.volumeMassimo = 1f;
            erba.posizioneCameraFinale = Nuovo<Transform>("CameraFinale");
            erba.posizioneCameraIniziale = Nuovo<Transform>("CameraIniziale");
            erba.telecamera = Camera.main.transform;
            erba.containerFili = Nuovo<Transform>("Tagliati");
            // The corners span z 2 to -1 with a one-unit gap between rows. The three rows are
            // asserted at z 0, 1 and 2.
            erba.angoloAltoSx = Nuovo<Transform>("AltoSx", new Vector3(-2f, 0f, 2f));
            erba.angoloBassoDx = Nuovo<Transform>("BassoDx", new Vector3(2f, 0f, -1f));
            erba.gapTraRighe = 1f;
            erba.particelleErba = new GameObject("Particelle").AddComponent<ParticleSystem>();
            erba.altoparlante = erba.gameObject.AddComponent<AudioSource>();
            erba.scrittaPunti = new GameObject("Punti").AddComponent<TextMesh>();
            erba.cesoie = Nuovo<Transform>("Lame", new Vector3(0f, 0f, 1f));
            new GameObject("Lama").AddComponent<Animation>().transform.SetParent(erba.cesoie, false);
            // The shears' Draggable and erba.Muovi both listen to onKeep on the lawn, so each held
            // step both moves the shears and lets the lawn check the row under them.
            var trascina = erba.cesoie.gameObject.AddComponent<Draggable>();
            prato.eventi.onPress.AddListener(trascina.OnPress);
            prato.eventi.onKeep.AddListener(trascina.OnKeep);
            prato.eventi.onKeep.AddListener(erba.Muovi);
            prato.eventi.onRelease.AddListener(trascina.OnRelease);
            // A separate trigger object at z 1 carries the Cesoie component, and Host.Trigger
            // pairs it with the lawn.
            cesoie = new GameObject("Cesoie");
            cesoie.transform.position = new Vector3(0f, 0f, 1f);
            cesoie.AddComponent<BoxCollider>().isTrigger = true;
            cesoie.AddComponent<Cesoie>();
        });
        // After one step the lawn is initialised, its three rows stand at z 0, 1 and 2, and its
        // surface collider is on.
        Host.Step();
        Assert.True(erba.inizializzato);
        Assert.Equal(new[] { 0f, 1f, 2f }, System.Array.ConvertAll(erba.fili, f => f.transform.position.z));
        Assert.True(erba.mesh.GetComponent<MeshCollider>().enabled);

        // The trigger at z 1 must cut row 1 alone. Row 1 loses its joint, row 0 keeps its joint,
        // and the grass particles loop.
        Host.Trigger(cesoie, erba.gameObject);
        Host.Step();
        Assert.Equal(1, erba.filiTagliati);
        Assert.Null(erba.fili[1].GetComponent<ConfigurableJoint>());
        Assert.NotNull(erba.fili[0].GetComponent<ConfigurableJoint>());
        Assert.True(erba.particelleErba.main.loop);
        // After 1.1 seconds the score text shows one point.
        Host.StepSeconds(1.1f);
        Assert.Equal("Punti totali: 1", erba.scrittaPunti.text);

        // Shears dragged under the lawn cut only the row they are over; with the last row cut the lawn grows back.
        Host.TouchDown(0, Schermo(0f, 1f));
        Host.Step();
        // The drag from Schermo(0, 1) to Schermo(0, 0) moves the shears over row 0 and cuts it,
        // making two cut rows. Row 2 is still jointed.
        Host.TouchMove(0, Schermo(0f, 0f));
        Host.Step(5);
        Assert.Equal(2, erba.filiTagliati);
        Assert.NotNull(erba.fili[2].GetComponent<ConfigurableJoint>());
        // The rows are copied before the last cut, because regrowth replaces the entries of
        // erba.fili.
        var tagliati = (GameObject[])erba.fili.Clone();
        Host.TouchMove(0, Schermo(0f, 2f));
        Host.Step();
        Host.TouchUp(0);
        Host.StepSeconds(0.1f);
        // `f == null` uses UnityEngine.Object equality, which is true for destroyed objects, so it
        // confirms the old rows were destroyed. The new rows have joints at z 0, 1 and 2, and the
        // cut count is back to 0.
        Assert.Equal(0, erba.filiTagliati);
        Assert.All(tagliati, f => Assert.True(f == null));
        Assert.All(erba.fili, f => Assert.NotNull(f.GetComponent<ConfigurableJoint>()));
        Assert.Equal(new[] { 0f, 1f, 2f }, System.Array.ConvertAll(erba.fili, f => f.transform.position.z));
    }

    /// <summary>
    /// Scenario: the rake and the first finger marker follow a drag with a sand sound, and a tap on
    /// the erase button brings in the wave without moving the rake.
    /// </summary>
    [Fact]
    public void ZenGardenRakeFollowsTheFingerAndTheEraseButtonSweepsTheWave()
    {
        ZenGarden giardino = null;
        SpriteRenderer onda = null;
        Host.Build(() =>
        {
            Telecamera();
            Audio();
            // The erase button is a 1 x 1 2D collider at (3, -4) on layer 8, matching
            // layerMaskBottoneCancellaOnda.
            var bottone = new GameObject("Cancella") { layer = 8 };
            bottone.transform.position = new Vector3(3f, -4f, 0f);
            bottone.AddComponent<BoxCollider2D>().size = Vector2.one;
            giardino = Nuovo<ZenGarden>("ZenGarden");
            giardino.rastrello = Nuovo<Transform>("Rastrello");
            giardino.struttura = Nuovo<Transform>("Struttura");
            onda = Nuovo<SpriteRenderer>("Onda");
            // The wave's 2D collider starts disabled.
            onda.gameObject.AddComponent<BoxCollider2D>().enabled = false;
            giardino.ondaTrans = onda.transform;
            giardino.ditaObj = new[] { Nuovo<Transform>("Dito1"), Nuovo<Transform>("Dito2") };
            giardino.layerMaskBottoneCancellaOnda = 1 << 8;
            giardino.ondaEntra = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            giardino.ondaEsci = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            giardino.tempoOndaEntra = 0.5f;
            giardino.prefabScia = new GameObject("Scia");
            giardino.suonoSabbia = Clip("sabbia");
        });
        // Audio() was called inside Build and its result was dropped, so the channels are fetched
        // here.
        var canali = Object.FindObjectOfType<AudioManager>().GetComponentsInChildren<AudioSource>();

        // Dragging from the origin to Schermo(1, 0.5) must put both the rake and finger marker 0
        // at (1, 0.5, 0), with one sand sound.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 0.5f));
        Host.Step();
        Vicino(new Vector3(1f, 0.5f, 0f), giardino.rastrello.position);
        Vicino(new Vector3(1f, 0.5f, 0f), giardino.ditaObj[0].position);
        Assert.Equal(1, Suoni(canali));
        Host.TouchUp(0);
        Host.Step();
        // On lift, finger marker 0 is hidden.
        Assert.False(giardino.ditaObj[0].gameObject.activeSelf);

        // Finger id 1 taps the button at (3, -4) and lifts. The sequence is then allowed 1.5
        // seconds with the 0.5-second entry curve.
        Host.TouchDown(1, Schermo(3f, -4f));
        Host.Step();
        Host.TouchUp(1);
        Host.StepSeconds(1.5f);
        // The sand sounds twice under the wave, which ends at full size in front of the sand.
        Assert.Equal(3, Suoni(canali));
        Vicino(Vector3.one, onda.transform.localScale);
        Vicino(new Vector3(0f, 0f, -3f), onda.transform.localPosition);
        // The rake stays where the drag left it.
        Vicino(new Vector3(1f, 0.5f, 0f), giardino.rastrello.position);
    }

    /// <summary>
    /// Scenario: squeezes flatten a sector of the tube only down to a limit and move the paste, and
    /// emptying every sector sounds and refills the tube.
    /// </summary>
    [Fact]
    public void ToothpasteSqueezedSectorsFlattenThePasteMovesAndTheEmptyTubeRefills()
    {
        Toothpaste tubo = null;
        Host.Build(() =>
        {
            Audio();
            tubo = Nuovo<Toothpaste>("Tubo");
            tubo.mesh = tubo.gameObject.AddComponent<SkinnedMeshRenderer>();
            // Three sectors, all starting at 0.
            tubo.settori = new float[3];
            tubo.velocitaSgonfio = 1f;
            tubo.gruppoDentifricio = Nuovo<Transform>("Pasta");
            tubo.suoni = new[] { Clip("spremi") };
        });
        Host.Step();

        var canali = Object.FindObjectOfType<AudioManager>().GetComponentsInChildren<AudioSource>();

        // Two squeezes of sector 1 bring blend shape 1 to -30 and move the paste to z = 0.03243279
        // * -12 + 5.954208, which is about 5.5650.
        tubo.PremiTubo(1);
        tubo.PremiTubo(1);
        Host.Step();
        Assert.Equal(-30f, tubo.mesh.GetBlendShapeWeight(1));
        Assert.Equal(0.03243279f * -12f + 5.954208f, tubo.gruppoDentifricio.position.z, 4);
        // A third squeeze leaves the weight at -30, the floor for the sector.
        tubo.PremiTubo(1);
        Assert.Equal(-30f, tubo.mesh.GetBlendShapeWeight(1));

        // Two squeezes empty a sector; once every sector is empty the tube sounds and refills.
        foreach (int settore in new[] { 0, 0, 2, 2 }) tubo.PremiTubo(settore);
        // The refill plays one sound at once and a second one within 0.6 seconds. Shape 1 then
        // reads 20, and the paste sits at 0.03243279 * -10 + 5.954208, about 5.6299.
        Assert.Equal(1, Suoni(canali));
        Host.StepSeconds(0.6f);
        Assert.Equal(2, Suoni(canali));
        Assert.Equal(20f, tubo.mesh.GetBlendShapeWeight(1));
        Assert.Equal(0.03243279f * -10f + 5.954208f, tubo.gruppoDentifricio.position.z, 4);
    }

    /// <summary>
    /// Scenario: squeezing the duck quacks, the soap bubbles only while it is held, and both scale
    /// back to one afterwards.
    /// </summary>
    [Fact]
    public void BathtubDuckQuacksAndPopsBackAndTheSoapBubblesWhileHeld()
    {
        VascaDaBagno vasca = null;
        Host.Build(() =>
        {
            Telecamera();
            vasca = Nuovo<VascaDaBagno>("Vasca");
            vasca.bolle = new GameObject("Bolle").AddComponent<ParticleSystem>();
            var main = vasca.bolle.main;
            // Without playOnAwake the bubbles are not already running, so isPlaying reflects the
            // soap being held.
            main.playOnAwake = false;
            vasca.audioPaperella = vasca.gameObject.AddComponent<AudioSource>();
            // The one-second clips, 44100 samples at 44100 Hz, are still playing a couple of steps
            // after they start.
            vasca.audioPaperella.clip = Clip("qua", 44100);
            vasca.audioSourceBolle = new GameObject("AudioBolle").AddComponent<AudioSource>();
            vasca.audioSourceBolle.clip = Clip("bolle", 44100);
            var paperella = NuovoTouchable("Paperella", new Vector3(-2f, 0f, 0f), Vector3.one);
            var saponetta = NuovoTouchable("Saponetta", new Vector3(2f, 0f, 0f), Vector3.one);
            vasca.paperella = paperella.transform;
            vasca.saponetta = saponetta.transform;
            paperella.eventi.onPress.AddListener(vasca.OnPressPaperella);
            paperella.eventi.onRelease.AddListener(vasca.OnReleasePaperella);
            saponetta.eventi.onPress.AddListener(vasca.OnPressSaponetta);
            saponetta.eventi.onRelease.AddListener(vasca.OnReleaseSaponetta);
        });

        // Quick squeezes: the duck quacks, the soap bubbles while held, and both go back to their size.
        Host.TouchDown(0, Schermo(-2f, 0f));
        Host.Step(2);
        Assert.True(vasca.audioPaperella.isPlaying);
        Host.TouchUp(0);
        Host.Step();

        // While the soap is held, both the bubble particles and their sound play. One step after
        // the lift, both have stopped.
        Host.TouchDown(1, Schermo(2f, 0f));
        Host.Step();
        Assert.True(vasca.bolle.isPlaying);
        Assert.True(vasca.audioSourceBolle.isPlaying);
        Host.TouchUp(1);
        Host.Step();
        Assert.False(vasca.bolle.isPlaying);
        Assert.False(vasca.audioSourceBolle.isPlaying);
        // After 1.6 seconds both toys' scales are back to one.
        Host.StepSeconds(1.6f);
        Vicino(Vector3.one, vasca.paperella.localScale);
        Vicino(Vector3.one, vasca.saponetta.localScale);
    }

    /// <summary>
    /// Scenario: the pendulum ticks once per swing, and the speed button steps through the allowed
    /// speeds, wrapping back to the first.
    /// </summary>
    [Fact]
    public void MetronomeTicksOnEachSwingAndTheButtonSpeedsThePendulumsUp()
    {
        PendoloController metronomo = null;
        Host.Build(() =>
        {
            Audio();
            metronomo = Nuovo<PendoloController>("Metronomo");
            metronomo.velocitaAmmesse = new[] { 1f, 2f, 4f };
            metronomo.suonoTick = Clip("tick");
            var pendolo = Nuovo<Pendolo>("Pendolo");
            pendolo.isPlaying = true;
            pendolo.angolo = 30f;
            pendolo.velocita = 1f;
            // The linear curve runs from -1 to 1, and the single event at half progress calls
            // metronomo.Suono, so each swing ticks once.
            pendolo.curva = AnimationCurve.Linear(0f, -1f, 1f, 1f);
            var tick = new EventoAnimazione { percentualeProgresso = 0.5f, evento = new UnityEngine.Events.UnityEvent() };
            tick.evento.AddListener(metronomo.Suono);
            pendolo.eventiAnimazione = new[] { tick };
            metronomo.pendoli = new[] { pendolo };
        });
        // At speed 1, 2.05 seconds hold two ticks.
        var canali = Object.FindObjectOfType<AudioManager>().GetComponentsInChildren<AudioSource>();
        Host.StepSeconds(2.05f);
        Assert.Equal(2, Suoni(canali));

        // Two presses step the speed from 1 to 2 to 4. At speed 4 one second adds four ticks, so
        // the total goes from 2 to 6.
        metronomo.AumentaVelocita();
        metronomo.AumentaVelocita();
        Assert.Equal(4f, metronomo.pendoli[0].velocita);
        Host.StepSeconds(1f);
        Assert.Equal(6, Suoni(canali));
        // A third press goes past the last of the three speeds and wraps back to 1.
        metronomo.AumentaVelocita();
        Assert.Equal(1f, metronomo.pendoli[0].velocita);
    }

    /// <summary>
    /// Scenario: the bar plays its note at its own pitch, and in stone mode, left alone, the pitch
    /// drifts down.
    /// </summary>
    [Fact]
    public void XylophoneBarPlaysItsNoteAndGoesOutOfTuneInStoneModeWhenLeftAlone()
    {
        BottoneXilofono barra = null;
        Host.Build(() =>
        {
            Telecamera();
            Audio();
            // Stone mode is switched on, and that mode is the one in which the pitch falls.
            new GameObject("GameManager").AddComponent<GameManager>().isStoneMode = true;
            var touchable = NuovoTouchable("Barra", Vector3.zero, new Vector3(1f, 3f, 0.1f));
            barra = touchable.gameObject.AddComponent<BottoneXilofono>();
            barra.myCollider = touchable.gameObject.AddComponent<BoxCollider2D>();
            barra.pitch = 1.5f;
            barra.suono = Clip("do");
            touchable.eventi.onPress.AddListener(barra.Suona);
        });
        var canali = Object.FindObjectOfType<AudioManager>().GetComponentsInChildren<AudioSource>();

        // After the press, one sound has played and channel 0 carries the bar's pitch of 1.5. The
        // bar's own pitch is unchanged.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step(30);
        Assert.Equal(1, Suoni(canali));
        Assert.Equal(1.5f, canali[0].pitch);
        Assert.Equal(1.5f, barra.pitch);
        // Ten seconds after release the pitch is about 1.1155 (1.5 minus 0.3845), compared to two
        // decimal places.
        Host.TouchUp(0);
        Host.Step();
        Host.StepSeconds(10f);
        Assert.Equal(1.5f - 0.3845f, barra.pitch, 2);
    }

    /// <summary>
    /// Builds an Animation holding one legacy clip per (name, duration) pair. Each clip holds
    /// localPosition.x at 0 for durata seconds, so IsPlaying can be checked for that long. The
    /// Animation component only plays legacy clips.
    /// </summary>
    static Animation Animazione(GameObject go, params (string nome, float durata)[] clip)
    {
        var animazione = go.AddComponent<Animation>();
        foreach (var (nome, durata) in clip)
        {
            var c = new AnimationClip { legacy = true };
            c.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, 0f, durata, 0f));
            animazione.AddClip(c, nome);
        }
        return animazione;
    }

    /// <summary>
    /// Scenario: pressing the pull scores and runs it to its stop, and after release the zipper
    /// hides the pull, picks a colour and moves its lower limit for a new range.
    /// </summary>
    [Fact]
    public void ZipperPulledToItsStopScoresThenChangesRangeAndColourAndHidesThePull()
    {
        Zipper zip = null;
        Host.Build(() =>
        {
            Telecamera();
            var feedback = new GameObject("Feedback").AddComponent<EmissionFeedback>();
            feedback.particelle = feedback.gameObject.AddComponent<ParticleSystem>();
            var main = feedback.particelle.main;
            main.playOnAwake = false;
            zip = Nuovo<Zipper>("Zipper");
            // For the starting range of -2, which is halfway from -1.2 to -2.8, a linear map onto
            // -1 to -1.8 gives -1.4. Negated, that is the 1.4 asserted after the first step.
            zip.range = -2f;
            zip.colori = new[] { Color.red, Color.green };
            zip.materiale = new Material((Shader)null);
            zip.container = Nuovo<Transform>("Container");
            // CerniereToLimitDown is half a second long; CerniereCard, RitornaSopra and
            // RitornaSotto are 0.3 seconds each.
            zip.myAnimation = Animazione(zip.gameObject, ("CerniereToLimitDown", 0.5f), ("CerniereCard", 0.3f));
            zip.myAnimation2 = Animazione(new GameObject("Anim2"), ("RitornaSopra", 0.3f), ("RitornaSotto", 0.3f));
            var pull = NuovoTouchable("Pull", Vector3.zero, Vector3.one);
            zip.pirulino = pull.transform;
            zip.pirulinoAperto = Nuovo<Transform>("PullAperto");
            zip.catena = Nuovo<Transform>("Catena");
            zip.catenaSu = Nuovo<Transform>("CatenaSu");
            zip.catenaGiu = Nuovo<Transform>("CatenaGiu");
            zip.fineCatena = Nuovo<Transform>("FineCatena");
            zip.limiteGiu = Nuovo<Transform>("LimiteGiu");
            zip.altoparlante = zip.gameObject.AddComponent<AudioSource>();
            zip.altoparlante2 = new GameObject("Altoparlante2").AddComponent<AudioSource>();
            // A ten-second clip, so the isPlaying checks on the second speaker show whether
            // something stopped it.
            zip.altoparlante2.clip = Clip("zip", 441000);
            zip.scrittaPunti = new GameObject("Punti").AddComponent<TextMesh>();
            zip.velocitaGravita = 5f;
            zip.sogliaRumore = 1f;
            pull.eventi.onKeep.AddListener(zip.MuoviPull);
            pull.eventi.onRelease.AddListener(zip.LasciaPull);
            pull.eventi.onTap.AddListener(zip.ToccaPull);
        });
        Host.Step();
        Assert.Equal(1.4f, zip.limiteGiu.localPosition.x, 4);

        // ResetCerniera starts the second speaker and the RitornaSopra clip.
        zip.ResetCerniera();
        Assert.True(zip.altoparlante2.isPlaying);
        Assert.True(zip.myAnimation2.IsPlaying("RitornaSopra"));

        // Three steps of pressing the pull start the feedback particles, score 1, stop the second
        // speaker and start CerniereToLimitDown.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step(3);
        Assert.True(EmissionFeedback.Instance.particelle.isPlaying);
        Assert.Equal("1", zip.scrittaPunti.text);
        Assert.False(zip.altoparlante2.isPlaying);
        Assert.True(zip.myAnimation.IsPlaying("CerniereToLimitDown"));
        Host.Step(20);
        // Held on past the stop, the pull coasts to the end of its run and stays there.
        Assert.Equal(-1f, zip.pirulinoAperto.localPosition.y, 4);
        Assert.Equal(-1f, zip.container.localPosition.y, 4);
        // One step after the lift, the feedback particles have stopped.
        Host.TouchUp(0);
        Host.Step();
        Assert.False(EmissionFeedback.Instance.particelle.isPlaying);

        // After 2.6 seconds the pull is hidden, the material shows one of the two colours, and the
        // lower limit matches the mapping applied to the zipper's range as it now stands.
        Host.StepSeconds(2.6f);
        Assert.False(zip.pirulino.gameObject.activeSelf);
        Assert.Contains(zip.materiale.color, zip.colori);
        Assert.Equal(-(float)Utils.Maths.Remap(zip.range, -1.2f, -2.8f, -1f, -1.8f), zip.limiteGiu.localPosition.x, 4);
    }

    /// <summary>
    /// Scenario: the title shrinks away, the breath in and out drives the bubble and its
    /// background, and the music button mutes the sound.
    /// </summary>
    [Fact]
    public void BreathTitleLeavesTheBubbleBreathesInAndTheMusicButtonMutesIt()
    {
        Breath respiro = null;
        Host.Build(() =>
        {
            respiro = Nuovo<Breath>("Breath");
            respiro.bolla = Nuovo<Transform>("Bolla");
            respiro.bollaSfondo = Nuovo<Transform>("BollaSfondo");
            respiro.scrittaBreath = Nuovo<Transform>("Scritta");
            respiro.scrittaTransizione = Nuovo<Transform>("Titolo");
            respiro.curvaTransizione = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            respiro.myAudioSource = respiro.gameObject.AddComponent<AudioSource>();
            // The source starts muted. Ingrandisci must turn it back on.
            respiro.myAudioSource.mute = true;
            respiro.tempoRespiro = 1f;
            respiro.scalaFinaleBolla = 2f;
            respiro.scalaInizialeBollaSfondo = 1f;
            respiro.scalaFinaleBollaSfondo = 3f;
            respiro.scalaFinaleScritta = 1f;
            respiro.easingBreathIn = respiro.easingBreathInScritta = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        });
        // After one second the title is hidden, and its scale is zero.
        Host.StepSeconds(1f);
        Assert.False(respiro.scrittaTransizione.gameObject.activeSelf);
        Vicino(Vector3.zero, respiro.scrittaTransizione.localScale);

        // The breath's animation calls Ingrandisci, then Riduci: the bubble rises over tempoRespiro with the sound on and
        // the background circle stretches from its start to its end scale with it, then both come back.
        Host.Send(respiro.gameObject, "Ingrandisci");
        Host.StepSeconds(1.1f);
        // The bubble ends at local y 2, the value of scalaFinaleBolla. The background's y scale
        // reaches 3 while x and z stay at 1.
        Vicino(new Vector3(0f, 2f, 0f), respiro.bolla.localPosition);
        Vicino(new Vector3(1f, 3f, 1f), respiro.bollaSfondo.localScale);
        Assert.False(respiro.myAudioSource.mute);
        // Half a second into Riduci, the background's y lies strictly between its end and start
        // scales. About one second in, it is back to one.
        Host.Send(respiro.gameObject, "Riduci");
        Host.StepSeconds(0.5f);
        Assert.InRange(respiro.bollaSfondo.localScale.y, 1.01f, 2.99f);
        Host.StepSeconds(0.6f);
        Vicino(Vector3.one, respiro.bollaSfondo.localScale);

        // One toggle sets muto, mutes the source, sets outSprite and turns
        // VibrationManager.instance's vibrazioneAttiva off.
        respiro.ToggleMusica();
        Assert.True(respiro.muto);
        Assert.True(respiro.myAudioSource.mute);
        Assert.True(respiro.outSprite);
        Assert.False(VibrationManager.instance.vibrazioneAttiva);
    }

    /// <summary>
    /// Scenario: the vacuum slides in over pooled dust, a drag moves and tilts the head and pans
    /// the camera, sucked dust is destroyed, and the forward button brings a fresh pool.
    /// </summary>
    [Fact]
    public void VacuumSlidesInTheDraggedHeadSucksTheDustAndTheForwardButtonBringsNewDust()
    {
        Aspirapolvere aspirapolvere = null;
        GameObject bocca = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            var parallax = new GameObject("Parallax").AddComponent<PipelineParallax>();
            parallax.telecamera = camera;
            // The dust template is tagged polvere, on layer 9 and parked at (50, 50). With onStart
            // off, the four pooled copies are only made when the vacuum asks for them.
            var granello = new GameObject("Granello") { tag = "polvere", layer = 9 };
            granello.transform.position = new Vector3(50f, 50f, 0f);
            granello.AddComponent<BoxCollider>();
            var pool = new GameObject("Pool").AddComponent<PoolSystem>();
            pool.prefab = granello;
            pool.numeroOggetti = 4;
            pool.onStart = false;
            aspirapolvere = Nuovo<Aspirapolvere>("Aspirapolvere");
            var a = aspirapolvere;
            a.pool = pool;
            a.velocitaEntrataAspirapolvere = a.velocitaUscitaAspirapolvere = 20f;
            a.velocitaInclinazione = 1f;
            a.velocitaMovimentoTelecamera = 5f;
            a.intervalloGrandezzaGranelli = new Vector2(0.1f, 0.2f);
            // The forward button starts at scale zero. Its entry and exit animations scale it to
            // one and back to zero over 0.1 seconds.
            a.bottoneAvanti = Nuovo<Transizione>("Avanti");
            a.bottoneAvanti.ENTRATA = a.bottoneAvanti.USCITA = true;
            a.bottoneAvanti.transform.localScale = Vector3.zero;
            var durata = new ParametriAnimazione { durata = 0.1f, curva = AnimationCurve.Linear(0f, 0f, 1f, 1f) };
            a.bottoneAvanti.animazioneEntrata = new Transizione.AnimazioneCompleta { SCALA = true, scala = new Transizione.AnimazioneScala { scala = Vector3.one, parametri = durata } };
            a.bottoneAvanti.animazioneUscita = new Transizione.AnimazioneCompleta { SCALA = true, scala = new Transizione.AnimazioneScala { scala = Vector3.zero, parametri = durata } };
            a.rulloAspirapolvere = Nuovo<Transform>("Rullo");
            a.aspiratore = new GameObject("Aspiratore");
            // The body starts at x 10, with the head as its child at the same point.
            a.corpoAspirapolvere = Nuovo<Transform>("Corpo", new Vector3(10f, 0f, 0f));
            a.testaAspirapolvere = Nuovo<Transform>("Testa", new Vector3(10f, 0f, 0f));
            a.testaAspirapolvere.SetParent(a.corpoAspirapolvere);
            // The mouth is a trigger child of the head, and Host.Trigger pairs it with each grain.
            bocca = new GameObject("Bocca");
            bocca.transform.SetParent(a.testaAspirapolvere, false);
            bocca.AddComponent<BoxCollider>().isTrigger = true;
            bocca.AddComponent<BoccaAspirapolvere>();
            a.inclinazioneSinistra = Nuovo<Transform>("InclinazioneSx");
            a.inclinazioneSinistra.rotation = Quaternion.Euler(0f, 0f, -20f);
            a.inclinazioneDestra = Nuovo<Transform>("InclinazioneDx");
            a.inclinazioneDestra.rotation = Quaternion.Euler(0f, 0f, 20f);
            // The dust is expected inside x -4 to 5, the span between these two limits.
            a.limiteAltoSx = Nuovo<Transform>("AltoSx", new Vector3(-4f, 3f, 0f));
            a.limiteBassoDx = Nuovo<Transform>("BassoDx", new Vector3(5f, -3f, 0f));
            a.posizioneAspirapolvereDentro = Nuovo<Transform>("Dentro");
            a.posizioneAspirapolvereFuori = Nuovo<Transform>("Fuori");
            // The camera has three stops: x -2, x 2 and the centre.
            a.posizioneTelecameraSX = Nuovo<Transform>("CameraSx", new Vector3(-2f, 0f, 0f));
            a.posizioneTelecameraDX = Nuovo<Transform>("CameraDx", new Vector3(2f, 0f, 0f));
            a.posizioneTelecameraCentro = Nuovo<Transform>("CameraCentro");
            a.telecamera = Nuovo<Transform>("Inquadratura");
            var pavimento = NuovoTouchable("Pavimento", new Vector3(0f, 0f, 1f), new Vector3(20f, 20f, 0.1f));
            pavimento.eventi.onDrag.AddListener(a.OnDrag);
        });
        // After one second the body has slid in to x 5, tapping is allowed, and the "outside"
        // position reads x 10, the body's start, even though it was created at the origin. All
        // four grains are active within the limits.
        Host.StepSeconds(1f);
        Assert.True(aspirapolvere.canTap);
        Vicino(new Vector3(5f, 0f, 0f), aspirapolvere.corpoAspirapolvere.position);
        Vicino(new Vector3(10f, 0f, 0f), aspirapolvere.posizioneAspirapolvereFuori.position);
        var polvere = aspirapolvere.pool.oggettiPool;
        Assert.All(polvere, g => Assert.True(g.activeSelf && g.transform.position.x >= -4f && g.transform.position.x <= 5f));

        // The drag runs left to Schermo(-7, 1), but the head ends at (-2, 1, 0) with a tilt of -1
        // for the leftward move.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(-0.5f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(-7f, 1f));
        Host.Step();
        Vicino(new Vector3(-2f, 1f, 0f), aspirapolvere.testaAspirapolvere.position);
        Assert.Equal(-1f, aspirapolvere.inclinazione);
        // A second after the lift, the camera has moved to within 0.1 of the left stop at x -2.
        Host.TouchUp(0);
        Host.StepSeconds(1f);
        Assert.InRange(aspirapolvere.telecamera.position.x, -2f, -1.9f);

        // One second after every grain has met the mouth, `g == null`, which is true for destroyed
        // Unity objects, holds for all of them, and the forward button has grown to scale one.
        foreach (var g in polvere) Host.Trigger(bocca, g);
        Host.StepSeconds(1.1f);
        Assert.All(polvere, g => Assert.True(g == null));
        Vicino(Vector3.one, aspirapolvere.bottoneAvanti.transform.localScale);

        // The forward press shrinks the button back to zero, restores canTap, and replaces the
        // pool's list with a new one whose grains are all active.
        aspirapolvere.PremiPulsanteAvanti();
        Host.StepSeconds(1f);
        Vicino(Vector3.zero, aspirapolvere.bottoneAvanti.transform.localScale);
        Assert.True(aspirapolvere.canTap);
        Assert.NotSame(polvere, aspirapolvere.pool.oggettiPool);
        Assert.All(aspirapolvere.pool.oggettiPool, g => Assert.True(g.activeSelf));
    }

    /// <summary>
    /// Builds a button that starts at scale zero and whose entry and exit scale it to one and back
    /// over 0.1 seconds. The vacuum test sets up its forward button the same way inline.
    /// </summary>
    static Transizione NuovoPulsante(string nome)
    {
        var pulsante = Nuovo<Transizione>(nome);
        pulsante.ENTRATA = pulsante.USCITA = true;
        pulsante.transform.localScale = Vector3.zero;
        var durata = new ParametriAnimazione { durata = 0.1f, curva = AnimationCurve.Linear(0f, 0f, 1f, 1f) };
        pulsante.animazioneEntrata = new Transizione.AnimazioneCompleta { SCALA = true, scala = new Transizione.AnimazioneScala { scala = Vector3.one, parametri = durata } };
        pulsante.animazioneUscita = new Transizione.AnimazioneCompleta { SCALA = true, scala = new Transizione.AnimazioneScala { scala = Vector3.zero, parametri = durata } };
        return pulsante;
    }

    // The bento's scene: one food spawner laying two pieces on a conveyor running along z, the box to its right, its buttons.
    static ControllerBento Bento(out List<PezzoBento> pezzi)
    {
        ControllerBento bento = null;
        Host.Build(() =>
        {
            TelecameraDallAlto();
            Audio();
            bento = Nuovo<ControllerBento>("Bento");
            // Pieces snap to a 0.5-unit grid, and only colliders on layer 10, the food's layer,
            // are taken.
            bento.larghezzaGriglia = 0.5f;
            bento.velocitaSnap = 50f;
            bento.velocitaAvanzamentoNastro = 24f;
            bento.layerMaskColliders = 1 << 10;
            bento.suonoPezzoPreso = Clip("preso");
            bento.suonoNastroTrasportatore = bento.gameObject.AddComponent<AudioSource>();
            bento.nastroTrasportatore = Nuovo<Transform>("Nastro");
            // The conveyor runs from z -6 to z 6 along the line x = -3 that boxNastro covers.
            bento.posizioneInizialeNastro = Nuovo<Transform>("NastroInizio", new Vector3(0f, 0f, -6f));
            bento.posizioneFinaleNastro = Nuovo<Transform>("NastroFine", new Vector3(0f, 0f, 6f));
            bento.containerPezzi = Nuovo<Transform>("Pezzi");
            // The box is 2 x 2 at (2, 0, 0), spanning x 1 to 3 and z -1 to 1.
            bento.boxBento = new Box { posizione = new Vector3(2f, 0f, 0f), dimensione = new Vector3(2f, 1f, 2f) };
            bento.boxNastro = new Box { posizione = new Vector3(-3f, 0f, 0f), dimensione = new Vector3(1f, 1f, 6f) };
            // The lid starts at its open position, (5, 0, 0), and closes down onto the box at (2,
            // 0.5, 0).
            bento.coperchio = Nuovo<Transform>("Coperchio", new Vector3(5f, 0f, 0f));
            bento.posizioneCoperchioAperto = Nuovo<Transform>("CoperchioAperto", new Vector3(5f, 0f, 0f));
            bento.posizioneCoperchioChiuso = Nuovo<Transform>("CoperchioChiuso", new Vector3(2f, 0.5f, 0f));
            bento.telecamera = Camera.main.transform;
            bento.posizioneCameraFuori = Nuovo<Transform>("CameraFuori", new Vector3(20f, 10f, 0f));
            bento.pulsanteFinisciBento = NuovoPulsante("Finisci");
            bento.pulsanteShare = NuovoPulsante("Share");
            bento.pulsanteCambiaBento = NuovoPulsante("NuovoBento");
            bento.pulsanteAvanzaNastro = NuovoPulsante("AvanzaNastro");
            bento.pulsanteIndietreggiaNastro = NuovoPulsante("IndietreggiaNastro");
            bento.pulsanteAvanzaDivisorio = NuovoPulsante("AvanzaDivisorio");
            bento.pulsanteIndietreggiaDivisorio = NuovoPulsante("IndietreggiaDivisorio");
            // Divider 0 starts shown and divider 1 hidden, so a change of divider can be seen as
            // the two swapping.
            bento.listaDivisori = new[] { new GameObject("Divisorio0"), new GameObject("Divisorio1") };
            bento.listaDivisori[1].SetActive(false);
            bento.listaOggettiPresi = new List<Transform>();
            bento.oggettiDaEliminare = new List<GameObject>();

            // The food template is on layer 10 and is switched off, so only the spawned copies are
            // live in the scene.
            var cibo = NuovoTouchable("Sushi", Vector3.zero, new Vector3(0.6f, 0.2f, 0.6f));
            cibo.gameObject.layer = 10;
            var pezzo = cibo.gameObject.AddComponent<PezzoBento>();
            pezzo.raggioPezzo = 0.25f;
            pezzo.colliderOverlap = cibo.transform;
            cibo.gameObject.SetActive(false);
            bento.containerSpawner = Nuovo<Transform>("Spawner");
            var spawner = bento.containerSpawner.gameObject.AddComponent<SpawnerOggetti>();
            spawner.prefab = cibo.gameObject;
            spawner.container = bento.containerSpawner;
            spawner.listaOggettiSpawnati = new List<GameObject>();
            bento.containerSchemi = Nuovo<Transform>("Schemi");
            // The schema's two places, (-3, 0, 0) and (-3, 0, 1.5), are where the spawned pieces
            // are laid. PrendiChildren runs after both are parented, so it finds them.
            var schema = Nuovo<SchemaBento>("Schema");
            schema.transform.SetParent(bento.containerSchemi);
            Nuovo<Transform>("Posto1", new Vector3(-3f, 0f, 0f)).SetParent(schema.transform);
            Nuovo<Transform>("Posto2", new Vector3(-3f, 0f, 1.5f)).SetParent(schema.transform);
            schema.PrendiChildren();
        });
        // Two steps let the scene start and lay the food before the pieces on the conveyor are
        // collected.
        Host.Step(2);
        pezzi = PezziSulNastro(bento);
        return bento;
    }

    // The pieces the conveyor holds, wired to the touch as the food prefab is.
    static List<PezzoBento> PezziSulNastro(ControllerBento bento)
    {
        var pezzi = new List<PezzoBento>(bento.nastroTrasportatore.GetComponentsInChildren<PezzoBento>());
        // Each call adds listeners again, so it is called once per new set of pieces. onKeep goes
        // to the controller, which moves whatever piece is in hand.
        foreach (var p in pezzi)
        {
            var t = p.GetComponent<Touchable>();
            t.eventi.onPress.AddListener(p.OnPress);
            t.eventi.onKeep.AddListener(bento.OnKeep);
            t.eventi.onRelease.AddListener(p.OnRelease);
        }
        return pezzi;
    }

    // Takes the piece at da with the chopsticks and lets it go at a.
    static void Sposta(int dito, Vector2 da, Vector2 a)
    {
        Host.TouchDown(dito, da);
        Host.Step();
        Host.TouchMove(dito, a);
        // Twenty steps of holding let the piece reach the finger before it is let go.
        Host.Step(20);
        Host.TouchUp(dito);
        Host.StepSeconds(0.5f);
    }

    /// <summary>
    /// Scenario: a piece moved into the box snaps to the grid and stays, a piece dropped elsewhere
    /// returns to its place, and advancing the conveyor swaps the food left on it.
    /// </summary>
    [Fact]
    public void BentoFoodTakenFromTheConveyorSnapsIntoTheBoxAndFoodLetGoElsewhereGoesBack()
    {
        var bento = Bento(out var pezzi);
        Assert.Equal(2, pezzi.Count);

        // While the box is empty the divider goes round its list.
        bento.PremiPulsanteCambiaDivisorio(false);
        // With the box still empty, the divider change goes to index 1 and swaps which divider is
        // shown.
        Assert.Equal(1, bento.indiceDivisorioCorrente);
        Assert.True(bento.listaDivisori[1].activeSelf && !bento.listaDivisori[0].activeSelf);

        // The press at Schermo(-3, 0) lands on the piece laid at the first place, so it becomes
        // the piece in hand.
        Host.TouchDown(0, Schermo(-3f, 0f));
        Host.Step();
        Assert.Same(pezzi[0], bento.pezzoInMano);
        // Released over Schermo(2.1, 0.2), the piece snaps on the 0.5 grid: x 2.1 becomes 2 and z
        // 0.2 becomes 0, giving (2, 0, 0).
        Host.TouchMove(0, Schermo(2.1f, 0.2f));
        Host.Step(20);
        Vicino(new Vector3(2f, 0f, 0f), pezzi[0].transform.position);
        // Once released, the piece belongs to containerPezzi, the finish button has grown, and the
        // divider button is hidden now that the box holds food.
        Host.TouchUp(0);
        Host.StepSeconds(0.5f);
        Assert.False(bento.haPezzoInMano);
        Assert.Same(bento.containerPezzi, pezzi[0].transform.parent);
        Vicino(Vector3.one, bento.pulsanteFinisciBento.transform.localScale);
        Assert.False(bento.pulsanteAvanzaDivisorio.gameObject.activeSelf);

        // Schermo(0, 3) is outside the box, which spans x 1 to 3 and z -1 to 1, so the second
        // piece goes back to (-3, 0, 1.5), and the taken list still has only the first piece.
        Sposta(1, Schermo(-3f, 1.5f), Schermo(0f, 3f));
        Vicino(new Vector3(-3f, 0f, 1.5f), pezzi[1].transform.position);
        Assert.Same(pezzi[0].transform, Assert.Single(bento.listaOggettiPresi));

        // The conveyor carries the food left on it out and brings new food in to the centre; the box keeps its piece.
        bento.AvanzaNastroTrasportatore();
        // During the advance tapping is blocked, and within three steps the conveyor is already
        // past z 1.
        Host.Step(3);
        Assert.False(bento.canTap);
        Assert.True(bento.nastroTrasportatore.position.z > 1f);
        // About 0.6 seconds later the conveyor is back at the origin, tapping is allowed again,
        // and the piece left on it has been destroyed. Unity's == null sees the destroyed piece.
        // Two new pieces are laid, the first at (-3, 0, 0).
        Host.StepSeconds(0.6f);
        Vicino(Vector3.zero, bento.nastroTrasportatore.position);
        Assert.True(bento.canTap);
        Assert.True(pezzi[1] == null);
        Assert.Same(bento.containerPezzi, pezzi[0].transform.parent);
        var nuovi = PezziSulNastro(bento);
        Assert.Equal(2, nuovi.Count);
        Assert.Equal(3, bento.oggettiDaEliminare.Count);
        Vicino(new Vector3(-3f, 0f, 0f), nuovi[0].transform.position);
    }

    /// <summary>
    /// Scenario: finishing closes the lid and offers sharing, and a new box sends the camera away
    /// and back to an empty open box with fresh food.
    /// </summary>
    [Fact]
    public void BentoFinishedBoxClosesItsLidCanBeSharedAndANewBoxStartsEmpty()
    {
        var bento = Bento(out var pezzi);
        // ShareMio's option bar is the object whose visibility shows the share step.
        var share = new GameObject("Share").AddComponent<ShareMio>();
        share.barraOpzioni = new GameObject("BarraOpzioni");
        Sposta(0, Schermo(-3f, 0f), Schermo(2f, 0f));

        // After 0.7 seconds the lid has closed onto the box, the share button has grown, and the
        // finish and advance buttons are hidden, with tapping blocked.
        bento.PremiPulsanteFinisciBento();
        Host.StepSeconds(0.7f);
        Vicino(new Vector3(2f, 0.5f, 0f), bento.coperchio.position);
        Vicino(Vector3.one, bento.pulsanteShare.transform.localScale);
        Assert.False(bento.pulsanteFinisciBento.gameObject.activeSelf);
        Assert.False(bento.pulsanteAvanzaNastro.gameObject.activeSelf);
        Assert.False(bento.canTap);
        // The option bar is hidden as soon as share is pressed and is shown again one step later.
        bento.PremiBottoneShare();
        Assert.False(share.barraOpzioni.activeSelf);
        Host.Step();
        Assert.True(share.barraOpzioni.activeSelf);

        // The camera looks away while the food goes and comes back to an open, empty box with fresh food on the conveyor.
        var camera = bento.telecamera.position;
        // Half a second in, the camera has moved past x 10, toward CameraFuori at x 20. By 1.7
        // seconds it is back where it started.
        bento.PremiPulsanteCambiaBento();
        Host.StepSeconds(0.5f);
        Assert.True(bento.telecamera.position.x > 10f);
        Host.StepSeconds(1.2f);
        Vicino(camera, bento.telecamera.position);
        // The new box starts with its lid open, its old pieces destroyed, its taken list empty and
        // two fresh pieces on the conveyor. The share button is hidden, the divider button is
        // shown, and tapping is allowed.
        Vicino(new Vector3(5f, 0f, 0f), bento.coperchio.position);
        Assert.True(pezzi[0] == null && pezzi[1] == null);
        Assert.Empty(bento.listaOggettiPresi);
        Assert.Equal(2, PezziSulNastro(bento).Count);
        Assert.False(bento.pulsanteShare.gameObject.activeSelf);
        Vicino(Vector3.one, bento.pulsanteAvanzaDivisorio.transform.localScale);
        Assert.True(bento.canTap);
    }

    /// <summary>
    /// Scenario: holding a full cup spreads its paint while the eye looks toward it, and pressing
    /// it with no tool hands its colour to the fresh splash.
    /// </summary>
    [Fact]
    public void ColoringBookFullCupSpreadsItsPaintWhileHeldAndWithNoToolHandsItsColour()
    {
        ControllerColoringBook libro = null;
        CoppettaTempera coppetta = null;
        Host.Build(() =>
        {
            Telecamera();
            libro = Nuovo<ControllerColoringBook>("ColoringBook");
            libro.materialeAppenaSpruzzo = Nuovo<SpriteRenderer>("Spruzzo", new Vector3(1f, 1f, 0f)).gameObject;
            libro.strumento = new GameObject("Pennello");
            // The eye is at (-3, 1). The cup is at (2, -2), to its right, so looking at the cup
            // moves the pupil along +x.
            var occhio = Nuovo<Transform>("Occhio", new Vector3(-3f, 1f, 0f));
            var pupilla = Nuovo<Transform>("Pupilla");
            pupilla.SetParent(occhio, false);
            libro.pupille = new[] { pupilla };
            var touchable = NuovoTouchable("Coppetta", new Vector3(2f, -2f, 0f), Vector3.one);
            // The colour sensor's temperatura is set to 0.
            touchable.gameObject.AddComponent<RealTimeColorSensor>().temperatura = 0f;
            coppetta = touchable.gameObject.AddComponent<CoppettaTempera>();
            coppetta.controller = libro;
            coppetta.colore = Color.blue;
            // OnTap handles both the press and the release of the cup.
            touchable.eventi.onPress.AddListener(coppetta.OnTap);
            touchable.eventi.onRelease.AddListener(coppetta.OnTap);
        });

        // While the cup is held, the controller is spreading the splash object.
        Host.TouchDown(0, Schermo(2f, -2f));
        Host.Step(2);
        Assert.Same(libro.materialeAppenaSpruzzo, libro.materialeStendere);
        // Colouring the cup's contents red tints the splash red at alpha 0.7. The pupil has turned
        // toward the cup, to local (0.1, 0, 0).
        coppetta.ColoraContenuto(Color.red);
        Assert.Equal(new Color(1f, 0f, 0f, 0.7f), libro.materialeAppenaSpruzzo.GetComponent<SpriteRenderer>().color);
        Vicino(new Vector3(0.1f, 0f, 0f), libro.pupille[0].localPosition);
        // On release the spreading stops, the tool is cleared and the pupil returns to the centre
        // of the eye.
        Host.TouchUp(0);
        Host.Step();
        Assert.Null(libro.materialeStendere);
        Assert.Null(libro.strumento);
        Vicino(Vector3.zero, libro.pupille[0].localPosition);

        // With no tool, the press sets the splash to full red, moves it to the cup at (2, -2, 0)
        // and leaves nothing being spread.
        Host.TouchDown(1, Schermo(2f, -2f));
        Host.Step();
        Assert.Equal(Color.red, libro.materialeAppenaSpruzzo.GetComponent<SpriteRenderer>().color);
        Vicino(new Vector3(2f, -2f, 0f), libro.materialeAppenaSpruzzo.transform.position);
        Assert.Null(libro.materialeStendere);
    }

    /// <summary>
    /// Scenario: the field sets up its trigger and camera on start, a coin through the first gate
    /// chimes, and once the coin has passed every gate all coins are collected and the flags reset.
    /// </summary>
    [Fact]
    public void CoinFootballCoinThroughEveryTriggerChimesAndCollectsTheCoins()
    {
        CameraMonete campo = null;
        GameObject[] porte = new GameObject[2];
        GameObject moneta = null;
        Host.Build(() =>
        {
            Audio();
            var gm = new GameObject("GameManager").AddComponent<GameManager>();
            // The game manager gets 18 clips to choose its chime from.
            gm.suoni = new AudioClip[18];
            for (int i = 0; i < 18; i++) gm.suoni[i] = Clip("suoneria" + i);
            campo = Nuovo<CameraMonete>("CameraMonete");
            campo.cam = Nuovo<Transform>("Cam", new Vector3(0f, 10f, 0f));
            campo.myCam = campo.cam.gameObject.AddComponent<Camera>();
            campo.linea = new GameObject("Linea").AddComponent<LineRenderer>();
            // campo.trigger is never set in Build. This object named Trigger is created at the
            // origin with a z scale of 2, and after one step campo.trigger must be at (0, 3.5,
            // -40.5).
            Nuovo<Transform>("Trigger").localScale = new Vector3(1f, 1f, 2f);
            campo.suonoVittoria = Clip("vittoria");
            // There is one flag per gate, indexed by each TriggerMonete's indice.
            campo.merdeArrivati = new bool[2];
            campo.monete = new Transform[2];
            for (int i = 0; i < 2; i++)
            {
                campo.monete[i] = Nuovo<Moneta>("Moneta" + i, new Vector3(i, 0f, 0f)).transform;
                porte[i] = new GameObject("Porta" + i);
                porte[i].AddComponent<BoxCollider2D>().isTrigger = true;
                var trigger = porte[i].AddComponent<TriggerMonete>();
                trigger.indice = i;
                trigger.scriptMonete = campo;
            }
            // Only coin 0 gets a 2D collider, and the same coin is sent through both gates.
            moneta = campo.monete[0].gameObject;
            moneta.AddComponent<CircleCollider2D>();
        });
        Host.Step();
        Vicino(new Vector3(0f, 3.5f, -40.5f), campo.trigger.position);
        Assert.Equal(30f, campo.myCam.fieldOfView);
        var canali = Object.FindObjectOfType<AudioManager>().GetComponentsInChildren<AudioSource>();

        // Gate 0 sets flag 0, and two sounds are counted on the channels.
        Host.Trigger2D(porte[0], moneta);
        Assert.Equal(new[] { true, false }, campo.merdeArrivati);
        Assert.Equal(2, Suoni(canali));
        Host.Step();
        // When the last gate is passed, every coin is marked raccolta and hidden, and both flags
        // are back to false.
        Host.Trigger2D(porte[1], moneta);
        Assert.All(campo.monete, m => Assert.True(m.GetComponent<Moneta>().raccolta && !m.gameObject.activeSelf));
        Assert.Equal(new[] { false, false }, campo.merdeArrivati);
    }

    /// <summary>
    /// A 3 x 3 all-white texture, used as both the chalk and the eraser brush shape.
    /// </summary>
    static Texture2D Pennellino()
    {
        var texture = new Texture2D(3, 3);
        var pixel = new Color[9];
        for (int i = 0; i < 9; i++) pixel[i] = Color.white;
        texture.SetPixels(pixel);
        return texture;
    }

    /// <summary>
    /// Scenario: a dragged stroke paints red pixels on the sheet, the eraser whitens where it taps,
    /// and clearing whitens the whole sheet.
    /// </summary>
    [Fact]
    public void PaintBrushStrokePaintsTheSheetTheEraserWipesItAndTheClearButtonCleansIt()
    {
        Pennello pennello = null;
        Host.Build(() =>
        {
            Telecamera();
            Audio();
            var foglio = new GameObject("Foglio") { layer = 8 };
            // The sheet spans world -2 to 2 on x and y. With 40 pixels on a side, that is 10
            // pixels per unit, so world (x, y) falls on pixel (20 + 10x, 20 + 10y).
            var quad = new Mesh { vertices = new[] { new Vector3(-2f, -2f, 0f), new Vector3(2f, -2f, 0f), new Vector3(-2f, 2f, 0f), new Vector3(2f, 2f, 0f) } };
            pennello = foglio.AddComponent<Pennello>();
            pennello.meshCollider = foglio.AddComponent<MeshCollider>();
            pennello.meshCollider.sharedMesh = quad;
            pennello.rend = foglio.AddComponent<MeshRenderer>();
            pennello.materialeFoglio = new Material((Shader)null);
            pennello.layerMask = 1 << 8;
            pennello.dimensioneFoglioX = pennello.dimensioneFoglioY = 40;
            pennello.pennelloGesso = Pennellino();
            pennello.pennelloCancellino = Pennellino();
            pennello.colori = new Color32[] { Color.red, Color.blue };
            pennello.coloreFoglio = Color.white;
            // Precision and radius are both 1.
            pennello.precisione = 1;
            pennello.raggio = 1;
            pennello.cursorePennello = new GameObject("CursorePennello");
            pennello.cursoreCancellino = new GameObject("CursoreCancellino");
            pennello.suonoTocco = new[] { Clip("tocco") };
            pennello.suonoStriscia = new[] { Clip("striscia") };
            pennello.suonoCancellino = new[] { Clip("cancellino") };
        });
        // After one step the temporary sheet is the renderer's main texture, starting white at its
        // centre, pixel (20, 20).
        Host.Step();
        var tela = pennello.foglioTemporaneo;
        Assert.Same(tela, pennello.rend.material.mainTexture);
        Assert.Equal(Color.white, tela.GetPixel(20, 20));

        // The stroke from world (0, 0) to (1, 0) covers pixels (20, 20) to (30, 20), so 20, 25 and
        // 30 on row 20 turn red. Pixel (20, 25), half a unit above the line, stays white. The
        // brush cursor ends at the stroke's end.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Assert.Equal(Color.red, tela.GetPixel(20, 20));
        Assert.Equal(Color.red, tela.GetPixel(25, 20));
        Assert.Equal(Color.red, tela.GetPixel(30, 20));
        Assert.Equal(Color.white, tela.GetPixel(20, 25));
        Vicino(new Vector3(1f, 0f, 0f), pennello.cursorePennello.transform.position);

        // An eraser tap at the origin whitens (20, 20) and leaves (30, 20), one unit away, red.
        pennello.Cancellino();
        Host.TouchDown(1, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();
        Assert.Equal(Color.white, tela.GetPixel(20, 20));
        Assert.Equal(Color.red, tela.GetPixel(30, 20));

        // Clearing whitens pixel (30, 20) too.
        pennello.CancellaCanvas();
        Assert.Equal(Color.white, tela.GetPixel(30, 20));
    }
}
