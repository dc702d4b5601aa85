/*
 * Exercises one toy component per test. Each test builds its scene inside Host.Build, then drives
 * it through Host with simulated touches, mouse input, keys, collisions, triggers and frame steps,
 * and checks fields, transforms, particle systems and audio afterwards. Sound is read from an
 * AudioManager's child AudioSources using Host's one-shot counters: NumeroSuoni gives the total
 * and Suonati gives the last clip per channel. Touch-driven toys get a Touchable whose eventi
 * callbacks are wired by hand to the toy's handlers, so each test states which event reaches which
 * method. Shared helpers build clips, transitions, touchable colliders and a whole Rubik cube used
 * by three tests.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ToysPart5Tests : TestBase
{
    /// <summary>
    /// Builds a mono, unstreamed clip at 44100 samples per second, whose length in samples is
    /// seconds times the rate, truncated to int; the default 0.1 s gives 4410 samples. Tests that
    /// need a clip to keep playing for a while pass a longer length, such as the piano key's 2 s or
    /// the roller's 5 s.
    /// </summary>
    static AudioClip Clip(string name, float seconds = 0.1f) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    /// <summary>
    /// Each test gets its own manager object, and the sound helpers read the AudioSources found
    /// under it, so tests that check audio keep the returned instance.
    /// </summary>
    static AudioManager NuovoAudioManager() => new GameObject("AudioManager").AddComponent<AudioManager>();

    /// The clips the sound manager played on its channels, in channel order.
    static AudioClip[] Suonati(AudioManager audio) =>
        audio.GetComponentsInChildren<AudioSource>().Where(s => Host.OneShots(s) > 0).Select(s => Host.LastOneShot(s)).ToArray();

    /// <summary>
    /// Sums every one-shot on every channel, so two clips played on one channel count as two here,
    /// while Suonati shows only the last of them.
    /// </summary>
    static int NumeroSuoni(AudioManager audio) => audio.GetComponentsInChildren<AudioSource>().Sum(s => Host.OneShots(s));

    /// A transition as a scene saves it: both animations there, with nothing to animate.
    static Transizione NuovaTransizione(GameObject go)
    {
        // Returns the component itself, so callers can set ENTRATA or reach its GameObject; the
        // pinata's candies and its reset button each get one from here.
        var transizione = go.AddComponent<Transizione>();
        transizione.animazioneEntrata = new Transizione.AnimazioneCompleta();
        transizione.animazioneUscita = new Transizione.AnimazioneCompleta();
        return transizione;
    }

    static Touchable NuovoTouchable(GameObject go, Vector3 dimensione)
    {
        // The box gives the toy a shape of the given size for touches to land on, centred on the
        // object's origin, so a touch aimed at the object's position falls inside it.
        go.AddComponent<BoxCollider>().size = dimensione;
        return go.AddComponent<Touchable>();
    }

    [Fact]
    public void BouncyBallTakesItsColourAndOnlyHardBouncesAreHeard()
    {
        // The locals start as null and are filled inside the Build lambda, which captures them;
        // every assert after Build reads the objects created there.
        AudioManager audio = null;
        GameObject palla = null, pavimento = null;
        var boing = Clip("boing");
        Host.Build(() =>
        {
            audio = NuovoAudioManager();
            palla = new GameObject("Palla");
            palla.AddComponent<SphereCollider>();
            palla.AddComponent<Rigidbody>();
            palla.AddComponent<MeshRenderer>();
            var gommosa = palla.AddComponent<PallaGommosa>();
            gommosa.suoni = new[] { boing };
            // sogliaRumore 2 lies between the lengths of the two collision vectors used below, 1
            // and 5, so one collision is expected to stay silent and the other to play.
            gommosa.sogliaRumore = 2f;
            gommosa.modificatoreVolume = 0.1f;
            // With a single colour there is nothing to pick from, so the material colour can be
            // asserted as green after the first step.
            gommosa.colori = new[] { Color.green };
            pavimento = new GameObject("Pavimento");
            pavimento.AddComponent<BoxCollider>();
        });
        // One step lets the ball's start-up code run before the renderer's colour is read.
        Host.Step();
        Assert.Equal(Color.green, palla.GetComponent<MeshRenderer>().material.color);

        // The vector (0, 1, 0) has length 1, below the threshold of 2, so no sound is expected on
        // any channel.
        Host.Collide(palla, pavimento, "Enter", new Vector3(0f, 1f, 0f));
        Assert.Equal(0, NumeroSuoni(audio));
        // The vector (0, 5, 0) has length 5, above the threshold, so exactly one channel is
        // expected to play, with the only clip in suoni as its last one-shot.
        Host.Collide(palla, pavimento, "Enter", new Vector3(0f, 5f, 0f));
        Assert.Equal(new[] { boing }, Suonati(audio));
    }

    [Fact]
    public void ChristmasTreeBaubleIsHeldAtTheTreeWithItsLoopThenFlickedAwayAndBreaksOnTheFloor()
    {
        AudioManager audio = null;
        Pino pino = null;
        PallaNatale palla = null;
        GameObject pavimento = null;
        var attaccata = Clip("attaccata");
        Host.Build(() =>
        {
            // Telecamera comes from TestBase and is called first in the touch-driven setups; the
            // pinata and nail tests use its return value as a Camera.
            Telecamera();
            audio = NuovoAudioManager();
            pino = new GameObject("Pino").AddComponent<Pino>();
            pino.transform.position = new Vector3(0f, 0f, 1f);
            pino.dynamicBoneScript = pino.gameObject.AddComponent<DynamicBone>();
            pino.suonoPallinaAttaccata = attaccata;
            pino.suonoCambioPosizione = Clip("spostata");

            var go = new GameObject("Palla");
            var touchable = NuovoTouchable(go, Vector3.one);
            palla = go.AddComponent<PallaNatale>();
            palla.rigidbodyComp = go.AddComponent<Rigidbody>();
            palla.sogliaRottura = 3f;
            palla.velocitaEsplosionePezzi = 2f;
            palla.suonoPallaRotta = Clip("rotta");
            palla.pallaIntera = new GameObject("Intera");
            palla.pallaSpezzata = new GameObject("Spezzata");
            palla.pallaSpezzata.SetActive(false);
            palla.pezziPallaRotta = new[] { new GameObject("Pezzo").AddComponent<Rigidbody>() };
            // The tree owns the bauble through palleNatale. The bauble's Touchable passes its
            // events to the tree, with onPress wrapped so that the tree receives the bauble's
            // GameObject.
            pino.palleNatale = new[] { palla };
            touchable.eventi.onPress.AddListener(t => pino.OnPress(go));
            touchable.eventi.onKeep.AddListener(pino.OnKeep);
            touchable.eventi.onRelease.AddListener(pino.OnRelease);

            pavimento = new GameObject("Pavimento");
            pavimento.transform.position = new Vector3(0f, -4f, 0f);
            pavimento.AddComponent<BoxCollider>();
        });
        Host.Step();
        // The loop sound is expected on the manager's last AudioSource, so the test keeps that
        // channel to check isPlaying and clip while the bauble is held.
        AudioSource canaleLoop = audio.GetComponentsInChildren<AudioSource>().Last();

        // The finger presses at the screen centre, moves 100 px right and 50 px down, and then
        // stays still for a second before the held-state asserts.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(600f, 450f));
        Host.StepSeconds(1f);
        Assert.True(canaleLoop.isPlaying);
        Assert.Same(attaccata, canaleLoop.clip);
        Assert.True(palla.rigidbodyComp.isKinematic);
        // Still held after a second: driven toward the finger at the tree's height, which stays.
        Assert.Equal(0f, pino.transform.position.y);
        // Unity's Vector3 == compares with a small tolerance, so this checks the velocity almost
        // exactly. The direction (10, 0, 2) has length about 10.198, so its normal is about
        // (0.981, 0, 0.196), and scaled to 10 it is about (9.81, 0, 1.96).
        Assert.True(palla.rigidbodyComp.velocity == new Vector3(10f, 0f, 2f).normalized * 10f);

        // A flick to the left: the impulse opposes the finger, so the bauble flies right.
        Host.TouchUp(0, new Vector2(500f, 450f));
        Host.Step();
        Assert.False(canaleLoop.isPlaying);
        // After the release the bauble's body is no longer kinematic, so the collision below acts
        // on a free rigidbody.
        Assert.False(palla.rigidbodyComp.isKinematic);
        Assert.True(palla.rigidbodyComp.useGravity);
        Assert.True(palla.rigidbodyComp.velocity.x > 0f);

        // The collision vector has length 6, above sogliaRottura 3, so the bauble is expected to
        // break. Its whole model is hidden, the broken one is shown, and its single piece gets a
        // non-zero velocity; velocitaEsplosionePezzi 2 is set for that push.
        Host.Collide(palla.gameObject, pavimento, "Enter", new Vector3(0f, 6f, 0f));
        Assert.True(palla.isRotta);
        Assert.False(palla.pallaIntera.activeSelf);
        Assert.True(palla.pallaSpezzata.activeSelf);
        Assert.NotEqual(Vector3.zero, palla.pezziPallaRotta[0].velocity);
    }

    [Fact]
    public void PoolTableBackKeyResetsTheTablePullingTheCueShootsAndPottingTheLastBallWins()
    {
        AudioManager audio = null;
        PoolTable tavolo = null;
        GameObject palla = null, buca = null;
        var inBuca = Clip("buca");
        var vittoria = Clip("vittoria");
        // azioneFerma is private, so the test reaches it through reflection, both to set its
        // starting value and to read it after the shot. Renaming the field leaves GetField
        // returning null, and SetValue then throws at run time.
        var azioneFerma = typeof(PoolTable).GetField("azioneFerma", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Host.Build(() =>
        {
            Telecamera();
            audio = NuovoAudioManager();
            tavolo = new GameObject("Tavolo").AddComponent<PoolTable>();
            // The table sits at x 8, while its balls are placed and asserted in world space: after
            // the reset the white ball is expected at x 0 and Palla1 at (2, 0, 0).
            tavolo.transform.position = new Vector3(8f, 0f, 0f);
            // The cloth is a thin 20 × 20 box that takes the cue's touches. Its Touchable hands
            // press, begin-drag, drag, keep and release to the table's handlers of the same names.
            var panno = NuovoTouchable(new GameObject("Panno"), new Vector3(20f, 20f, 0.1f));
            panno.eventi.onPress.AddListener(tavolo.OnPress);
            panno.eventi.onBeginDrag.AddListener(tavolo.OnBeginDrag);
            panno.eventi.onDrag.AddListener(tavolo.OnDrag);
            panno.eventi.onKeep.AddListener(tavolo.OnKeep);
            panno.eventi.onRelease.AddListener(tavolo.OnRelease);
            var bianca = new GameObject("Bianca");
            bianca.AddComponent<SphereCollider>();
            bianca.transform.position = new Vector3(-3f, 1f, 0f);
            tavolo.pallaBianca = bianca.AddComponent<Rigidbody>();
            palla = new GameObject("Palla1");
            palla.AddComponent<SphereCollider>();
            palla.transform.position = new Vector3(5f, 5f, 0f);
            var pallaBiliardo = palla.AddComponent<PallaBiliardo>();
            pallaBiliardo.controller = tavolo;
            // listaPalle holds the white ball first and Palla1 second, while
            // posizioniInizialiPalle and numeroPalle describe only Palla1, whose start is (2, 0,
            // 0).
            tavolo.listaPalle = new[] { tavolo.pallaBianca, palla.AddComponent<Rigidbody>() };
            tavolo.posizioniInizialiPalle = new[] { new Vector3(2f, 0f, 0f) };
            tavolo.numeroPalle = 1;
            // potenzaMassima 8 is the speed the white ball is asserted to reach after the 200 px
            // pull, with the sign on x turned to -8.
            tavolo.potenzaMassima = 8f;
            tavolo.modificatorePotenza = 5f;
            tavolo.traiettoria = new GameObject("Traiettoria").transform;
            tavolo.cursore = new GameObject("Cursore").transform;
            tavolo.scrittaTiri = new GameObject("Tiri").AddComponent<TextMesh>();
            tavolo.suonoPallaInBuca = inBuca;
            tavolo.suonoVittoria = vittoria;
            // The table starts waiting for its balls to stop, as the scene saves it.
            azioneFerma.SetValue(tavolo, true);
            buca = new GameObject("Buca");
            // The pocket is a trigger box. Host.Trigger later reports Palla1 entering it directly,
            // without moving the ball there.
            buca.AddComponent<BoxCollider>().isTrigger = true;
        });

        // Android's back button is Escape.
        Host.KeyDown(KeyCode.Escape);
        // Escape is held for one step and released for another, so the table sees both the key
        // going down and coming up before the reset is checked. After the reset the shot counter
        // text reads 1.
        Host.Step();
        Host.KeyUp(KeyCode.Escape);
        Host.Step();
        Assert.Equal("1", tavolo.scrittaTiri.text);
        Assert.Equal(new Vector3(2f, 0f, 0f), palla.transform.position);
        Assert.Equal(0f, tavolo.pallaBianca.transform.position.x, 3);

        // The cue pulled 200 px back from the still white ball and let go: it is shot the other
        // way at full power, and the shot is counted.
        var bianca = new Vector2(500f, 500f + tavolo.pallaBianca.position.y * 100f);
        // The touch point is the screen centre shifted up by 100 px per world unit of the white
        // ball's y, read after the reset, so that the finger lands on the ball.
        Host.TouchDown(0, bianca);
        Host.Step();
        // A 200 px move right over two steps, followed by a release with no position, makes the
        // pull. The asserted -8 on x and 0 on y put the shot straight along -x at the cap, and the
        // counter text drops from 1 to 0.
        Host.TouchMove(0, bianca + new Vector2(200f, 0f));
        Host.Step(2);
        Host.TouchUp(0);
        Host.Step();
        Assert.Equal(-8f, tavolo.pallaBianca.velocity.x, 3);
        Assert.Equal(0f, tavolo.pallaBianca.velocity.y, 3);
        Assert.Equal("0", tavolo.scrittaTiri.text);

        // The white ball stops while the other still rolls: the shot lasts until that one is
        // potted too.
        tavolo.pallaBianca.velocity = Vector3.zero;
        palla.GetComponent<Rigidbody>().velocity = Vector3.right;
        // The velocities are set by hand rather than left to physics, so the table's next step
        // sees a stopped white ball and Palla1 still moving at one unit a second; azioneFerma is
        // expected to stay true.
        Host.Step();
        Assert.True((bool)azioneFerma.GetValue(tavolo));

        // Entering the pocket deactivates Palla1 and counts it. With numeroPalle 1 that is every
        // ball, so the win is expected within the same call.
        Host.Trigger(palla, buca);
        Assert.False(palla.activeSelf);
        Assert.Equal(1, tavolo.palleInBuca);
        // The pocket's sound, then the win's on the same channel.
        Assert.Equal(2, NumeroSuoni(audio));
        // Suonati keeps only each channel's last one-shot, so the two sounds show as vittoria
        // alone: the pocket clip was followed by the win clip on that channel.
        Assert.Equal(new[] { vittoria }, Suonati(audio));
        Host.Step();
        // One more step after the last ball is potted clears azioneFerma.
        Assert.False((bool)azioneFerma.GetValue(tavolo));
    }

    [Fact]
    public void BilliardBallsTrayFlingsTheBallsWhenTheDeviceIsShaken()
    {
        PalleBiliardo vassoio = null;
        Host.Build(() =>
        {
            var prefab = new GameObject("Palla");
            prefab.AddComponent<CircleCollider2D>();
            prefab.AddComponent<Rigidbody2D>();
            vassoio = new GameObject("Vassoio").AddComponent<PalleBiliardo>();
            vassoio.pallaPrefab = prefab;
            vassoio.numPalle = 2;
            vassoio.piano = new GameObject("Piano").transform;
            // The board under the balls is scaled 3 × 3. The test expects three balls after three
            // steps, all of them at rest.
            vassoio.piano.localScale = new Vector3(3f, 3f, 1f);
            vassoio.potenzaShake = 5f;
            vassoio.shakeDetectionThreshold = 2f;
        });
        Host.Step(3);
        Assert.Equal(3, vassoio.palle.Length);
        Assert.All(vassoio.palle, p => Assert.Equal(Vector2.zero, p.GetComponent<Rigidbody2D>().velocity));

        // An acceleration of 10 on x is far above shakeDetectionThreshold 2, so one step should
        // count as a shake and leave every ball with a non-zero velocity.
        Host.SetAcceleration(new Vector3(10f, 0f, 0f));
        Host.Step();
        Assert.All(vassoio.palle, p => Assert.NotEqual(Vector2.zero, p.GetComponent<Rigidbody2D>().velocity));
    }

    [Fact]
    public void ClickPenCountsTheClicksAndStaysOutAfterOneAndGoesBackInAfterTheNext()
    {
        PenClick penna = null;
        Host.Build(() =>
        {
            Telecamera();
            var go = new GameObject("Penna");
            var touchable = NuovoTouchable(go, new Vector3(2f, 2f, 2f));
            penna = go.AddComponent<PenClick>();
            penna.parteMovibile = new GameObject("Pulsante");
            // Three heights describe the pen's button: 1 at rest up, 0.7 at rest down and 0.5 at
            // full press. The asserts read the button's world y against these heights.
            penna.posizioneRiposoSu = new GameObject("Su").transform;
            penna.posizioneRiposoSu.position = new Vector3(0f, 1f, 0f);
            penna.posizioneRiposoGiu = new GameObject("Giu").transform;
            penna.posizioneRiposoGiu.position = new Vector3(0f, 0.7f, 0f);
            penna.particelle = new GameObject("Particelle").AddComponent<ParticleSystem>();
            penna.posizioneTensione = new GameObject("Tensione").transform;
            penna.posizioneTensione.position = new Vector3(0f, 0.5f, 0f);
            // Linear curves and times of 0.1 s keep the motion simple; 15 steps pass after each
            // press or release before the button's y is compared with an end point.
            penna.curvaAnimazionePressione = penna.curvaAnimazioneRitorno = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            penna.tempoPressione = penna.tempoRitorno = 0.1f;
            penna.scrittaClick = new GameObject("Click").AddComponent<UnityEngine.UI.Text>();
            touchable.eventi.onPress.AddListener(t => penna.OnPress());
            touchable.eventi.onRelease.AddListener(t => penna.OnRelease());
        });

        Host.TouchDown(0, new Vector2(500f, 500f));
        // Holding the finger counts the click, puts the pen in Tensione and brings the button to
        // the pressed height 0.5.
        Host.Step(15);
        Assert.Equal("1", penna.scrittaClick.text);
        Assert.Equal(PenClick.StatoPenna.Tensione, penna.statoPenna);
        Assert.Equal(0.5f, penna.parteMovibile.transform.position.y, 3);

        // The first click leaves the pen out, the second lets it back in.
        Host.TouchUp(0);
        Host.Step(15);
        Assert.Equal(PenClick.StatoPenna.RiposoGiu, penna.statoPenna);
        Assert.Equal(0.7f, penna.parteMovibile.transform.position.y, 3);

        // The second press and release count 2 and return the button to y 1, so the rest state
        // alternates between RiposoGiu and RiposoSu on each full click.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step(15);
        Host.TouchUp(0);
        Host.Step(15);
        Assert.Equal("2", penna.scrittaClick.text);
        Assert.Equal(PenClick.StatoPenna.RiposoSu, penna.statoPenna);
        Assert.Equal(1f, penna.parteMovibile.transform.position.y, 3);
    }

    [Fact]
    public void TeddyBearSqueaksWhenItRubsTheFurFastOnly()
    {
        AudioManager audio = null;
        Peluche orso = null;
        GameObject pelo = null;
        var squittio = Clip("squittio");
        Host.Build(() =>
        {
            audio = NuovoAudioManager();
            // The bear is tagged Orso, and the fur component gets no reference to it; the fur
            // meets the bear only through the Trigger2D calls below.
            var go = new GameObject("Orso") { tag = "Orso" };
            go.AddComponent<CircleCollider2D>();
            orso = go.AddComponent<Peluche>();
            orso.myRigid = go.AddComponent<Rigidbody>();
            orso.velocitaLancioSuono = 2f;
            // The eye materials are built with a null shader, because only their identity matters:
            // the test compares them with Assert.Same.
            orso.sogliaOcchi = 1f;
            orso.occhiAperti = new Material((Shader)null);
            orso.occhiChiusi = new Material((Shader)null);
            orso.suoniPanda = new[] { squittio };
            orso.occhi = new GameObject("Occhi").AddComponent<SkinnedMeshRenderer>();
            // Seven material slots are given because the eyes are checked at index 3.
            orso.occhi.sharedMaterials = new Material[7];
            orso.bocca = new GameObject("Bocca").AddComponent<SkinnedMeshRenderer>();
            pelo = new GameObject("Pelo");
            pelo.AddComponent<BoxCollider2D>().isTrigger = true;
            pelo.AddComponent<Pelo>();
        });
        Host.Step();

        // A Stay while the bear's rigidbody is at rest plays nothing.
        Host.Trigger2D(pelo, orso.gameObject, "Stay");
        Assert.Equal(0, NumeroSuoni(audio));

        // The velocity (3, 1, 0) has length about 3.16, above velocitaLancioSuono 2, so the next
        // Stay is expected to play the one squeak.
        orso.myRigid.velocity = new Vector3(3f, 1f, 0f);
        Host.Trigger2D(pelo, orso.gameObject, "Stay");
        Assert.Equal(new[] { squittio }, Suonati(audio));

        // Each second it blinks: the eyes close for a moment, then open again.
        Host.StepSeconds(1f);
        // After one second the closed-eye material is in slot 3, and a quarter second later the
        // open one is back.
        Assert.Same(orso.occhiChiusi, orso.occhi.sharedMaterials[3]);
        Host.StepSeconds(0.25f);
        Assert.Same(orso.occhiAperti, orso.occhi.sharedMaterials[3]);
    }

    [Fact]
    public void PianoKeySoundsWhileFingersAreOnItAndStopsWhenTheLastLeaves()
    {
        PianoforteTasto tasto = null;
        Host.Build(() =>
        {
            Telecamera();
            var go = new GameObject("Tasto");
            // The key is a 4 × 4 box, so touches at x 450 and x 550, 100 px apart, are both
            // expected to land on it.
            var touchable = NuovoTouchable(go, new Vector3(4f, 4f, 1f));
            tasto = go.AddComponent<PianoforteTasto>();
            tasto.audioSource = go.AddComponent<AudioSource>();
            tasto.audioSource.clip = Clip("do", 2f);
            touchable.eventi.onPress.AddListener(t => tasto.Premi());
            touchable.eventi.onRelease.AddListener(tasto.OnRelease);
        });

        // Two fingers press in turn, but Host.Plays counts one Play, so the second press must not
        // restart the 2 s note.
        Host.TouchDown(0, new Vector2(450f, 500f));
        Host.Step();
        Host.TouchDown(1, new Vector2(550f, 500f));
        Host.Step();
        Assert.True(tasto.audioSource.isPlaying);
        Assert.Equal(1, Host.Plays(tasto.audioSource));

        // Lifting the first finger leaves the sound playing; only lifting the second finger, the
        // last one on the key, stops it.
        Host.TouchUp(0);
        Host.Step();
        Assert.True(tasto.audioSource.isPlaying);
        Host.TouchUp(1);
        Host.Step();
        Assert.False(tasto.audioSource.isPlaying);
    }

    [Fact]
    public void SkimmingStoneReflectionFollowsItAndTheStoneTurnsSeeThroughWhenItSinks()
    {
        PietraSkimming pietra = null;
        Transform riflesso = null;
        Host.Build(() =>
        {
            var acqua = new GameObject("Acqua").transform;
            pietra = new GameObject("Pietra").AddComponent<PietraSkimming>();
            // The stone and its reflection share the parent acqua, so copying the stone's
            // localPosition to the reflection gives the same point in the water's space.
            pietra.transform.SetParent(acqua);
            pietra.meshRenderer = pietra.gameObject.AddComponent<MeshRenderer>();
            pietra.materialeNormale = new Material((Shader)null) { name = "Normale" };
            pietra.materialeInabissato = new Material((Shader)null) { name = "Inabissato" };
            riflesso = new GameObject("Riflesso").transform;
            riflesso.SetParent(acqua);
            var specchio = new GameObject("Specchio").AddComponent<RiflessoPietra>();
            specchio.pietra = pietra.transform;
            specchio.riflesso = riflesso;
        });

        // The stone is moved directly before the step, and one frame is expected to be enough for
        // the reflection to copy it.
        pietra.transform.localPosition = new Vector3(3f, 0.5f, 7f);
        Host.Step();
        Assert.Equal(new Vector3(3f, 0.5f, 7f), riflesso.localPosition);

        // The throw's animation events: on the water, then under it.
        pietra.MettiMaterialOpaque();
        // The two material methods are called as plain methods, the way an animation event would
        // call them. Each one swaps sharedMaterial to its own material, which is checked by
        // identity.
        Assert.Same(pietra.materialeNormale, pietra.meshRenderer.sharedMaterial);
        pietra.MettiMaterialTransparent();
        Assert.Same(pietra.materialeInabissato, pietra.meshRenderer.sharedMaterial);
    }

    [Fact]
    public void PinataDropsCandiesOnAHitChangesColourOnTheWayAndBurstsOnTheLastOneShowingTheResetButton()
    {
        AudioManager audio = null;
        UiManager ui = null;
        Pinata pinata = null;
        Host.Build(() =>
        {
            var camera = Telecamera();
            // The pinata's camera gets a 60° field of view and a Shaker with a linear movement
            // curve.
            camera.fieldOfView = 60f;
            audio = NuovoAudioManager();
            ui = new GameObject("UiManager").AddComponent<UiManager>();
            var go = new GameObject("Pinata");
            var touchable = go.AddComponent<Touchable>();
            pinata = go.AddComponent<Pinata>();
            pinata.myCollider = go.AddComponent<SphereCollider>();
            pinata.myRigidbody = go.AddComponent<Rigidbody>();
            pinata.telecamera = camera;
            pinata.shakerTelecamera = camera.gameObject.AddComponent<Shaker>();
            pinata.shakerTelecamera.curvaMovimento = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            pinata.puntoInizialeCorda = new GameObject("Corda").transform;
            pinata.puntoFinaleCorda = new GameObject("FineCorda").transform;
            pinata.particella = new GameObject("Particella").AddComponent<ParticleSystem>();
            pinata.materialePinata = new Material((Shader)null);
            pinata.particellaEsplosione = new GameObject("Esplosione").AddComponent<ParticleSystem>();
            // Seven colours, with red, green and blue repeated; once the last hit lands, the
            // pinata's material is expected to be green.
            pinata.colori = new[] { Color.red, Color.green, Color.blue, Color.yellow, Color.red, Color.green, Color.blue };
            // intervalloVita spans 0 to 60 while the pinata starts with 31 lives, so 31 hits in
            // all bring it to 0.
            pinata.intervalloVita = new Vector2Int(0, 60);
            pinata.vitaPinata = 31;
            pinata.distanzaAttaccoCorda = 0f;
            pinata.canTap = true;
            pinata.suoniBastonate = new[] { Clip("bastonata") };
            pinata.suonoBastonataFinale = Clip("finale");
            // Three candies start inactive under the pinata. Each one has a transition, a mesh and
            // a material to pick from, and an explosion power, and the test counts the active
            // candies after hits.
            pinata.caramelle = new CaramellaPinata[3];
            for (int i = 0; i < 3; i++)
            {
                var c = new GameObject("Caramella" + i);
                c.transform.SetParent(go.transform);
                c.SetActive(false);
                var caramella = pinata.caramelle[i] = c.AddComponent<CaramellaPinata>();
                caramella.transizione = NuovaTransizione(c);
                caramella.meshFilter = c.AddComponent<MeshFilter>();
                caramella.meshRenderer = c.AddComponent<MeshRenderer>();
                caramella.myRigid = c.AddComponent<Rigidbody>();
                caramella.meshDisponibili = new[] { new Mesh() };
                caramella.materialiDisponibili = new[] { new Material((Shader)null) };
                caramella.potenzaEsplosione = 3f;
            }
            pinata.pulsanteResetta = NuovaTransizione(new GameObject("Resetta"));
            // ENTRATA is set while the button starts inactive; the button is expected to show only
            // when the pinata bursts.
            pinata.pulsanteResetta.ENTRATA = true;
            pinata.pulsanteResetta.gameObject.SetActive(false);
            touchable.eventi.onPress.AddListener(pinata.OnPress);
        });
        Host.Step();

        // One hit is a press, one step, a release and then 0.3 s of steps, so each hit's reaction
        // has time to run before the next hit.
        void Colpo() { Host.TouchDown(0, new Vector2(500f, 500f)); Host.Step(); Host.TouchUp(0); Host.StepSeconds(0.3f); }

        Colpo();
        // 31 lives minus one hit leaves 30.
        Assert.Equal(30, pinata.vitaPinata);
        // The hit drops the candy it swaps out and the ones whose life thresholds are passed.
        Assert.Equal(2, pinata.caramelle.Count(c => c.gameObject.activeSelf));
        Assert.True(pinata.myCollider.enabled);

        // Half the span: a burst of the pinata's colour from a candy; at a third the next colour.
        Colpo();
        Assert.Equal(29, pinata.vitaPinata);
        // After the second hit, exactly one particle system is expected under all the candies
        // together.
        Assert.Single(pinata.caramelle.SelectMany(c => c.GetComponentsInChildren<ParticleSystem>()));
        // 29 more hits make 31 in all (1 + 1 + 29), so the life reaches 0 on the last of them.
        for (int i = 0; i < 29; i++) Colpo();
        Assert.Equal(Color.green, pinata.materialePinata.color);

        // With no life left the collider is off, every candy is out and the reset button is
        // active.
        Assert.Equal(0, pinata.vitaPinata);
        Assert.False(pinata.myCollider.enabled);
        Assert.All(pinata.caramelle, c => Assert.True(c.gameObject.activeSelf));
        Assert.True(pinata.pulsanteResetta.gameObject.activeSelf);
        // A knock on each hit, and the burst's sound on the last.
        Assert.Equal(32, NumeroSuoni(audio));
        // CantTouch is expected to be set right after the burst and cleared after a little over 3
        // more seconds.
        Assert.True(ui.CantTouch);
        Host.StepSeconds(3.1f);
        Assert.False(ui.CantTouch);
    }

    [Fact]
    public void PinballFlipsTheArmOfTheHalfHeldScoresOnABumperAndSendsANewBallAfterALostOne()
    {
        AudioManager audio = null;
        Pinball pinball = null;
        GameObject bumper = null;
        var morte = Clip("morte");
        Host.Build(() =>
        {
            Telecamera();
            audio = NuovoAudioManager();
            new GameObject("UiManager").AddComponent<UiManager>();
            pinball = new GameObject("Pinball").AddComponent<Pinball>();
            pinball.braccioSx = new GameObject("BraccioSx").AddComponent<HingeJoint2D>();
            pinball.braccioDx = new GameObject("BraccioDx").AddComponent<HingeJoint2D>();
            pinball.potenzaAlzata = 900f;
            pinball.potenzaRitorno = 300f;
            pinball.scrittaPunti = new GameObject("Punti").AddComponent<TextMesh>();
            // The pinball's camera field takes Camera.main's transform, so the camera made by
            // Telecamera has to be one that Camera.main finds.
            pinball.telecamera = Camera.main.transform;
            pinball.spawner = new GameObject("Spawner").transform;
            pinball.spawner.position = new Vector3(2f, 3f, 0f);
            pinball.lineaMorte = new GameObject("LineaMorte").transform;
            pinball.lineaMorte.position = new Vector3(0f, -5f, 0f);
            pinball.obiettivo = new GameObject("Obiettivo").transform;
            pinball.posizioniObiettivo = new[] { new GameObject("Posizione").transform };
            pinball.suonoMorte = morte;
            // The ball the table copies, parked above the table.
            var pallina = new GameObject("Pallina");
            // The template ball is parked at y 100, far above lineaMorte at -5. The ball in play
            // is the one found at the spawner's (2, 3, 0) after the first step.
            pallina.transform.position = new Vector3(0f, 100f, 0f);
            pallina.AddComponent<CircleCollider2D>();
            var pallinaPinball = pallina.AddComponent<PallinaPinball>();
            pallinaPinball.lineaMorte = pinball.lineaMorte;
            pallinaPinball.pinball = pinball;
            pinball.pallina = pallina.transform;
            bumper = new GameObject("Bumper");
            bumper.AddComponent<CircleCollider2D>().isTrigger = true;
            var scriptBumper = bumper.AddComponent<Pinball_Bumper>();
            scriptBumper.pinballScript = pinball;
            scriptBumper.punteggio = 10;
            scriptBumper.velocitaRitorno = 5f;
            scriptBumper.scalaGigante = 1.5f;
        });
        Host.Step();
        // Single fails if no ball, or more than one, sits exactly at the spawner, so this also
        // checks that the first step spawned exactly one ball there.
        var palla = Object.FindObjectsOfType<PallinaPinball>().Single(p => p.transform.position == new Vector3(2f, 3f, 0f));

        // A finger held on the left half raises the left flipper only, one on the right half the
        // right one; let go, they fall back.
        Host.TouchDown(0, new Vector2(200f, 300f));
        Host.Step();
        // While held, the left arm runs at +potenzaAlzata (900) and the untouched right arm at
        // +potenzaRitorno (300). The right arm uses the opposite signs, -900 when raised, and on
        // release the left arm drops to -300, so each arm's rest speed has the sign opposite to
        // its raise.
        Assert.Equal(900f, pinball.braccioSx.motor.motorSpeed);
        Assert.Equal(300f, pinball.braccioDx.motor.motorSpeed);
        Host.TouchDown(1, new Vector2(800f, 300f));
        Host.Step();
        Assert.Equal(-900f, pinball.braccioDx.motor.motorSpeed);
        Host.TouchUp(0);
        Host.TouchUp(1);
        Host.Step();
        Assert.Equal(-300f, pinball.braccioSx.motor.motorSpeed);
        Assert.Equal(300f, pinball.braccioDx.motor.motorSpeed);

        // The bumper keeps its size until the ball hits it, then swells.
        Assert.Equal(Vector3.one, bumper.transform.localScale);
        // The trigger adds the bumper's punteggio of 10 to the score and its text, and scales the
        // bumper up to scalaGigante, 1.5.
        Host.Trigger2D(palla.gameObject, bumper);
        Assert.Equal(10, pinball.punteggio);
        Assert.Equal("10", pinball.scrittaPunti.text);
        Assert.Equal(1.5f, bumper.transform.localScale.x, 2);

        // Placing the ball at y -6, below lineaMorte's -5, loses it within one step. Unity's
        // overloaded == reports the destroyed component as null, and the death clip is found among
        // the channels' last one-shots.
        palla.transform.position = new Vector3(0f, -6f, 0f);
        Host.Step();
        Assert.True(palla == null);
        Assert.Contains(morte, Suonati(audio));
        // Within 1.1 s a new ball appears, making two PallinaPinball objects together with the
        // template, and the bumper is back to scale 1.
        Host.StepSeconds(1.1f);
        // The ball the table copies and the new one.
        Assert.Equal(2, Object.FindObjectsOfType<PallinaPinball>().Length);
        // The bumper is back to its size.
        Assert.Equal(1f, bumper.transform.localScale.x, 2);
    }

    [Fact]
    public void PotteryClayExpandsWhileTheFingerGoesUpAndShrinksWhenItComesDown()
    {
        Pottery vaso = null;
        GameObject anello = null;
        Host.Build(() =>
        {
            Telecamera();
            // A ControllerFase with no fields set is in the scene; after one step the first ring
            // is expected to be active.
            new GameObject("ControllerFase").AddComponent<ControllerFase>();
            vaso = new GameObject("Pottery").AddComponent<Pottery>();
            vaso.vaso = new GameObject("Vaso").transform;
            vaso.vaso.position = new Vector3(0f, 1f, 0f);
            vaso.containerCollider = new GameObject("Container").transform;
            anello = new GameObject("Anello");
            // The ring starts inactive under containerCollider and is the only entry in colliders.
            anello.SetActive(false);
            anello.transform.SetParent(vaso.containerCollider);
            var touchable = NuovoTouchable(anello, new Vector3(4f, 4f, 1f));
            vaso.colliders = new[] { anello.transform };
            var mesh = new Mesh();
            // Two blend shapes with no deltas are enough for their weights to be set and read;
            // only shape 0 is checked below.
            mesh.AddBlendShapeFrame("Forma0", 100f, null, null, null);
            mesh.AddBlendShapeFrame("Forma1", 100f, null, null, null);
            vaso.mesh = new GameObject("Mesh").AddComponent<SkinnedMeshRenderer>();
            vaso.mesh.sharedMesh = mesh;
            vaso.velocitaRotazione = 10f;
            vaso.modificatoreSuGiu = 1f;
            vaso.maxDeformazione = 100f;
            vaso.modificatoreShrink = 500f;
            touchable.eventi.onPress.AddListener(vaso.Toccato);
            touchable.eventi.onKeep.AddListener(vaso.Premuto);
            touchable.eventi.onRelease.AddListener(vaso.Lasciato);
        });
        Host.Step();
        // The phase controller says the game is at its start: the first ring is there to touch.
        Assert.True(anello.activeSelf);

        // The finger moves 60 px up and is held for six steps. The weight of shape 0 must rise
        // above 0, and colliderPremuto must be on while the finger is down.
        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchMove(0, new Vector2(500f, 560f));
        Host.Step(6);
        float espanso = vaso.mesh.GetBlendShapeWeight(0);
        Assert.True(espanso > 0f);
        Assert.True(vaso.colliderPremuto);

        // Moving to 60 px below the start and holding for four steps must lower the weight below
        // the value recorded on the way up.
        Host.TouchMove(0, new Vector2(500f, 440f));
        Host.Step(4);
        Assert.True(vaso.mesh.GetBlendShapeWeight(0) < espanso);
        Host.TouchUp(0);
        // Releasing clears colliderPremuto after one step.
        Host.Step();
        Assert.False(vaso.colliderPremuto);
    }

    [Fact]
    public void KeyboardKeyTypesItsLetterAfterThePressAndTheDeleteKeyRubsLettersOut()
    {
        AudioManager audio = null;
        Tastiera tastiera = null;
        PulsanteTastiera tasto = null;
        var clic = Clip("clic");
        Host.Build(() =>
        {
            Telecamera();
            audio = NuovoAudioManager();
            tastiera = new GameObject("Tastiera").AddComponent<Tastiera>();
            tastiera.scritta = new GameObject("Scritta").AddComponent<UnityEngine.UI.Text>();
            // The text starts as ci, so the key's letter makes cia, and the deletions later must
            // leave it empty.
            tastiera.scritta.text = "ci";
            tastiera.tempoRipetizione = 0.4f;
            tastiera.suoniTasto = new[] { clic };
            var go = new GameObject("TastoA");
            var touchable = NuovoTouchable(go, new Vector3(2f, 2f, 1f));
            tasto = go.AddComponent<PulsanteTastiera>();
            tasto.lettera = "a";
            tasto.tastiera = tastiera;
            tasto.pulsante = new GameObject("Pulsante");
            tasto.pulsante.AddComponent<MeshRenderer>();
            tasto.curvaPressione = tasto.curvaLascia = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            tasto.suonoPremuto = new[] { Clip("giu") };
            tasto.suonoLasciato = new[] { Clip("su") };
            touchable.eventi.onPress.AddListener(tasto.Premi);
            touchable.eventi.onRelease.AddListener(tasto.Lascia);
        });

        Host.TouchDown(0, new Vector2(500f, 500f));
        // Half a second into the press nothing is typed yet and the key has sunk below local y -1;
        // by 1.1 s in total the letter has been added.
        Host.StepSeconds(0.5f);
        Assert.Equal("ci", tastiera.scritta.text);
        Assert.True(tasto.pulsante.transform.localPosition.y < -1f);
        Host.StepSeconds(0.6f);
        Assert.Equal("cia", tastiera.scritta.text);
        // The key sound is looked for among every channel's last one-shot, because the keyboard's
        // clicks and the key's own down and up clips all play through the same manager.
        Assert.Contains(clic, audio.GetComponentsInChildren<AudioSource>().Select(Host.LastOneShot));
        Host.TouchUp(0);
        Host.StepSeconds(1.1f);
        // After the release and 1.1 s, the key is back at local y 0.
        Assert.Equal(0f, tasto.pulsante.transform.localPosition.y, 3);

        // The delete key held for a little over two repeats.
        tastiera.StartCancella();
        Host.StepSeconds(0.9f);
        // The delete key is held for 0.9 s against a 0.4 s repeat, then released and given another
        // second. The expected empty text means all three letters of cia were removed.
        tastiera.StopCancella();
        Host.StepSeconds(1f);
        Assert.Equal("", tastiera.scritta.text);
    }

    [Fact]
    public void PufferBallStringRunsFromTheBallToItsAnchorAsTheBallIsPulled()
    {
        PufferBall palla = null;
        Host.Build(() =>
        {
            palla = new GameObject("PufferBall").AddComponent<PufferBall>();
            palla.endPoint = new GameObject("Aggancio").transform;
            // The anchor is at (0, 4, 0) and the ball is moved to (1, -2, 0) before one step. Line
            // point 0 must follow the ball and point 1 the anchor, both in world coordinates.
            palla.endPoint.position = new Vector3(0f, 4f, 0f);
            palla.linea = palla.gameObject.AddComponent<LineRenderer>();
        });

        palla.transform.position = new Vector3(1f, -2f, 0f);
        Host.Step();
        Assert.Equal(new Vector3(1f, -2f, 0f), palla.linea.GetPosition(0));
        Assert.Equal(new Vector3(0f, 4f, 0f), palla.linea.GetPosition(1));
    }

    [Fact]
    public void PunchingBagTapPushesTheBagBackAndCountsThePunchTakingNoRepeatUntilTempoHit()
    {
        AudioManager audio = null;
        SaccoBoxe sacco = null;
        var pugno = Clip("pugno");
        Host.Build(() =>
        {
            Telecamera();
            audio = NuovoAudioManager();
            var go = new GameObject("Sacco");
            var touchable = NuovoTouchable(go, new Vector3(2f, 4f, 2f));
            sacco = go.AddComponent<SaccoBoxe>();
            // The bag is pushed by potenzaPugno 0.5 and read at z -0.5, so the back direction of
            // this camera is world -z.
            sacco.telecamera = Camera.main.gameObject;
            sacco.potenzaPugno = 0.5f;
            sacco.tempoHit = 0.2f;
            sacco.asta = new GameObject("Asta").AddComponent<Rigidbody>();
            sacco.astaX = new GameObject("AstaX").AddComponent<Rigidbody>();
            sacco.astaNuova = new GameObject("AstaNuova").AddComponent<Rigidbody>();
            sacco.centroSacco = new GameObject("Centro").transform;
            sacco.particellaTransformSystem = new GameObject("Particelle").AddComponent<ParticleSystem>();
            sacco.particellaTransform = sacco.particellaTransformSystem.transform;
            sacco.suonoPugno = new[] { pugno };
            sacco.volume = 1f;
            sacco.scrittaPugni = new GameObject("Pugni").AddComponent<TextMesh>();
            // One tap event drives two listeners: Colpito moves the bag and counts the punch, and
            // ColpoSfx plays the punch sound.
            touchable.eventi.onTap.AddListener(sacco.Colpito);
            touchable.eventi.onTap.AddListener(sacco.ColpoSfx);
        });
        // Past tempoHit the bag takes a hit.
        Host.StepSeconds(0.3f);
        // Every tap is down, one step, up and one step on the same point, so the second tap
        // exercises the tempoHit gap of 0.2 s on a repeated spot.
        void Tap() { Host.TouchDown(0, new Vector2(500f, 500f)); Host.Step(); Host.TouchUp(0); Host.Step(); }

        Tap();
        // Pushed along the camera's back direction by potenzaPugno.
        Assert.Equal(-0.5f, sacco.transform.position.z, 3);
        Assert.True(sacco.particellaTransformSystem.isPlaying);
        Assert.Equal(new[] { pugno }, Suonati(audio));
        Assert.Equal("1", sacco.scrittaPugni.text);
        // Another tap on the same spot within tempoHit does not count.
        Tap();
        Assert.Equal("1", sacco.scrittaPugni.text);
        // After 0.3 s the bag is back at z 0 and tempoHit has passed, so the third tap counts as
        // the second punch.
        Host.StepSeconds(0.3f);
        Assert.Equal(0f, sacco.transform.position.z, 3);
        Assert.Equal(new Vector3(0f, 0f, 50f), sacco.asta.angularVelocity);
        Tap();
        Assert.Equal("2", sacco.scrittaPugni.text);
    }

    [Fact]
    public void TypewriterTypesACapitalAfterShiftAndMovesTheCarriage()
    {
        ControllerTypewriter macchina = null;
        TypewriterTasto shift = null, tastoA = null;
        Host.Build(() =>
        {
            Telecamera();
            NuovoAudioManager();
            macchina = new GameObject("Typewriter").AddComponent<ControllerTypewriter>();
            macchina.foglio = new GameObject("Foglio").AddComponent<TextMesh>();
            macchina.carrello = new GameObject("Carrello").transform;
            macchina.passoCarrello = new Vector3(-0.1f, 0f, 0f);
            // Every key plays from suoniTasti; one clip is enough, since this test counts no
            // sounds.
            macchina.suoniTasti = new[] { Clip("tac") };
            // Builds one key at the given x, with both a box and a sphere collider; the box is the
            // collider expected to be off while the key is down.
            TypewriterTasto Tasto(string nome, float x)
            {
                var go = new GameObject(nome);
                go.transform.position = new Vector3(x, 0f, 0f);
                var touchable = go.AddComponent<Touchable>();
                var tasto = go.AddComponent<TypewriterTasto>();
                tasto.controller = macchina;
                tasto.colliderBox = go.AddComponent<BoxCollider>();
                tasto.colliderSfera = go.AddComponent<SphereCollider>();
                tasto.tastoTransform = go.transform;
                tasto.scritta = go.AddComponent<TextMesh>();
                touchable.eventi.onPress.AddListener(t => tasto.OnPress());
                touchable.eventi.onRelease.AddListener(t => tasto.OnRelease());
                return tasto;
            }
            shift = Tasto("Shift", -2f);
            // Shift is at x -2 and the letter key at x 2; the presses at screen x 300 and 700 are
            // aimed at them.
            shift.isShift = true;
            tastoA = Tasto("A", 2f);
            tastoA.lettera = "a";
        });

        // Each press must squash the key to a y scale of 0.5 and turn its box collider off, and
        // two steps after the release the box is on again. The loop presses shift, then the letter
        // key twice.
        foreach (var (tasto, x) in new[] { (shift, 300f), (tastoA, 700f), (tastoA, 700f) })
        {
            Host.TouchDown(0, new Vector2(x, 500f));
            Host.Step();
            Assert.Equal(new Vector3(1f, 0.5f, 1f), tasto.tastoTransform.localScale);
            Assert.False(tasto.colliderBox.enabled);
            Host.TouchUp(0);
            Host.Step(2);
            Assert.True(tasto.colliderBox.enabled);
        }
        // Shift capitalises only the next letter, so the three presses type Aa. Only the two
        // letters move the carriage: 2 × -0.1 = -0.2 on x.
        Assert.Equal("Aa", macchina.foglio.text);
        Assert.Equal(-0.2f, macchina.carrello.localPosition.x, 3);
    }

    [Fact]
    public void JigsawPieceDraggedOntoItsSlotSnapsInAndTheFinishedPuzzleGivesWayToTheNextUntilTheLast()
    {
        AudioManager audio = null;
        GameManager gestore = null;
        Puzzle primo = null, ultimo = null;
        Transform timer = null;
        var vittoria = Clip("vittoria");
        // A puzzle of one piece, to drag from (-2, 5, -1) where it is shuffled to its slot at (2, 5, 1).
        Puzzle NuovoPuzzle(int numero)
        {
            // Each puzzle has one piece, one slot and one random place. numPuzzle 11 marks the
            // second puzzle of this test as the last one, whose finish closes the screen.
            var puzzle = new GameObject("Puzzle" + numero).AddComponent<Puzzle>();
            puzzle.numPuzzle = numero;
            puzzle.sogliaIncastro = 0.5f;
            puzzle.curvaIncastro = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            var go = new GameObject("Pezzo");
            go.transform.SetParent(puzzle.transform);
            // The piece's touch box is 1 wide, 0.2 tall and 1 deep, flat as the piece is seen from
            // the camera above it.
            var touchable = NuovoTouchable(go, new Vector3(1f, 0.2f, 1f));
            go.AddComponent<MeshCollider>();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<ShaderFlashController>();
            puzzle.pezzi = new[] { go.transform };
            puzzle.pezziMessi = new bool[1];
            puzzle.incavi = new[] { new GameObject("Incavo").transform };
            puzzle.incavi[0].position = new Vector3(2f, 5f, 1f);
            puzzle.posizioniCasuali = new[] { new Vector3(-2f, 5f, -1f) };
            puzzle.posizionePreso = new GameObject("Preso").transform;
            puzzle.posizioneAppoggiato = new GameObject("Appoggiato").transform;
            puzzle.triggerOverlay = new GameObject("Overlay");
            puzzle.griglia = new GameObject("Griglia").transform;
            puzzle.griglia.gameObject.AddComponent<MeshRenderer>();
            puzzle.flash = new GameObject("Flash", typeof(RectTransform)).AddComponent<SpriteRenderer>();
            puzzle.suonoOtturatore = Clip("otturatore");
            puzzle.suonoPezzoMesso = Clip("messo");
            puzzle.suonoVittoria = vittoria;
            // A press selects piece 0 through the lambda, while begin-drag, drag and release go
            // straight to the puzzle's handlers.
            touchable.eventi.onPress.AddListener(t => puzzle.PezzoSelezionato(0));
            touchable.eventi.onBeginDrag.AddListener(puzzle.OnBeginDrag);
            touchable.eventi.onDrag.AddListener(puzzle.OnDrag);
            touchable.eventi.onRelease.AddListener(puzzle.OnRelease);
            return puzzle;
        }
        Host.Build(() =>
        {
            // A 1000 × 1000 screen and an orthographic camera of size 5 looking straight down from
            // y 15 give 100 px per world unit, with screen x mapping to world x and screen y to
            // world z. So (300, 400) is x -2, z -1, the piece's random place, and (700, 600) is x
            // 2, z 1, its slot.
            Host.SetScreen(1000, 1000);
            var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 15f, 0f);
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            camera.orthographic = true;
            camera.orthographicSize = 5f;
            audio = NuovoAudioManager();
            gestore = new GameObject("GameManager").AddComponent<GameManager>();
            primo = NuovoPuzzle(1);
            ultimo = NuovoPuzzle(11);
            ultimo.gameObject.SetActive(false);
            // The manager gets both puzzles in order; the second starts inactive and is expected
            // to become active once the first is done.
            gestore.puzzle = new[] { primo.gameObject, ultimo.gameObject };
            // The game screen's bars: the timer at local x -100 in a screen at x 500.
            var schermo = new GameObject("Schermo").transform;
            schermo.position = new Vector3(500f, 0f, 0f);
            timer = new GameObject("Timer").AddComponent<ProgressBar>().transform;
            timer.SetParent(schermo);
            timer.localPosition = new Vector3(-100f, 0f, 0f);
            // A PowerBar with two Image children is also in the scene; only the timer bar is read.
            var potenza = new GameObject("PowerBar").AddComponent<PowerBar>().transform;
            new GameObject("Potenza").AddComponent<UnityEngine.UI.Image>().transform.SetParent(potenza);
            new GameObject("Attacco").AddComponent<UnityEngine.UI.Image>().transform.SetParent(potenza);
        });
        void Incastra(Puzzle puzzle)
        {
            // The pieces are shuffled to their random places first.
            Host.StepSeconds(6f);
            // 6 s of steps must leave the piece exactly at its random place before the drag
            // starts.
            Assert.Equal(new Vector3(-2f, 5f, -1f), puzzle.pezzi[0].position);
            // The drag passes through the screen centre in two moves and lets go over the slot's
            // point. With sogliaIncastro 0.5, the piece must snap exactly to (2, 5, 1) and be
            // marked as placed.
            Host.TouchDown(0, new Vector2(300f, 400f));
            Host.Step();
            Host.TouchMove(0, new Vector2(500f, 500f));
            Host.Step();
            Host.TouchMove(0, new Vector2(700f, 600f));
            Host.Step();
            Host.TouchUp(0);
            Host.Step();
            Assert.Equal(new Vector3(2f, 5f, 1f), puzzle.pezzi[0].position);
            Assert.True(puzzle.pezziMessi[0]);
            Assert.False(puzzle.triggerOverlay.activeSelf);
            // A finished puzzle deactivates itself and its overlay.
            Assert.False(puzzle.gameObject.activeSelf);
        }

        Incastra(primo);
        // Three sounds play for the first puzzle, and the win clip is among the channels' last
        // one-shots.
        Assert.Equal(3, NumeroSuoni(audio));
        Assert.Contains(vittoria, Suonati(audio));
        Assert.Equal(1, gestore.puzzleAttuale);
        Assert.True(ultimo.gameObject.activeSelf);
        // The white flash over the placed piece fades out in a second.
        Host.StepSeconds(1.1f);
        // An alpha of 0 after 1.1 s means the flash has faded out completely.
        Assert.Equal(0f, primo.flash.color.a);

        // The last puzzle closes its screen and slides the timer bar away from where it stands.
        Incastra(ultimo);
        Host.Step();
        // One step after the last puzzle, the timer has moved at most 10 units from -100, and 1.1
        // s later it stands at local x -1285, so it slides over time rather than jumping.
        Assert.InRange(timer.localPosition.x, -110f, -100f);
        Host.StepSeconds(1.1f);
        Assert.Equal(-1285f, timer.localPosition.x, 1);
    }

    [Fact]
    public void PaintRollerFollowsTheFingerSprayingTheColourAndOncePaintedNextWallTakesTheNext()
    {
        RulloPittura rullo = null;
        AudioSource suono = null;
        Host.Build(() =>
        {
            Telecamera();
            NuovoAudioManager();
            var muro = new GameObject("Muro");
            muro.transform.position = new Vector3(0f, 0f, 1f);
            var touchable = NuovoTouchable(muro, new Vector3(10f, 10f, 0.1f));
            rullo = new GameObject("Rullo").AddComponent<RulloPittura>();
            suono = rullo.gameObject.AddComponent<AudioSource>();
            // A 5 s clip keeps the roller sound available for the whole stroke.
            suono.clip = Clip("rullo", 5f);
            rullo.colori = new[] { Color.red, Color.blue };
            rullo.velocitaLerp = 1f;
            rullo.particelleVernice = new GameObject("Vernice").AddComponent<ParticleSystem>();
            rullo.rullo = new GameObject("Manico").transform;
            rullo.rulloGirevole = new GameObject("Girevole").transform;
            rullo.rulloGirevole.SetParent(rullo.rullo);
            rullo.scriptCheDisegna = new GameObject("CameraDraw").AddComponent<CameraDrawTexture>();
            // The 2 × 2 texture is the colour check the roller reads; its four pixels are turned
            // blue later to show a painted wall.
            rullo.scriptCheDisegna.textureControlloColore = new Texture2D(2, 2);
            rullo.sogliaCompletato = 0.5f;
            rullo.pareti = new[] { new GameObject("Parete0").AddComponent<MeshRenderer>(), new GameObject("Parete1").AddComponent<MeshRenderer>() };
            rullo.materialeDipinto = new Material((Shader)null) { name = "Dipinto" };
            rullo.materialeMuroDaDipingere = new Material((Shader)null) { name = "DaDipingere" };
            rullo.bottoneMuroSuccessivo = new GameObject("MuroSuccessivo");
            rullo.bottoneMuroSuccessivo.SetActive(false);
            // The next-wall button calls CambiaMuro through its UI onClick, so Host.Click below
            // goes through the same listener as a button press.
            rullo.bottoneMuroSuccessivo.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(rullo.CambiaMuro);
            touchable.eventi.onPress.AddListener(rullo.OnPress);
            touchable.eventi.onKeep.AddListener(rullo.OnKeep);
            touchable.eventi.onRelease.AddListener(rullo.OnRelease);
        });
        Host.Step();
        // One call to CambiaColore makes blue the current colour, which the paint particles' start
        // colour is asserted against below.
        rullo.CambiaColore();

        Host.TouchDown(0, new Vector2(500f, 500f));
        Host.Step();
        // A 200 px upward move held for 0.5 s with velocitaLerp 1 is expected to end with the
        // roller at y 2, its sound at volume 1 and the paint particles shown.
        Host.TouchMove(0, new Vector2(500f, 700f));
        Host.StepSeconds(0.5f);
        Assert.True(suono.isPlaying);
        Assert.Equal(1f, suono.volume, 3);
        Assert.True(rullo.particelleVernice.gameObject.activeSelf);
        Assert.Equal(Color.blue, rullo.particelleVernice.main.startColor.color);
        Assert.Equal(2f, rullo.transform.position.y, 3);

        // The drawing camera now sees the wall painted blue: the release offers the next wall.
        rullo.scriptCheDisegna.textureControlloColore.SetPixels(Enumerable.Repeat(Color.blue, 4).ToArray());
        // The release comes after the texture is turned blue: the particles hide, the sound stops
        // at volume 0, and the next-wall button shows.
        Host.TouchUp(0);
        Host.StepSeconds(0.5f);
        Assert.False(rullo.particelleVernice.gameObject.activeSelf);
        Assert.False(suono.isPlaying);
        Assert.Equal(0f, suono.volume, 3);
        Assert.True(rullo.bottoneMuroSuccessivo.activeSelf);

        // Next wall: the painted one keeps its paint and counts, the next comes up to paint.
        Host.Click(rullo.bottoneMuroSuccessivo);
        // 0.6 s lets the wall change run before the walls' materials and the painted count are
        // checked.
        Host.StepSeconds(0.6f);
        Assert.Same(rullo.materialeDipinto, rullo.pareti[0].sharedMaterial);
        Assert.Same(rullo.materialeMuroDaDipingere, rullo.pareti[1].sharedMaterial);
        Assert.Equal(1, rullo.numParetiDipinte);
        Assert.False(rullo.bottoneMuroSuccessivo.activeSelf);
    }

    [Fact]
    public void ZenStoneIsPickedUpDraggedAndLetGoWithThePointer()
    {
        SassiZen sassiZen = null;
        Pietra pietra = null;
        var forma = new Mesh();
        Host.Build(() =>
        {
            Telecamera();
            sassiZen = new GameObject("SassiZen").AddComponent<SassiZen>();
            sassiZen.containerSassi = new GameObject("Sassi").transform;
            sassiZen.posizionePietraCielo = new GameObject("Cielo").transform;
            sassiZen.scrittaTutorial = new GameObject("ScrittaTutorial");
            sassiZen.sassiZenTutorial = new GameObject("Tutorial").AddComponent<SpriteRenderer>();
            new GameObject("Figlio0").transform.SetParent(sassiZen.transform);
            new GameObject("Figlio1").transform.SetParent(sassiZen.transform);
            var go = new GameObject("Pietra");
            go.transform.SetParent(sassiZen.containerSassi);
            var touchable = NuovoTouchable(go, new Vector3(2f, 2f, 1f));
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshCollider>();
            go.AddComponent<MeshRenderer>();
            pietra = go.AddComponent<Pietra>();
            pietra.myRigid = go.AddComponent<Rigidbody>();
            pietra.raggiungitoreFigliCollider = go.AddComponent<SphereCollider>();
            // The sphere collider starts disabled and is handed to the stone as
            // raggiungitoreFigliCollider.
            pietra.raggiungitoreFigliCollider.enabled = false;
            // One stone and one mesh are used for both the visual and the collider arrays, so
            // after the first step the MeshFilter must hold forma and tipoPietra must be 0, the
            // only index.
            sassiZen.sassi = new[] { go };
            sassiZen.meshSassi = new[] { forma };
            sassiZen.colliderSassi = new[] { forma };
            touchable.eventi.onPress.AddListener(t => sassiZen.PrendiPietra(pietra));
            touchable.eventi.onBeginDrag.AddListener(sassiZen.OnBeginDrag);
            touchable.eventi.onKeep.AddListener(sassiZen.OnKeep);
        });
        Host.Step();
        Assert.Same(forma, pietra.GetComponent<MeshFilter>().sharedMesh);
        Assert.Equal(0, pietra.tipoPietra);

        // EntraPietra sets the static flag Tuvi.Utility.Tutorial.PietraPresa and shows the
        // tutorial text. Because the flag is static, its value stays set for any test that runs
        // later in the same process.
        sassiZen.EntraPietra();
        Assert.True(Tuvi.Utility.Tutorial.PietraPresa);
        Assert.True(sassiZen.scrittaTutorial.activeSelf);

        // This test drives the mouse rather than touches. A press reparents the stone under
        // posizionePietraCielo, marks it held and makes its body kinematic.
        Host.MouseDown(new Vector2(500f, 500f));
        Host.Step();
        Assert.Same(sassiZen.posizionePietraCielo, pietra.transform.parent);
        Assert.True(pietra.isPreso);
        Assert.True(pietra.myRigid.isKinematic);

        // Moving the pointer 200 px right hides the tutorial text after one step. 245 on z is 0.7
        // of the way from the stone's start at 0 to 350, so one frame moves the stone only part of
        // the way.
        Host.MouseMove(new Vector2(700f, 500f));
        Host.Step();
        Assert.False(sassiZen.scrittaTutorial.activeSelf);
        // Eased toward the pointer on the drag plane at depth 350.
        Assert.Equal(245f, pietra.transform.position.z, 1);
        // With the pointer level the held stone did not turn to face down.
        Assert.Equal(0f, pietra.transform.forward.y, 3);

        // Releasing at the same point and taking two steps puts the stone back under
        // containerSassi, with a non-kinematic body.
        Host.MouseUp(new Vector2(700f, 500f));
        Host.Step(2);
        Assert.Same(sassiZen.containerSassi, pietra.transform.parent);
        Assert.False(pietra.isPreso);
        Assert.False(pietra.myRigid.isKinematic);
    }

    /// <summary>A solved cube seen from above and the left, swiped on its top or left centre; mosseMescola turns shuffle it at its start.</summary>
    static System.Collections.Generic.Dictionary<MinifacciaRubik, Vector3> Posti(Rubik rubik) =>
        rubik.GetComponentsInChildren<MinifacciaRubik>().ToDictionary(m => m, m => m.transform.position);

    /// <summary>
    /// Counts the stickers whose world position differs from the recorded one. Unity's Vector3 !=
    /// has a small tolerance, so tiny float drift after turning a layer away and back does not
    /// count as moved.
    /// </summary>
    static int Spostate(Rubik rubik, System.Collections.Generic.Dictionary<MinifacciaRubik, Vector3> posti) =>
        posti.Count(p => p.Key.transform.position != p.Value);

    /// <summary>
    /// Called inside Host.Build by each Rubik test. It sets the screen and camera, builds a solved
    /// sticker cube, and returns the Rubik so the test can set its sound.
    /// </summary>
    static Rubik NuovoRubik(int mosseMescola)
    {
        // The camera sits at (-8.5, 10, 0), tilted 45° down and turned to face +x, orthographic at
        // size 5 on a 1000 × 1000 screen, which gives 100 px per unit. The top centre (0, 1.5, 0)
        // lies on its view axis at screen (500, 500). The left centre (-1.5, 0, 0) lies 3 × 0.707
        // ≈ 2.12 units lower on screen, at about y 288.
        Host.SetScreen(1000, 1000);
        var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.transform.position = new Vector3(-8.5f, 10f, 0f);
        camera.transform.rotation = Quaternion.Euler(45f, 90f, 0f);
        camera.orthographic = true;
        camera.orthographicSize = 5f;
        // Both controller objects are created with no fields set; Rubik_Control.current is read
        // later, in the solve test.
        new GameObject("Rubik_Control").AddComponent<Rubik_Control>();
        new GameObject("Cubo_Control").AddComponent<Cubo_Control>();
        var rubik = new GameObject("Rubik").AddComponent<Rubik>();
        rubik.containerCubo = new GameObject("Cubo").transform;
        rubik.containerCubo.SetParent(rubik.transform);
        // cubetti is empty, so the cube is made of stickers only, all parented under containerCubo
        // together with the six pivots.
        rubik.cubetti = new CubettoRubik[0];
        rubik.sogliaDifferenzaSwipe = 10f;
        rubik.mosseMescola = mosseMescola;
        // Each outer layer's pivot at its middle: right, left, bottom, top, back, front.
        var perni = new[] { Vector3.right, Vector3.left, Vector3.down, Vector3.up, Vector3.back, Vector3.forward };
        rubik.perniRotazione = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            rubik.perniRotazione[i] = new GameObject("Perno" + i).transform;
            rubik.perniRotazione[i].SetParent(rubik.containerCubo);
            rubik.perniRotazione[i].position = perni[i];
        }
        // The walls in the colour order: yellow on top, orange at the back, red in front, white
        // below, green on the left, blue on the right.
        var colori = new[] { ColoreRubik.Giallo, ColoreRubik.Arancione, ColoreRubik.Rosso, ColoreRubik.Bianco, ColoreRubik.Verde, ColoreRubik.Blu };
        var lati = new[] { Direzione.Up, Direzione.Back, Direzione.Front, Direzione.Down, Direzione.Left, Direzione.Right };
        var normali = new[] { Vector3.up, Vector3.back, Vector3.forward, Vector3.down, Vector3.left, Vector3.right };
        var minifacce = new MinifacciaRubik[6][];
        rubik.facceCubo = new FacciaRubik[6];
        for (int f = 0; f < 6; f++)
        {
            rubik.facceCubo[f] = new GameObject("Faccia" + f).AddComponent<FacciaRubik>();
            rubik.facceCubo[f].direzione = lati[f];
            // u and v span the face. Crossing up with itself gives zero, so the top and bottom
            // faces use right as the helper instead. For the top, u = up × right = (0, 0, -1) and
            // v = up × u = (-1, 0, 0).
            Vector3 u = Vector3.Cross(normali[f], Mathf.Abs(normali[f].y) > 0.5f ? Vector3.right : Vector3.up);
            Vector3 v = Vector3.Cross(normali[f], u);
            minifacce[f] = new MinifacciaRubik[9];
            for (int k = 0; k < 9; k++)
            {
                var go = new GameObject("Minifaccia" + f + k);
                go.transform.SetParent(rubik.containerCubo);
                // k covers a 3 × 3 grid, where k % 3 - 1 and k / 3 - 1 each run from -1 to 1, so k
                // 4 is the face centre at the normal times 1.5. On the red front face, k 0 is at
                // (1, 1, 1.5) in the top row and k 8 is at (-1, -1, 1.5) in the bottom row.
                go.transform.position = normali[f] * 1.5f + u * (k % 3 - 1) + v * (k / 3 - 1);
                var minifaccia = minifacce[f][k] = go.AddComponent<MinifacciaRubik>();
                minifaccia.colore = colori[f];
                minifaccia.myCollider = go.AddComponent<BoxCollider>();
                minifaccia.myCollider.size = new Vector3(0.9f, 0.1f, 0.9f);
            }
        }
        // The sticker arrays are handed over in the same order as colori, with yellow at index 0
        // and green at index 4.
        rubik.minifacceGialle = minifacce[0];
        rubik.minifacceArancioni = minifacce[1];
        rubik.minifacceRosse = minifacce[2];
        rubik.minifacceBianche = minifacce[3];
        rubik.minifacceVerdi = minifacce[4];
        rubik.minifacceBlu = minifacce[5];
        // Only two centres, index 4 of the yellow top face and the green left face, get a
        // Touchable, so every swipe in these tests starts on one of them.
        foreach (var centro in new[] { minifacce[0][4], minifacce[4][4] })
        {
            var touchable = centro.gameObject.AddComponent<Touchable>();
            touchable.eventi.onPress.AddListener(t => rubik.OnPressMinifaccia(centro));
            touchable.eventi.onRelease.AddListener(rubik.OnRelase);
            touchable.eventi.onSwipe.AddListener(rubik.OnSwipeMinifaccia);
        }
        return rubik;
    }

    /// <summary>A finger swiped along the screen's row y, over the cube's top or left centre.</summary>
    static void Swipe(float daX, float aX, float y = 500f)
    {
        // A swipe is a touch down, a step, a move to the midpoint, a step, a release at the end
        // point, and then three steps before the caller's asserts.
        Host.TouchDown(0, new Vector2(daX, y));
        Host.Step();
        Host.TouchMove(0, new Vector2((daX + aX) / 2f, y));
        Host.Step();
        Host.TouchUp(0, new Vector2(aX, y));
        Host.Step(3);
    }

    [Fact]
    public void RubikSwipeOnTheTopTurnsTheTopLayerAndSwipingBackSolvesIt()
    {
        AudioManager audio = null;
        Rubik rubik = null;
        var vittoria = Clip("vittoria");
        Host.Build(() =>
        {
            audio = NuovoAudioManager();
            // With mosseMescola 0 the cube starts solved.
            rubik = NuovoRubik(0);
            rubik.suonoVittoria = vittoria;
        });
        Host.Step();

        // One quarter turn of the top layer a swipe: its stickers but the centre move, its red one
        // in front to a side wall; the rest of the cube stays.
        var posti = Posti(rubik);
        // A 200 px swipe right from the top centre turns the top layer a quarter. The top pivot is
        // 90° off identity, and 20 stickers have moved: the top's 8 outer stickers and 3 from each
        // of the four side walls. Red 0, at (1, 1, 1.5), leaves its wall, while yellow 0 turns
        // with the top face and stays correct.
        Swipe(500f, 700f);
        Assert.Equal(90f, Quaternion.Angle(Quaternion.identity, rubik.perniRotazione[3].rotation), 1);
        Assert.Equal(20, Spostate(rubik, posti));
        Assert.False(rubik.minifacceRosse[0].isCorrect);
        Assert.True(rubik.minifacceGialle[0].isCorrect);
        Assert.Equal(0, NumeroSuoni(audio));

        // Swiping 200 px back to the left undoes the turn: the pivot returns to 0°, red 0 is
        // correct again, and the solved cube plays vittoria once and raises contatoreRubik to 1.
        Swipe(500f, 300f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, rubik.perniRotazione[3].rotation), 1);
        Assert.True(rubik.minifacceRosse[0].isCorrect);
        Assert.Equal(new[] { vittoria }, Suonati(audio));
        Assert.Equal(1, Rubik_Control.current.contatoreRubik);

        // A swipe on the left wall's centre turns the left layer: an orange sticker leaves its
        // wall, the cube is no longer solved and the win sound does not play again.
        Swipe(500f, 700f, 288f);
        // Orange 0 sits at (-1, 1, -1.5), in the left layer at x -1, so the left turn moves it;
        // the sound count stays at 1.
        Assert.False(rubik.minifacceArancioni[0].isCorrect);
        Assert.Equal(1, NumeroSuoni(audio));
    }

    [Fact]
    public void RubikCubeStartsShuffledByItsMoves()
    {
        Rubik rubik = null;
        Host.Build(() =>
        {
            NuovoAudioManager();
            // Three shuffle moves; the positions are recorded before any step runs.
            rubik = NuovoRubik(3);
        });
        var posti = Posti(rubik);
        Host.StepSeconds(1f);
        // After a second the shuffle has used up all its moves, the mixing flag is off, and at
        // least one sticker has moved.
        Assert.Equal(0, rubik.mosseMescola);
        Assert.False(rubik.isMixing);
        Assert.True(Spostate(rubik, posti) > 0);
    }

    [Fact]
    public void RubikCubeShuffledOnItsBottomLayerIsNotSolvedByTurningTheTopBack()
    {
        AudioManager audio = null;
        Rubik rubik = null;
        Host.Build(() =>
        {
            audio = NuovoAudioManager();
            rubik = NuovoRubik(1);
            rubik.suonoVittoria = Clip("vittoria");
        });
        // This draw's one shuffle move turns the bottom layer: the side walls' last rows leave their walls.
        Random.InitState(0);
        // With the seed set, a second of steps runs the single move, after which the bottom pivot
        // is 90° off identity.
        Host.StepSeconds(1f);
        Assert.Equal(90f, Quaternion.Angle(Quaternion.identity, rubik.perniRotazione[2].rotation), 1);

        // Turning the top right and back cannot undo a bottom turn: red 8, at (-1, -1, 1.5) in the
        // front face's bottom row, stays off its wall, and no win sound plays.
        Swipe(500f, 700f);
        Swipe(500f, 300f);
        Assert.False(rubik.minifacceRosse[8].isCorrect);
        Assert.Equal(0, NumeroSuoni(audio));
    }

    [Fact]
    public void NailHammerDrivesTheNailUnderTheBlowAndScoresItWhenItIsIn()
    {
        AudioManager audio = null;
        NailHammer martello = null;
        var legno = Clip("legno");
        var chiodoColpito = Clip("chiodo");
        Host.Build(() =>
        {
            var camera = Telecamera();
            audio = NuovoAudioManager();
            var tavola = new GameObject("Tavola");
            tavola.transform.position = new Vector3(0f, 0f, 1f);
            // The board is a 10 × 10 box at z 1 that takes the touches; its Touchable hands only
            // presses to the hammer.
            tavola.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 0.2f);
            var touchable = tavola.AddComponent<Touchable>();
            martello = new GameObject("NailHammer").AddComponent<NailHammer>();
            martello.canTap = true;
            martello.telecamera = camera.gameObject;
            martello.pernoMartelloManico = new GameObject("Manico").transform;
            martello.pernoMartelloTestaHitPoint = new GameObject("Testa").transform;
            martello.pernoMartelloTestaHitPoint.SetParent(martello.pernoMartelloManico);
            // The head point sits one unit along the handle's local -x, and verticeInAlto is
            // rotated 60° about z while verticeInBasso keeps the identity rotation.
            martello.pernoMartelloTestaHitPoint.localPosition = new Vector3(-1f, 0f, 0f);
            martello.verticeInBasso = new GameObject("Basso").transform;
            martello.verticeInAlto = new GameObject("Alto").transform;
            martello.verticeInAlto.rotation = Quaternion.Euler(0f, 0f, 60f);
            martello.particelleLegnoColpito = new GameObject("Legno").AddComponent<ParticleSystem>();
            martello.particelleChiodoColpito = new GameObject("Scintille").AddComponent<ParticleSystem>();
            martello.containerChiodi = new GameObject("Chiodi").transform;
            martello.listaChiodiObj = new System.Collections.Generic.List<GameObject>();
            martello.listaChiodi = new System.Collections.Generic.List<Chiodo>();
            // ~0 has every bit set, so the nail layer mask accepts colliders on any layer.
            martello.layerMaskChiodi = ~0;
            martello.scrittaPunteggio = new GameObject("Punteggio").AddComponent<TextMesh>();
            martello.suoniLegno = new[] { legno };
            martello.suoniChiodo = new[] { chiodoColpito };
            // One place for a nail, so the pattern is always the nail at (2, 0, 0.5).
            martello.posizioniCasuali = new[] { new Vector3(2f, 0f, 0.5f) };
            var prefab = new GameObject("Chiodo");
            // The template nail is parked at (50, 50, 50), away from the board; after one step
            // listaChiodi holds a single nail copied from it.
            prefab.transform.position = new Vector3(50f, 50f, 50f);
            var chiodo = prefab.AddComponent<Chiodo>();
            chiodo.colliderSfera = prefab.AddComponent<SphereCollider>();
            chiodo.colliderSfera.radius = 0.3f;
            chiodo.meshRenderer = prefab.AddComponent<MeshRenderer>();
            chiodo.mesh = prefab.transform;
            chiodo.posizioni = new[] { new GameObject("Su").transform, new GameObject("Giu").transform };
            martello.prefabChiodo = prefab;
            touchable.eventi.onPress.AddListener(martello.OnPress);
        });
        Host.Step();
        Assert.Single(martello.listaChiodi);
        var primo = martello.listaChiodiObj[0];

        // A blow on the bare wood.
        Host.TouchDown(0, new Vector2(300f, 500f));
        Host.Step();
        Host.TouchUp(0);
        // isHammering is already true right after the release, before any further step.
        Assert.True(martello.isHammering);
        // The hammer came down with its head on the touch.
        Assert.Equal(-1f, martello.pernoMartelloManico.position.x, 3);
        // The bare wood plays only the wood clip, and ten steps later the blow is over.
        Assert.Equal(new[] { legno }, Suonati(audio));
        Host.Step(10);
        Assert.False(martello.isHammering);

        // Two blows on the nail: one pose down, then home; a new pattern replaces it.
        for (int i = 0; i < 2; i++)
        {
            // Each blow is a press, a step, a release and ten steps, so the hammer is free again
            // before the next one. After the two blows the score is 1, the first nail's object is
            // destroyed (null by Unity's ==), and a single fresh nail that is not driven in has
            // taken its place.
            Host.TouchDown(0, new Vector2(700f, 500f));
            Host.Step();
            Host.TouchUp(0);
            Host.Step(10);
        }
        Assert.Equal(1, martello.numeroChiodiConficcati);
        Assert.Equal("1", martello.scrittaPunteggio.text);
        Assert.True(primo == null);
        Assert.Single(martello.listaChiodi);
        Assert.False(martello.listaChiodi[0].conficcato);
    }

    [Fact]
    public void WaterLilyBumpSoundsAndBloomsItsFlower()
    {
        AudioManager audio = null;
        Ninfea ninfea = null;
        GameObject altra = null;
        var tonfo = Clip("tonfo");
        Host.Build(() =>
        {
            audio = NuovoAudioManager();
            var go = new GameObject("Ninfea");
            go.AddComponent<CircleCollider2D>();
            go.AddComponent<Rigidbody2D>();
            ninfea = go.AddComponent<Ninfea>();
            // Single-colour arrays set the leaf to green and the flower to magenta, checked after
            // one step while the flower is still hidden.
            ninfea.coloriNinfea = new[] { Color.green };
            ninfea.coloriFiore = new[] { Color.magenta };
            ninfea.spriteFoglia = go.AddComponent<SpriteRenderer>();
            ninfea.fiore = new GameObject("Fiore");
            ninfea.spriteFiore = ninfea.fiore.AddComponent<SpriteRenderer>();
            ninfea.suonoCollisione = tonfo;
            altra = new GameObject("Altra");
            altra.transform.position = new Vector3(1f, 0f, 0f);
            altra.AddComponent<CircleCollider2D>();
        });
        Host.Step();
        Assert.Equal(Color.green, ninfea.spriteFoglia.color);
        Assert.Equal(Color.magenta, ninfea.spriteFiore.color);
        Assert.False(ninfea.fiore.activeSelf);

        // One 2D collision with the other collider shows the flower and plays the thud once.
        Host.Collide2D(ninfea.gameObject, altra, "Enter", new Vector2(1f, 0f));
        Assert.True(ninfea.fiore.activeSelf);
        Assert.Equal(new[] { tonfo }, Suonati(audio));
    }

    [Fact]
    public void PressureWasherSpraysWhileHeldAimingTheLanceAndOnceCleanNextSwapsTheTile()
    {
        PressureWashing idropulitrice = null;
        Transizione avanti = null;
        Host.Build(() =>
        {
            Telecamera();
            var go = new GameObject("Pathway");
            go.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 0.2f);
            var touchable = go.AddComponent<Touchable>();
            idropulitrice = go.AddComponent<PressureWashing>();
            ParticleSystem Particelle(string nome, float rate)
            {
                var p = new GameObject(nome).AddComponent<ParticleSystem>();
                // emission is a module struct that passes its changes on to the particle system,
                // so setting rateOverTime on the copy still changes p. Each system gets a
                // different rate, so the test can tell which one has its rate restored.
                var emissione = p.emission;
                emissione.rateOverTime = rate;
                return p;
            }
            idropulitrice.particellaSpruzzo = Particelle("Spruzzo", 0f);
            idropulitrice.particellaSchizzo = Particelle("Schizzo", 30f);
            idropulitrice.gettoSpruzzo = Particelle("Getto", 40f);
            idropulitrice.pennelloIdroRosso = Particelle("Rosso", 50f);
            idropulitrice.pennelloIdroBlu = Particelle("Blu", 60f);
            idropulitrice.pennelloTrail = new GameObject("Trail").AddComponent<TrailRenderer>();
            idropulitrice.pernoAsta = new GameObject("Asta").transform;
            idropulitrice.suonoIdropulitrice = go.AddComponent<AudioSource>();
            // volumeMassimo 0.8 with velocitaLerpSuono 50 is the volume asserted after the five
            // steps of the press.
            idropulitrice.volumeMassimo = 0.8f;
            idropulitrice.velocitaLerp = 50f;
            idropulitrice.velocitaLerpSuono = 50f;
            idropulitrice.offsetVettore = new Vector3(0f, 1f, 0f);
            idropulitrice.sogliaCompletato = 0.5f;
            idropulitrice.velocitaSwapTile = 0.2f;
            // The path's tiles one above the other, a tile's height (150) apart.
            foreach (var nome in new[] { "Alto", "Mezzo", "Basso" })
            {
                var tile = new GameObject(nome).AddComponent<TilePathway>();
                // The tiles sit at y 150, 0 and -150. The middle one is the tile being washed, and
                // after the swap it is expected at the top, at y 150.
                tile.transform.position = new Vector3(0f, nome == "Alto" ? 150f : nome == "Mezzo" ? 0f : -150f, 0f);
                if (nome == "Alto") idropulitrice.tileInAlto = tile;
                else if (nome == "Mezzo") idropulitrice.tileInMezzo = tile;
                else idropulitrice.tileInBasso = tile;
            }
            idropulitrice.scriptCameraDraw = new GameObject("CameraDraw").AddComponent<CameraDrawTexture>();
            idropulitrice.scriptCameraDraw.textureControlloColore = new Texture2D(2, 2);
            avanti = new GameObject("Avanti").AddComponent<Transizione>();
            // The next button grows from scale zero to one over 0.1 s when it enters, with ENTRATA
            // set, and a click on it calls SwapTile.
            avanti.animazioneEntrata = new Transizione.AnimazioneCompleta { SCALA = true, scala = new Transizione.AnimazioneScala { scala = Vector3.one, parametri = new ParametriAnimazione { durata = 0.1f } } };
            avanti.animazioneUscita = new Transizione.AnimazioneCompleta();
            avanti.ENTRATA = true;
            avanti.transform.localScale = Vector3.zero;
            idropulitrice.bottoneAvanti = avanti;
            avanti.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(idropulitrice.SwapTile);
            touchable.eventi.onPress.AddListener(idropulitrice.OnPress);
            touchable.eventi.onKeep.AddListener(idropulitrice.OnKeep);
            touchable.eventi.onRelease.AddListener(idropulitrice.OnRelease);
        });
        Host.Step();
        // After one step the red brush's rate reads 0, so its configured 50 is expected back only
        // while the finger is down.
        Assert.Equal(0f, idropulitrice.pennelloIdroRosso.emission.rateOverTime.constant);

        // A press 200 px above the centre puts the lance pivot at y 3 after five steps. That is 2
        // units for the 200 px, as the roller's stroke moves 2 units, plus offsetVettore's 1.
        Host.TouchDown(0, new Vector2(500f, 700f));
        Host.Step(5);
        Assert.Equal(50f, idropulitrice.pennelloIdroRosso.emission.rateOverTime.constant);
        Assert.True(idropulitrice.particellaSpruzzo.isPlaying);
        Assert.Equal(3f, idropulitrice.pernoAsta.position.y, 1);
        Assert.Equal(0.8f, idropulitrice.suonoIdropulitrice.volume, 2);

        Host.TouchUp(0);
        Host.Step();
        Assert.Equal(0f, idropulitrice.pennelloIdroRosso.emission.rateOverTime.constant);
        Assert.False(idropulitrice.particellaSpruzzo.isPlaying);
        // The path is not yet clean, so after the release the next button is still at scale zero.
        Assert.Equal(Vector3.zero, avanti.transform.localScale);

        // Now the drawing camera sees the path cleaned.
        idropulitrice.scriptCameraDraw.textureControlloColore.SetPixels(new[] { Color.white, Color.white, Color.white, Color.white });
        // A second touch, id 1, only presses and lifts. With the texture fully white, the next
        // button has grown to full size 0.3 s later.
        Host.TouchDown(1, new Vector2(500f, 500f));
        Host.Step();
        Host.TouchUp(1);
        Host.StepSeconds(0.3f);
        Assert.Equal(Vector3.one, avanti.transform.localScale);

        // "Next": the washed middle tile is lifted out a tile's height and set down at the top.
        Host.Click(avanti.gameObject);
        // The test waits 0.8 s at velocitaSwapTile 0.2, after which the tile that was in the
        // middle sits at (0, 150, 0).
        Host.StepSeconds(0.8f);
        Assert.Equal(new Vector3(0f, 150f, 0f), idropulitrice.tileInMezzo.transform.position);
    }

    [Fact]
    public void CuckooClockTapSendsTheBirdOutAndTakesNoNewTapUntilTheSongEnds()
    {
        AudioManager audio = null;
        OrologioCucu orologio = null;
        Host.Build(() =>
        {
            Telecamera();
            audio = NuovoAudioManager();
            var go = new GameObject("Orologio");
            var touchable = NuovoTouchable(go, new Vector3(2f, 2f, 2f));
            orologio = go.AddComponent<OrologioCucu>();
            // Each Muovi gets an empty list of animation events and a linear curve; one is made
            // for the bird and one for each side of the pendulum.
            Muovi NuovoMuovi(string nome) { var m = new GameObject(nome).AddComponent<Muovi>(); m.eventiAnimazione = new Muovi.EventoAnimazione[0]; m.curva = AnimationCurve.Linear(0f, 0f, 1f, 1f); return m; }
            orologio.uccellino = NuovoMuovi("Uccellino");
            orologio.pendoloSinistra = NuovoMuovi("PendoloSinistra");
            orologio.pendoloDestra = NuovoMuovi("PendoloDestra");
            orologio.lancettaMinuti = new GameObject("Minuti").AddComponent<Rotazione>();
            orologio.lancettaOre = new GameObject("Ore").AddComponent<Rotazione>();
            // The cuckoo clip lasts 1 s, which is how long new taps are expected to be ignored.
            orologio.suonoUccellino = Clip("cucu", 1f);
            touchable.eventi.onTap.AddListener(orologio.OnTap);
        });
        void Tap() { Host.TouchDown(0, new Vector2(500f, 500f)); Host.Step(); Host.TouchUp(0); Host.Step(); }

        Tap();
        // The first tap starts both hands and plays the cuckoo clip on one channel.
        Assert.True(orologio.lancettaMinuti.isPlaying);
        Assert.True(orologio.lancettaOre.isPlaying);
        Assert.Equal(new[] { orologio.suonoUccellino }, Suonati(audio));
        // A second tap straight away plays nothing more, because the song is still running.
        Tap();
        Assert.Equal(1, NumeroSuoni(audio));
        Host.StepSeconds(1f);
        // The hands turn for one cycle of their one-shot, then stop.
        Assert.False(orologio.lancettaMinuti.isPlaying);
        Assert.False(orologio.lancettaOre.isPlaying);
        // After the second has passed, the hands have stopped, and a new tap plays the song again,
        // for two sounds in all.
        Tap();
        Assert.Equal(2, NumeroSuoni(audio));
    }
}
