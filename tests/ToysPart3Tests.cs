/*
 * Drives a series of toy controllers with scripted touches, time steps and physics contacts, then
 * checks the state each controller leaves behind. Each test builds its objects inside Host.Build
 * and wires Touchable events to the controller's handlers. It then alternates Host touch calls
 * with Host.Step or Host.StepSeconds and asserts on fields, transforms, sounds and particles. The
 * helpers at the top supply the pieces: Tocchevole makes a box-shaped touch target, Schermo turns
 * unit coordinates into screen points, and Riempi fills whatever public references a test leaves
 * empty. Because of Riempi, a test sets the fields it cares about before calling it and adjusts
 * the filled objects after. Singletons such as AudioManager.Instance, GameManager.Instance and
 * Score.Instance, and the static Dependencies and Popups, are read by tests that build or
 * configure them.
 */
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

public class ToysPart3Tests : TestBase
{
    /// <summary>
    /// A mono clip of 4410 samples at 44100 Hz, a tenth of a second long. Assertions compare clips
    /// by reference or by name, for example StartsWith("pop") in the bubble test.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 4410, 1, 44100, false);

    /// A Touchable with a box of the given size at the given place.
    static Touchable Tocchevole(string name, Vector3 posizione, Vector3 dimensione)
    {
        // The collider is sized in local units. With the default scale, it covers dimensione
        // centred on posizione, so a test touches it by passing Schermo the same x and y it gave
        // the object.
        var go = new GameObject(name);
        go.transform.position = posizione;
        go.AddComponent<BoxCollider>().size = dimensione;
        return go.AddComponent<Touchable>();
    }

    /// <summary>
    /// Converts units to pixels at 100 pixels per unit around the point (500, 500). For example,
    /// Schermo(3f, 2f) is (800, 700), and Schermo(-2f, -0.3f) lies 30 pixels below Schermo(-2f,
    /// 0f).
    /// </summary>
    static Vector2 Schermo(float x, float y) => new Vector2(500f + 100f * x, 500f + 100f * y);

    /// Gives every public scene reference the test leaves unset (engine components, transforms,
    /// curves, gradients, materials, clips) an object of its own, as the scene's inspector would.
    static T Riempi<T>(T c) where T : Component
    {
        // Only public instance fields are visited, so properties, private fields and static fields
        // keep whatever the component already holds.
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object v = f.GetValue(c), nuovo = null;
            // A field counts as unset when it is null or is a Unity object that compares equal to
            // null. Anything the test already assigned is skipped, which is why tests set their
            // own values before calling Riempi.
            if (v != null && !(v is Object o && o == null)) continue;
            var t = f.FieldType;
            // Only engine types are filled. Concrete components from a UnityEngine namespace each
            // get their own new GameObject named after the field. Curves become a linear 0-to-1
            // curve, gradients an empty Gradient, and materials a Material with no shader. Clips
            // and clip or material arrays get one clip or a one-element array. The game's own
            // component types stay null, so tests must build those themselves.
            if (t == typeof(Transform)) nuovo = new GameObject(f.Name).transform;
            else if (t == typeof(GameObject)) nuovo = new GameObject(f.Name);
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) nuovo = new GameObject(f.Name).AddComponent(t);
            else if (t == typeof(AnimationCurve)) nuovo = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            else if (t == typeof(Gradient)) nuovo = new Gradient();
            else if (t == typeof(Material)) nuovo = new Material((Shader)null);
            else if (t == typeof(AudioClip)) nuovo = Clip(f.Name);
            else if (t == typeof(AudioClip[])) nuovo = new[] { Clip(f.Name) };
            else if (t == typeof(Material[])) nuovo = new[] { new Material((Shader)null) };
            // A field of any other type gets nothing and keeps its null.
            if (nuovo != null) f.SetValue(c, nuovo);
        }
        // Returning the component allows the call inside an expression; every test here calls it
        // as a statement.
        return c;
    }

    [Fact]
    public void SeaviewASipDrainsTheCupAndItFillsBackUp()
    {
        ControllerSeaview seaview = null;
        Host.Build(() =>
        {
            Telecamera();
            seaview = new GameObject("Seaview").AddComponent<ControllerSeaview>();
            seaview.luna = new GameObject("Luna").transform;
            // The moon is given one child before Riempi runs, because Riempi fills fields and
            // never adds children.
            new GameObject("Disco").transform.SetParent(seaview.luna);
            // The raised liquid mark is set by hand at y = 1, so Riempi skips it. The end of the
            // test expects the cup's liquid to climb back to exactly this height.
            seaview.posizioneLiquidoInAlto = new GameObject("Alto").transform;
            seaview.posizioneLiquidoInAlto.position = new Vector3(0f, 1f, 0f);
            // Riempi supplies the remaining references, including the liquidoTazza transform and
            // the suonoIngranaggio source on which the sip sound is checked.
            Riempi(seaview);
            var tazza = Tocchevole("Tazza", Vector3.zero, Vector3.one);
            // OnPressTazza takes no argument, so a lambda drops the Touchable that the event
            // passes.
            tazza.eventi.onPress.AddListener(t => seaview.OnPressTazza());
            var orologio = Tocchevole("Orologio", new Vector3(3f, 0f, 0f), Vector3.one);
            // The clock takes press, keep and release, so a drag on it is followed frame by frame.
            orologio.eventi.onPress.AddListener(seaview.OnPressOrologio);
            orologio.eventi.onKeep.AddListener(seaview.OnKeepOrologio);
            orologio.eventi.onRelease.AddListener(seaview.OnReleaseOrologio);
        });
        Host.Step();

        // Ten steps holding the cup, then release. The first sip clip plays, and the liquid has
        // dropped below its raised height of 1 without emptying (0.1 to 0.5).
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step(10);
        Host.TouchUp(0);
        Assert.Equal(seaview.suoniSipping[0], Host.LastOneShot(seaview.suonoIngranaggio));
        Assert.InRange(seaview.liquidoTazza.position.y, 0.1f, 0.5f);
        // Six seconds later, the liquid stands back at the raised height, checked to two decimals.
        Host.StepSeconds(6f);
        Assert.Equal(1f, seaview.liquidoTazza.position.y, 2);

        // The day runs on by a twentieth a second; dragging the clock 2 units up takes it back a tenth.
        float ora = seaview.oraDelGiorno;
        Host.TouchDown(1, Schermo(3f, 0f));
        Host.Step();
        Host.TouchMove(1, Schermo(3f, 2f));
        Host.Step();
        Host.TouchUp(1);
        // Two steps run between reading ora and this check, so the day advances by 2 * FrameTime /
        // 20 while the 2-unit drag takes off 0.1. The result is compared to four decimals.
        Assert.Equal(ora + 2f * Host.FrameTime / 20f - 0.1f, seaview.oraDelGiorno, 4);
    }

    [Fact]
    public void SawStrokesCutTheSliceOffAndCountTheCut()
    {
        ControllerSega sega = null;
        TrancioTronco primo = null;
        Host.Build(() =>
        {
            Telecamera();
            sega = new GameObject("Sega").AddComponent<ControllerSega>();
            // Punto makes a bare marker transform at (x, y, 0).
            Transform Punto(float x, float y) { var t = new GameObject("Punto").transform; t.position = new Vector3(x, y, 0f); return t; }
            // The stroke runs from x = -1 to x = 1 at height 1. One object serves both as the
            // saw's low limit and as the low limit at zero progress. The low limit at full
            // progress sits 2 units lower, at y = -1.
            sega.posizioneSegaMinima = sega.posizioneSegaMinimaProgresso_0 = Punto(-1f, 1f);
            sega.posizioneSegaMassima = Punto(1f, 1f);
            sega.posizioneSegaMinimaProgresso_1 = Punto(-1f, -1f);
            // velocitaSega 1 counts one unit of progress per unit of stroke. velocitaLerpSega 50
            // is high enough for the saw to reach the finger within the single step the test
            // waits. progressoMassimo 3 is the stroke length that finishes a cut.
            sega.velocitaSega = 1f;
            sega.velocitaLerpSega = 50f;
            sega.progressoMassimo = 3f;
            sega.listaTranci = new System.Collections.Generic.List<TrancioTronco>();
            sega.particelleSegatura = new GameObject("Segatura").AddComponent<ParticleSystem>().transform;
            // Trancio builds a slice with a kinematic Rigidbody. One copy serves as the prefab and
            // another as the slice in place, kept in primo so the test can check that it drops.
            TrancioTronco Trancio() { var t = new GameObject("Trancio").AddComponent<TrancioTronco>(); t.myRigidbody = t.gameObject.AddComponent<Rigidbody>(); t.myRigidbody.isKinematic = true; return t; }
            sega.trancioPrefab = Trancio().gameObject;
            sega.trancioAttuale = primo = Trancio();
            sega.scrittaPunteggio = new GameObject("Punteggio").AddComponent<UnityEngine.UI.Text>();
            Riempi(sega);
            // The log is 6 by 6 units around the origin, so every stroke point lands on it.
            var tronco = Tocchevole("Tronco", Vector3.zero, new Vector3(6f, 6f, 1f));
            tronco.eventi.onPress.AddListener(sega.OnPress);
            tronco.eventi.onKeep.AddListener(sega.OnKeep);
            tronco.eventi.onRelease.AddListener(sega.OnRelease);
        });
        Host.Step();

        // First stroke: from x = -1 to 0.5 is 1.5 units at velocitaSega 1. That gives progress 1.5
        // and puts the saw at the finger's x with y and z at 0.
        Host.TouchDown(0, Schermo(-1f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(0.5f, 0f));
        Host.Step();
        Assert.Equal(1.5f, sega.progresso, 3);
        Assert.Equal(new Vector3(0.5f, 0f, 0f), sega.sega.position);
        // Second stroke, back to -1, adds another 1.5 and reaches progressoMassimo 3. The cut is
        // scored as "1", the old slice stops being kinematic, a new slice replaces it and progress
        // returns to 0.
        Host.TouchMove(0, Schermo(-1f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();

        Assert.Equal("1", sega.scrittaPunteggio.text);
        Assert.False(primo.myRigidbody.isKinematic);
        Assert.NotSame(primo, sega.trancioAttuale);
        Assert.Equal(0f, sega.progresso);
    }

    [Fact]
    public void SimpleDimplePressPopsTheBubbleAndTheFlipTurnsTheBoard()
    {
        ControllerSimpleDimple dimple = null;
        ContenitoreSimpleDimple lato = null;
        var bolle = new BollaSimpleDimple[2];
        Host.Build(() =>
        {
            Telecamera();
            // The AudioManager is built first because the pop is later read from its first child
            // AudioSource. GameManager holds four clips whose names all start with "pop".
            new GameObject("Audio").AddComponent<AudioManager>();
            new GameObject("GameManager").AddComponent<GameManager>().suoni = new[] { Clip("pop0"), Clip("pop1"), Clip("pop2"), Clip("pop3") };
            lato = new GameObject("Lato").AddComponent<ContenitoreSimpleDimple>();
            var mesh = new Mesh();
            // One mesh shared by both bubbles, with three blend shapes in this order, so index 0
            // is Premuta, the shape a press drives. Each shape has a single frame at weight 100
            // and no vertex deltas.
            foreach (var nome in new[] { "Premuta", "Up", "Down" }) mesh.AddBlendShapeFrame(nome, 100f, null, null, null);
            for (int i = 0; i < 2; i++)
            {
                // Bubbles sit at x = -1 and x = 1 under the board lato, so turning the board
                // carries both.
                var touchable = Tocchevole("Bolla" + i, new Vector3(i * 2f - 1f, 0f, 0f), Vector3.one);
                touchable.transform.SetParent(lato.transform);
                bolle[i] = touchable.gameObject.AddComponent<BollaSimpleDimple>();
                // Both bubbles start Up, with a 0.5 s press animation on a linear curve.
                bolle[i].direzioneAttuale = Direzione.Up;
                bolle[i].durataAnimazioneBolla = 0.5f;
                bolle[i].curvaPremuta = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                bolle[i].skinnedMesh = touchable.gameObject.AddComponent<SkinnedMeshRenderer>();
                bolle[i].skinnedMesh.sharedMesh = mesh;
                bolle[i].contenitore = lato;
                touchable.eventi.onPress.AddListener(bolle[i].OnPress);
            }
            // The controller gets its own AudioSource and a turn clip, and the one board it flips.
            dimple = new GameObject("SimpleDimple").AddComponent<ControllerSimpleDimple>();
            dimple.gameObject.AddComponent<AudioSource>();
            dimple.suonoGirata = Clip("girata");
            dimple.simpleDimples = new[] { lato };
        });
        Host.Step();

        // Press bubble 0 at x = -1. After 0.3 s it is Down while bubble 1 is still Up. Its Premuta
        // weight has risen past 0.5, a pop has played, and the controller's own AudioSource is
        // playing too.
        Host.TouchDown(0, Schermo(-1f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.StepSeconds(0.3f);
        Assert.Equal(Direzione.Down, bolle[0].direzioneAttuale);
        Assert.Equal(Direzione.Up, bolle[1].direzioneAttuale);
        Assert.True(bolle[0].skinnedMesh.GetBlendShapeWeight(0) > 0.5f);
        Assert.StartsWith("pop", Host.LastOneShot(AudioManager.Instance.GetComponentsInChildren<AudioSource>()[0]).name);
        Assert.True(dimple.GetComponent<AudioSource>().isPlaying);

        // After the press has settled, Gira flips the board. 1.2 s later it stands at 180 degrees
        // about y, and each bubble's direction is swapped (bubble 0 Up, bubble 1 Down). The match
        // is not ended.
        Host.StepSeconds(2f);
        dimple.Gira();
        Host.StepSeconds(1.2f);
        Assert.Equal(180f, lato.transform.eulerAngles.y, 1);
        Assert.Equal(Direzione.Up, bolle[0].direzioneAttuale);
        Assert.Equal(Direzione.Down, bolle[1].direzioneAttuale);
        Assert.False(GameManager.Instance.partitaConclusa);
    }

    [Fact]
    public void SoapCutTheKnifeCutsThePiecesOffAndANewBarIsBuilt()
    {
        ControllerSoapCut sapone = null;
        ColtelloSoapCut coltello = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("Audio").AddComponent<AudioManager>();
            sapone = new GameObject("SoapCut").AddComponent<ControllerSoapCut>();
            // A single bar size, 2 by 1 by 1, in one colour. With 1-unit squares, it is expected
            // to split into two pieces along x.
            sapone.dimensioniSaponetta = new[] { new Vector3(2f, 1f, 1f) };
            sapone.coloriSaponetta = new[] { Color.green };
            sapone.dimensioneQuadrotto = 1f;
            // Pezzo builds a piece prefab: a box collider to be hit, a kinematic Rigidbody that
            // holds it until cut, and a renderer to take the bar's colour.
            GameObject Pezzo(string nome)
            {
                var pezzo = new GameObject(nome);
                pezzo.AddComponent<BoxCollider>();
                pezzo.AddComponent<Rigidbody>().isKinematic = true;
                pezzo.AddComponent<MeshRenderer>();
                return pezzo;
            }
            // Three prefab kinds (centre, side and corner); the controller picks which kind each
            // piece uses.
            sapone.prefabCentro = Pezzo("Centro");
            sapone.prefabLato = Pezzo("Lato");
            sapone.prefabVertice = Pezzo("Vertice");
            Riempi(sapone);
            // The knife follows the table's onKeep and reports cuts to sapone through its
            // controller field.
            coltello = new GameObject("Coltello").AddComponent<ColtelloSoapCut>();
            coltello.gameObject.AddComponent<BoxCollider>();
            coltello.controller = sapone;
            // The table is 8 by 8 units, set 1 unit along z, and takes the knife's drag.
            var tavolo = Tocchevole("Tavolo", new Vector3(0f, 0f, 1f), new Vector3(8f, 8f, 1f));
            tavolo.eventi.onKeep.AddListener(coltello.OnKeep);
        });
        // ResettaSaponetta is called once Build has finished. 1.2 s later the bar has two
        // children: the first is centred at local x = -0.5 (pieces at -0.5 and 0.5 across the
        // 2-unit length) and its material is green.
        sapone.ResettaSaponetta();
        Host.StepSeconds(1.2f);
        Assert.Equal(2, sapone.containerSaponetta.childCount);
        var primo = sapone.containerSaponetta.GetChild(0);
        Assert.Equal(-0.5f, primo.localPosition.x, 3);
        Assert.Equal(Color.green, primo.GetComponent<MeshRenderer>().sharedMaterial.color);

        // The touch starts at (1, 2) and moves to (-0.5, 0). The knife ends at the finger's x,
        // over the first piece.
        Host.TouchDown(0, Schermo(1f, 2f));
        Host.Step();
        Host.TouchMove(0, Schermo(-0.5f, 0f));
        Host.Step();
        Assert.Equal(-0.5f, coltello.transform.position.x, 3);
        // The first contact with the first piece frees it and plays exactly one sound on the
        // AudioManager's first channel.
        Host.Trigger(coltello.gameObject, primo.gameObject);
        Assert.False(primo.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, Host.OneShots(AudioManager.Instance.GetComponentsInChildren<AudioSource>()[0]));
        // A second contact with the same piece, then one with the other piece, before the finger
        // lifts.
        Host.Trigger(coltello.gameObject, primo.gameObject);
        Host.Trigger(coltello.gameObject, sapone.containerSaponetta.GetChild(1).gameObject);
        // Lifting the finger after cutting blocks taps until the next bar is ready.
        Host.TouchUp(0);
        Assert.False(sapone.canTap);

        // 1.5 s later taps are allowed again, and two fresh pieces stand in the container, held
        // kinematic.
        Host.StepSeconds(1.5f);
        Assert.True(sapone.canTap);
        Assert.Equal(2, sapone.containerSaponetta.childCount);
        Assert.True(sapone.containerSaponetta.GetChild(0).GetComponent<Rigidbody>().isKinematic);
    }

    // An orthographic camera 10 units above the ground looking down: screen x is world x, screen y is world z.
    static Camera TelecameraDallAlto(string nome = "Camera")
    {
        // The base camera's name, position and rotation are overridden. Euler(90, 0, 0) pitches it
        // straight down the -y axis from y = 10.
        var camera = Telecamera();
        camera.name = nome;
        camera.transform.position = new Vector3(0f, 10f, 0f);
        camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        return camera;
    }

    [Fact]
    public void FencePaintTheBrushPaintsWhereItIsDraggedAndThePaintedFenceEarns()
    {
        ControllerStaccionata recinto = null;
        Host.Build(() =>
        {
            TelecameraDallAlto();
            new GameObject("GameManager").AddComponent<GameManager>();
            new GameObject("Audio").AddComponent<AudioManager>();
            var osservatore = new GameObject("Observer").AddComponent<Observer>();
            // Each finished fence pays 5 units of currency; a new fence is due every 100 metres.
            osservatore.metriPerNuovaStaccionata = 100;
            osservatore.valutaPerStaccionata = 5;
            var disegno = new GameObject("Disegno").AddComponent<CameraDrawTexture>();
            // A 16 by 16 drawing with a 0.5 screen radius, seen through its own top-down camera.
            disegno.width = disegno.height = 16;
            disegno.raggioSchermoDaMettere = 0.5f;
            disegno.renderTextureCamera = new RenderTexture(16, 16, 0);
            disegno.telecameraCheDisegna = TelecameraDallAlto("Disegna");
            // The drawing camera is untagged, so Camera.main never returns it.
            disegno.telecameraCheDisegna.tag = "Untagged";
            recinto = new GameObject("Staccionata").AddComponent<ControllerStaccionata>();
            recinto.scriptCheDisegna = disegno;
            recinto.staccionataCorrente = new GameObject("Recinto");
            recinto.staccionataCorrente.AddComponent<MeshRenderer>();
            recinto.staccionataCorrente.AddComponent<MeshFilter>();
            recinto.pennelloTransform = new GameObject("Pennello").transform;
            // The brush starts at x = 2, 1 unit above the ground. Seen from above, Schermo(2f, 0f)
            // lands on it.
            recinto.pennelloTransform.position = new Vector3(2f, 1f, 0f);
            recinto.pennelloTransform.gameObject.AddComponent<BoxCollider>();
            // The lawn is the touch surface: 10 by 10, lying flat on the ground and 1 unit thick.
            recinto.triggerTouchable = Tocchevole("Prato", Vector3.zero, new Vector3(10f, 1f, 10f));
            recinto.scrittaMetri = new GameObject("Metri").AddComponent<UnityEngine.UI.Text>();
            Riempi(recinto);
            // Riempi created both fence positions at the origin. Moving the buried one 2 units
            // down means a new fence rises 2 units to the normal spot.
            recinto.posizioneStaccionataSotterrata.position = new Vector3(0f, -2f, 0f);
            recinto.velocitaSpostamento = 0.5f;
        });
        Host.Step();

        // On the first fence a drag from the brush paints at once.
        Host.TouchDown(0, Schermo(2f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        // The brush has followed the drag to x = 0. The texture's middle pixel, (8, 8), under the
        // drag's end at the origin, is painted white.
        Assert.Equal(0f, recinto.pennelloTransform.position.x, 3);
        Assert.Equal(Color.white, recinto.scriptCheDisegna.texture2D.GetPixel(8, 8));

        // Called directly. Judging the fence painted turns the metres text green, adds
        // valutaPerStaccionata 5 to Observer.instance.valuta and starts the ground particles.
        recinto.ControllaSeDipinto();
        Assert.Equal(Color.green, recinto.scrittaMetri.color);
        Assert.Equal(5, Observer.instance.valuta);
        Assert.True(recinto.particellaTerra.isPlaying);

        // The next fence comes up out of the ground to the standing spot.
        recinto.CambiaStaccionata();
        // From y = -2 toward the origin: at 0.25 s the fence is halfway, at about -1. By 0.6 s it
        // stands exactly at the normal spot and the ground particles have stopped.
        Host.StepSeconds(0.25f);
        Assert.Equal(-1f, recinto.staccionataCorrente.transform.position.y, 1);
        Host.StepSeconds(0.35f);
        Assert.Equal(recinto.posizioneStaccionataNormale.position, recinto.staccionataCorrente.transform.position);
        Assert.False(recinto.particellaTerra.isPlaying);
    }

    [Fact]
    public void StickyBallTiltingTheDeviceRollsTheBallsThatWay()
    {
        ControllerStickyBall sticky = null;
        Host.Build(() =>
        {
            // No camera or touch target is built; only the accelerometer reading moves the ball.
            sticky = new GameObject("StickyBall").AddComponent<ControllerStickyBall>();
            sticky.palleRigid = new[] { new GameObject("Palla").AddComponent<Rigidbody>() };
            sticky.potenzaInclinazione = 2f;
            // Update interval and low-pass kernel width are both 1 s. The shake threshold of 100
            // is far above the 0.5 tilt used, so no shake is expected.
            sticky.accelerometerUpdateInterval = sticky.lowPassKernelWidthInSeconds = 1f;
            sticky.shakeDetectionThreshold = 100f;
        });
        Host.SetAcceleration(new Vector3(-0.5f, 0f, 0f));
        Host.StepSeconds(1f);

        // After a second of running, global gravity is zero, so only the tilt moves the ball.
        Assert.Equal(Vector3.zero, Physics.gravity);
        // Each second of tilt adds the raw tilt plus the filtered tilt times potenzaInclinazione: 0.5 + 1 units a second.
        Assert.Equal(-1.5f, sticky.palleRigid[0].velocity.x, 1);
        // The tilt has no y part, so the ball gains no vertical speed at all.
        Assert.Equal(0f, sticky.palleRigid[0].velocity.y);
    }

    [Fact]
    public void TeahouseASipSwingsTheCupAndTheMusicBoxToggles()
    {
        ControllerTeahouse casa = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("Audio").AddComponent<AudioManager>();
            casa = new GameObject("Teahouse").AddComponent<ControllerTeahouse>();
            casa.scriptCicloGiornoNotte = new GameObject("Ciclo").AddComponent<CicloGiornoNotte>();
            casa.pendoloTazza = new GameObject("PendoloTazza").AddComponent<Pendolo>();
            casa.braccioNeko = new GameObject("Neko").AddComponent<Pendolo>();
            // Both pendulums swing 10 degrees on a linear curve.
            foreach (var pendolo in new[] { casa.pendoloTazza, casa.braccioNeko }) { pendolo.curva = AnimationCurve.Linear(0f, 0f, 1f, 1f); pendolo.angolo = 10f; }
            casa.particelleSpruzzo = new GameObject("Spruzzo").AddComponent<ParticleSystem>();
            casa.particelleSpruzzo.gameObject.AddComponent<AudioSource>();
            // The cup tilts up to 30 degrees, the day starts at 12, and the cup fills at 0.5 a
            // second.
            casa.rotazioneMassimaAngolo = 30f;
            casa.oraDelGiorno = 12f;
            casa.velocitaRiempimentoTazza = 0.5f;
            // Four mochi, each with a MotionBlur, a SquashStretch and a MeshRenderer whose enabled
            // flag the test reads as eaten or back. ConvertAll only maps four zeros to four new
            // objects.
            casa.listaMochi = System.Array.ConvertAll(new int[4], i =>
            {
                var mochi = new GameObject("Mochi").AddComponent<Mochi>();
                mochi.gameObject.AddComponent<Kino.MotionBlur>();
                mochi.squashStretch = mochi.gameObject.AddComponent<SquashStretch>();
                mochi.myRenderer = mochi.gameObject.AddComponent<MeshRenderer>();
                return mochi;
            });
            Riempi(casa);
            // The full-cup mark is at local y = 2, so the liquid's local height is 2 times the
            // fill fraction.
            casa.posizioneRiempimentoMassimo.localPosition = new Vector3(0f, 2f, 0f);
            casa.musicaNeko.clip = Clip("musica");
            // Touch targets: the cup at x = -2, the music box at x = 2, the teapot at the origin,
            // the sky top left and the mochi top middle. The two walls are 3 units wide at the
            // bottom corners and answer drags only.
            var tazza = Tocchevole("Tazza", new Vector3(-2f, 0f, 0f), Vector3.one);
            tazza.eventi.onPress.AddListener(casa.OnPressTazza);
            var carillon = Tocchevole("Carillon", new Vector3(2f, 0f, 0f), Vector3.one);
            carillon.eventi.onPress.AddListener(casa.OnPressMusicbox);
            var cielo = Tocchevole("Cielo", new Vector3(-4.5f, 3f, 0f), Vector3.one);
            cielo.eventi.onPress.AddListener(casa.OnPressCielo);
            cielo.eventi.onKeep.AddListener(casa.OnKeepCielo);
            cielo.eventi.onRelease.AddListener(casa.OnReleaseCielo);
            var teiera = Tocchevole("Teiera", Vector3.zero, Vector3.one);
            teiera.eventi.onPress.AddListener(casa.OnPressTeiera);
            teiera.eventi.onKeep.AddListener(casa.OnKeepTeiera);
            teiera.eventi.onRelease.AddListener(casa.OnReleaseTeiera);
            Tocchevole("Mochi", new Vector3(0f, 3f, 0f), Vector3.one).eventi.onPress.AddListener(casa.OnPressMochi);
            Tocchevole("PareteSX", new Vector3(-4.5f, -3f, 0f), new Vector3(3f, 1f, 1f)).eventi.onDrag.AddListener(casa.OnDragPareteSinistra);
            Tocchevole("PareteDX", new Vector3(4.5f, -3f, 0f), new Vector3(3f, 1f, 1f)).eventi.onDrag.AddListener(casa.OnDragPareteDestra);
        });
        Host.Step();

        // Five steps on the cup: the cup's pendulum swings away from identity, the spray starts,
        // and the first sip clip plays on the AudioManager's first channel. 2.6 s later the swing
        // has ended.
        Host.TouchDown(0, Schermo(-2f, 0f));
        Host.Step(5);
        Host.TouchUp(0);
        Assert.True(casa.pendoloTazza.isPlaying);
        Assert.NotEqual(Quaternion.identity, casa.pendoloTazza.transform.localRotation);
        Assert.True(casa.particelleSpruzzo.isPlaying);
        Assert.Equal(casa.suoniSipping[0], Host.LastOneShot(AudioManager.Instance.GetComponentsInChildren<AudioSource>()[0]));
        Host.StepSeconds(2.6f);
        Assert.False(casa.pendoloTazza.isPlaying);

        // A tap on the music box turns the music on: the isMusicPlaying flag, the music source and
        // the music particles.
        Host.TouchDown(1, Schermo(2f, 0f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();
        Assert.True(casa.isMusicPlaying);
        Assert.True(casa.musicaNeko.isPlaying);
        Assert.True(casa.particelleMusicali.isPlaying);

        // Tilting the sky turns the hour back a tenth, once however long it is held, and that reaches the day-night cycle; let go, the hour stays.
        Host.TouchDown(2, Schermo(-4.5f, 3f));
        Host.Step(3);
        Host.TouchUp(2);
        Host.Step();
        // Read after release, the hour is 12 minus 0.1.
        float ora = casa.oraDelGiorno;
        Assert.Equal(11.9f, ora, 3);
        Assert.Equal(ora, casa.scriptCicloGiornoNotte.dawnProperties.timeOfDay.y);
        Host.Step(3);
        Assert.Equal(ora, casa.oraDelGiorno);

        // The teapot held low over the cup pours, and the cup fills.
        Host.TouchDown(3, Schermo(0f, 0f));
        // One second on the teapot at the origin. At 0.5 a second the fill comes to 0.4 to 0.5,
        // and the liquid stands at twice that; for example, 0.45 full puts it at local y 0.9.
        Host.StepSeconds(1f);
        Host.TouchUp(3);
        Assert.InRange(casa.riempimentoTazza, 0.4f, 0.5f);
        Assert.Equal(2f * casa.riempimentoTazza, casa.liquidoInTazza.localPosition.y, 3);
        // The teapot let go, the cup can be sipped from again.
        Host.TouchDown(3, Schermo(-2f, 0f));
        Host.Step();
        Host.TouchUp(3);
        Assert.True(casa.pendoloTazza.isPlaying);

        // An eaten mochi goes, and comes back five seconds later.
        Host.TouchDown(4, Schermo(0f, 3f));
        Host.Step();
        Host.TouchUp(4);
        Assert.False(casa.listaMochi[0].myRenderer.enabled);
        // The first mochi is checked again 10.1 s after it was eaten.
        Host.StepSeconds(10.1f);
        Assert.True(casa.listaMochi[0].myRenderer.enabled);
        // The next two go in turn, each once the tray is back.
        foreach (int k in new[] { 1, 2 })
        {
            // Each tap on the tray eats the next mochi in the list, index 1 and then 2, with 5 s
            // between taps.
            Host.TouchDown(4, Schermo(0f, 3f));
            Host.Step();
            Host.TouchUp(4);
            Assert.False(casa.listaMochi[k].myRenderer.enabled);
            Host.StepSeconds(5f);
        }

        // With the teapot put down (the walls' colliders off), a wall dragged follows the finger.
        foreach (var (parete, x) in new[] { (casa.pareteSinistra, -4.5f), (casa.pareteDestra, 4.5f) })
        {
            float partenza = parete.localPosition.x;
            Host.TouchDown(5, Schermo(x - 0.5f, -3f));
            Host.Step();
            Host.TouchMove(5, Schermo(x, -3f));
            Host.Step();
            Host.TouchMove(5, Schermo(x + 0.5f, -3f));
            Host.Step();
            Host.TouchUp(5);
            Host.Step();
            Assert.Equal(partenza + 1f, parete.localPosition.x, 3);
        }
        // No logged line may report that a method couldn't be called, across everything the test
        // ran.
        Assert.DoesNotContain(Host.Log, l => l.Contains("couldn't be called"));
    }

    /// A pool of copies of an inactive prefab, made as its scene would, with the callback the scene wires.
    static PoolSystem Pool(string nome, GameObject prefab, int numero, UnityEngine.Events.UnityAction callback = null)
    {
        // The prefab is deactivated before the pool receives it, so the prefab object itself stays
        // inactive in the scene.
        prefab.SetActive(false);
        var pool = new GameObject(nome).AddComponent<PoolSystem>();
        pool.prefab = prefab;
        pool.numeroOggetti = numero;
        // A fresh UnityEvent for each pool. The callback becomes its only listener when given;
        // without one, the event has no listeners.
        pool.callbackInizializzazione = new UnityEngine.Events.UnityEvent();
        if (callback != null) pool.callbackInizializzazione.AddListener(callback);
        return pool;
    }

    [Fact]
    public void InkCanvasTouchesSplashDropsOfTheChosenColour()
    {
        ControllerTela tela = null;
        PoolSystem gocce = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("Audio").AddComponent<AudioManager>();
            var goccia = new GameObject("Goccia").AddComponent<GocciaInchiostro>();
            goccia.sprite = goccia.gameObject.AddComponent<SpriteRenderer>();
            // Drops live 10 s, longer than the test runs, so none expire during it. The same
            // linear curve serves for scale and for slowdown.
            goccia.lifeTime = 10f;
            goccia.curvaAnimazioneScala = goccia.curvaRiduzioneVelocita = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            // The drop pool holds ten and is registered with MaestroSprite. The splash pool holds
            // three and calls tela.PoolInizializzato once set up.
            gocce = Pool("Inchiostro", goccia.gameObject, 10);
            new GameObject("MaestroSprite").AddComponent<MaestroSprite>().listaPool = new[] { gocce };
            tela = new GameObject("Tela").AddComponent<ControllerTela>();
            tela.poolSpruzzi = Pool("Spruzzi", new GameObject("Spruzzo", typeof(SpruzzoInchiostro)), 3, tela.PoolInizializzato);
            tela.colori = new[] { Color.red, Color.blue };
            // A new splash needs the brush to travel 1 unit; brush speed is 50.
            tela.sogliaLascioSpruzzo = 1f;
            tela.velocitaPennello = 50f;
            Riempi(tela);
            // The brush rests at y = -4 between strokes.
            tela.posizioneSpruzzoIniziale.position = new Vector3(0f, -4f, 0f);
            tela.touchable = Tocchevole("Foglio", Vector3.zero, new Vector3(8f, 8f, 1f)).gameObject;
            var eventi = tela.touchable.GetComponent<Touchable>().eventi;
            eventi.onPress.AddListener(tela.OnPress);
            eventi.onKeep.AddListener(tela.OnKeep);
            eventi.onRelease.AddListener(tela.OnRelease);
        });
        // Three steps let the pools set up before the first touch.
        Host.Step(3);

        // The first touch splashes five drops, all red (the first colour), with one sound on the
        // AudioManager's first channel.
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step();
        System.Func<int> attive = () => System.Array.FindAll(gocce.oggettiPool, g => g.activeSelf).Length;
        Assert.Equal(5, attive());
        Assert.All(gocce.oggettiPool, g => Assert.True(!g.activeSelf || g.GetComponent<SpriteRenderer>().color == Color.red));
        Assert.Equal(1, Host.OneShots(AudioManager.Instance.GetComponentsInChildren<AudioSource>()[0]));
        // A 1.5-unit move, past the 1-unit threshold, splashes five more, so all ten pooled drops
        // are now active.
        Host.TouchMove(0, Schermo(-0.5f, 0f));
        Host.Step();
        Assert.Equal(10, attive());
        Host.Step();
        // One more step lets the brush reach the finger's x.
        Assert.Equal(-0.5f, tela.pennello.position.x, 3);
        Host.TouchUp(0);
        Host.Step(2);
        // Two steps after release, the brush is back at its resting y of -4.
        Assert.Equal(-4f, tela.pennello.position.y, 3);

        // ColoreSuccessivo steps to the next colour, blue, on both the brush sprite and the
        // selected-colour image.
        tela.ColoreSuccessivo();
        Assert.Equal(Color.blue, tela.pennelloSprite.color);
        Assert.Equal(Color.blue, tela.immagineColoreSelezionato.color);
    }

    [Fact]
    public void FoggedWindowAFingerLeavesAMarkAndTheTemperatureSteamsTheGlass()
    {
        ControllerVetro vetro = null;
        BordoLimite bordo = null;
        Host.Build(() =>
        {
            Telecamera();
            bordo = new GameObject("Bordo").AddComponent<BordoLimite>();
            // One border image, whose colour follows the temperature.
            bordo.bordi = new[] { new GameObject("Bordo").AddComponent<UnityEngine.UI.Image>() };
            vetro = new GameObject("Vetro").AddComponent<ControllerVetro>();
            // Four pooled marks. potenzaTilt 10 scales a tilt into camera degrees.
            vetro.poolTocchiPulizia = Pool("TocchiPulizia", new GameObject("Tocco"), 4);
            vetro.potenzaTilt = 10f;
            Riempi(vetro);
            vetro.suonoBollore.clip = Clip("bollore");
            var finestra = Tocchevole("Finestra", Vector3.zero, new Vector3(8f, 8f, 1f));
            finestra.eventi.onPress.AddListener(vetro.OnPress);
        });
        Host.Step(3);

        // A press at (1, 2) activates one pooled mark, placed at that world point within 1e-4.
        Host.TouchDown(0, Schermo(1f, 2f));
        Host.Step();
        Host.TouchUp(0);
        var segno = System.Array.Find(vetro.poolTocchiPulizia.oggettiPool, g => g.activeSelf);
        Assert.True(Vector3.Distance(new Vector3(1f, 2f, 0f), segno.transform.position) < 1e-4f);

        // Temperature 0.5 reads as 50°C and starts the steam, the boiling sound and the surprised
        // border colour.
        vetro.CambiaTemperatura(0.5f);
        Assert.Equal("50°C", vetro.scrittaGradi.text);
        Assert.True(vetro.vapore.isPlaying);
        Assert.True(vetro.suonoBollore.isPlaying);
        Assert.Equal(bordo.coloreSurprised, bordo.bordi[0].color);
        // At 1 the boiling sound stops, the text empties and the border turns to the perplexed
        // colour.
        vetro.CambiaTemperatura(1f);
        Assert.False(vetro.suonoBollore.isPlaying);
        Assert.Equal("", vetro.scrittaGradi.text);
        Assert.Equal(bordo.colorePerplexed, bordo.bordi[0].color);

        // A tilt of 0.5 times potenzaTilt 10 turns the camera 5 degrees about y.
        vetro.OnMuovi(new Vector3(0.5f, 0f, 0f));
        Assert.Equal(5f, vetro.telecamera.localEulerAngles.y, 3);
    }

    [Fact]
    public void RotaryPhoneTheDialTurnsWithTheFingerAndRunsBackAndTheHandsetGivesTheTone()
    {
        ControllerTelefono telefono = null;
        Host.Build(() =>
        {
            Telecamera();
            telefono = new GameObject("Telefono").AddComponent<ControllerTelefono>();
            // The dial turns up to 300 degrees in all and 180 in one move. Lerp 50 lets the dial
            // meet the wanted angle within the steps waited. It runs back at 90 degrees a second.
            telefono.angoloMassimo = 300f;
            telefono.deltaAngoloMassimo = 180f;
            telefono.velocitaLerpAngoloVoluto = 50f;
            telefono.velocitaRitorno = 90f;
            telefono.cornetta = new GameObject("Cornetta").transform;
            telefono.cornetta.position = new Vector3(0f, 3f, 0f);
            // The handset and its drag box both sit at (0, 3), above the 4-unit dial.
            telefono.boxDraggable = new Box { posizione = new Vector3(0f, 3f, 0f), dimensione = Vector3.one };
            telefono.draggable = telefono.cornetta.gameObject.AddComponent<Draggable>();
            Riempi(telefono);
            // Riempi made the three audio sources; each gets a clip named after its own object.
            foreach (var a in new[] { telefono.audioSourceAndata, telefono.audioSourceRitorno, telefono.audioSourceTuTuu }) a.clip = Clip(a.name);
            var disco = Tocchevole("Disco", Vector3.zero, new Vector3(4f, 4f, 1f));
            disco.eventi.onPress.AddListener(telefono.OnPress);
            disco.eventi.onKeep.AddListener(telefono.OnKeep);
            disco.eventi.onRelease.AddListener(telefono.OnRelease);
            // The grip is a child of the handset, so it moves with it.
            var cornetta = Tocchevole("PresaCornetta", new Vector3(0f, 3f, 0f), new Vector3(2f, 1f, 1f));
            cornetta.transform.SetParent(telefono.cornetta);
            cornetta.eventi.onPress.AddListener(telefono.draggable.OnPress);
            cornetta.eventi.onKeep.AddListener(telefono.draggable.OnKeep);
            cornetta.eventi.onRelease.AddListener(telefono.draggable.OnRelease);
        });
        Host.Step();

        // A quarter turn clockwise, from the top of the dial to its right.
        Host.TouchDown(0, Schermo(0f, 1f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 0f));
        Host.Step(2);
        // The finger sweeps 90 degrees from the top to the right. The wanted angle reads 90, the
        // dial shows -90 about z, and the forward sound plays while turning.
        Assert.Equal(90f, telefono.angoloVoluto, 2);
        Assert.Equal(-90f, Mathf.DeltaAngle(0f, telefono.dial.localEulerAngles.z), 1);
        Assert.True(telefono.audioSourceAndata.isPlaying);
        Host.TouchUp(0);
        Host.Step();
        // On release the return sound plays. At 90 degrees a second the dial needs 1 s to come
        // back from 90, so after 1.1 s the wanted angle is 0 and the sound has ended.
        Assert.True(telefono.audioSourceRitorno.isPlaying);
        Host.StepSeconds(1.1f);
        Assert.Equal(0f, telefono.angoloVoluto);
        Assert.False(telefono.audioSourceRitorno.isPlaying);

        // Dragging the grip 3 units right takes the handset to x = 3 and starts the dial tone,
        // which stops within a second of letting go.
        Host.TouchDown(1, Schermo(0f, 3f));
        Host.Step();
        Host.TouchMove(1, Schermo(3f, 3f));
        Host.Step(2);
        Assert.Equal(3f, telefono.cornetta.position.x, 3);
        Assert.True(telefono.audioSourceTuTuu.isPlaying);
        Host.TouchUp(1);
        Host.StepSeconds(1f);
        Assert.False(telefono.audioSourceTuTuu.isPlaying);
    }

    [Fact]
    public void VegCutterPushingTheCarrotIntoTheSpinningBladeSlicesIt()
    {
        ControllerTritaverdure tritatutto = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("Audio").AddComponent<AudioManager>();
            tritatutto = new GameObject("Tritaverdure").AddComponent<ControllerTritaverdure>();
            // The carrot starts as the held vegetable and the courgette as the one waiting.
            tritatutto.carota = tritatutto.verduraPresa = new GameObject("Carota").transform;
            tritatutto.zucchina = tritatutto.verduraNonPresa = new GameObject("Zucchina").transform;
            tritatutto.velocitaLerp = 50f;
            tritatutto.ditoTutorial = new GameObject("Dito").AddComponent<SpriteRenderer>();
            tritatutto.ditoTutorial.enabled = true;
            tritatutto.scrittaVerdure = new GameObject("Scritta").AddComponent<UnityEngine.UI.Text>();
            Riempi(tritatutto);
            // Cutting begins at local z 0.5, and a carrot is fully pushed at local z 1.
            tritatutto.limiteIniziaTritare.localPosition = new Vector3(0f, 0f, 0.5f);
            tritatutto.limiteVerduraTritata.localPosition = new Vector3(0f, 0f, 1f);
            tritatutto.suonoMotore.clip = Clip("motore");
            var tagliere = Tocchevole("Tagliere", Vector3.zero, new Vector3(8f, 8f, 1f));
            // OnPress and OnRelease take no argument, so lambdas drop the Touchable; OnDrag takes
            // the event's argument.
            tagliere.eventi.onPress.AddListener(t => tritatutto.OnPress());
            tagliere.eventi.onDrag.AddListener(tritatutto.OnDrag);
            tagliere.eventi.onRelease.AddListener(t => tritatutto.OnRelease());
        });
        Host.Step();
        // The motor sound is already running after the first step.
        Assert.True(tritatutto.suonoMotore.isPlaying);

        // Two strokes down the screen push the carrot to the blade; the second, with the motor on, cuts.
        Host.TouchDown(0, Schermo(0f, 3f));
        Host.Step();
        Host.TouchMove(0, Schermo(0f, -1f));
        Host.Step();
        // A 4-unit stroke down takes the carrot to the limit at z = 1 but throws no slices yet.
        Assert.Equal(1f, tritatutto.carota.localPosition.z, 3);
        Assert.Equal(0, tritatutto.particellaAttiva.particleCount);
        // The whole carrot puts the motor halfway along its travel.
        Assert.Equal(0.037f, tritatutto.motore.localPosition.z, 3);
        // A second stroke, 2 more units down, cuts. 0.6 s after release there are six slice
        // particles, the slice clip was the last one-shot, the carrot has shrunk below 0.1 in x,
        // and the motor is off.
        Host.TouchMove(0, Schermo(0f, -3f));
        Host.Step();
        Host.TouchUp(0);
        Host.StepSeconds(0.6f);

        Assert.Equal(6, tritatutto.particellaAttiva.particleCount);
        Assert.Equal(tritatutto.suonoSlice, Host.LastOneShot(AudioManager.Instance.GetComponentsInChildren<AudioSource>()[0]));
        Assert.True(tritatutto.carota.localScale.x < 0.1f);
        Assert.False(tritatutto.motoreAcceso);

        // With the carrot sliced, the next press moves on to the courgette.
        Host.TouchDown(0, Schermo(0f, 3f));
        Host.Step();
        Assert.Equal(ControllerTritaverdure.Verdura.Zucchina, tritatutto.verduraCorrente);
        Assert.True(tritatutto.motoreAcceso);

        // The tutorial finger is gone after the first vegetable; a drag then moves at the normal rate.
        Assert.True(tritatutto.ditoTutorial == null);
        // A 1-unit drag up keeps the carrot's z between 0 and 1.
        Host.TouchMove(0, Schermo(0f, 4f));
        Host.Step();
        Assert.InRange(tritatutto.carota.localPosition.z, 0f, 1f);
    }

    [Fact]
    public void TuscanyTurningTheClockSetsTheHourAndTheIPodButtonClicks()
    {
        ControllerTuscany toscana = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("Audio").AddComponent<AudioManager>();
            toscana = new GameObject("Tuscany").AddComponent<ControllerTuscany>();
            toscana.scalaIPod = new GameObject("ScalaIPod").AddComponent<Scala>();
            // The iPod's scale animation runs on a linear curve at speed 1.
            toscana.scalaIPod.curva = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            toscana.scalaIPod.velocita = 1f;
            toscana.schermoIPod = new GameObject("Schermo").AddComponent<SpriteRenderer>();
            toscana.coloreMateriali = new Gradient();
            // The palette goes from red at 0 to blue at 1, fully opaque throughout.
            toscana.coloreMateriali.SetKeys(new[] { new GradientColorKey(Color.red, 0f), new GradientColorKey(Color.blue, 1f) }, new[] { new GradientAlphaKey(1f, 0f) });
            toscana.listaMateriali = new[] { new Material((Shader)null), new Material((Shader)null) };
            Riempi(toscana);
            // The clock's pivot starts turned to (0, 180, 180); dragging the clock changes its x
            // angle.
            toscana.pernoOrologio.localEulerAngles = new Vector3(0f, 180f, 180f);
            var orologio = Tocchevole("Orologio", new Vector3(-2f, 0f, 0f), Vector3.one);
            orologio.eventi.onPress.AddListener(toscana.OnPressOrologio);
            orologio.eventi.onKeep.AddListener(toscana.OnKeepOrologio);
            orologio.eventi.onRelease.AddListener(toscana.OnReleaseOrologio);
            var iPod = Tocchevole("IPod", new Vector3(2f, 0f, 0f), Vector3.one);
            iPod.eventi.onPress.AddListener(toscana.OnPressIPod);
            iPod.eventi.onRelease.AddListener(toscana.OnReleaseIPod);
        });
        Host.Step();

        // Dragging down 30 pixels turns the clock's pivot 30 degrees: two hours back from midnight.
        Host.TouchDown(0, Schermo(-2f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(-2f, -0.3f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        // 30 degrees of pivot at 15 degrees an hour (360 over 24) is the two hours.
        Assert.Equal(30f, toscana.pernoOrologio.localEulerAngles.x, 2);
        // The hour hand goes round twice a day: at 22 it points at ten o'clock, 60 degrees left of twelve.
        Assert.Equal(60f, Mathf.DeltaAngle(0f, toscana.lancettaOre.localEulerAngles.z), 0);
        // Setting the hour counts one mission done in UtilityLevel.
        Assert.Equal(1, UtilityLevel.Instance().missioniDelGiocoFatte);

        // Pressing the iPod plays the button clip on audioIPod and starts its scale animation;
        // release stops the animation.
        Host.TouchDown(1, Schermo(2f, 0f));
        Host.Step();
        Assert.Equal(toscana.suonoPulsanteIPod, Host.LastOneShot(toscana.audioIPod));
        Assert.True(toscana.scalaIPod.isPlaying);
        Host.TouchUp(1);
        Host.Step();
        Assert.False(toscana.scalaIPod.isPlaying);

        // In the dark the stars come out; when the scene turns to daylight they go.
        Host.StepSeconds(2f);
        // After 2 s the stars emit; buio, made by Riempi, is enabled at this point.
        Assert.True(toscana.stelle.emission.enabled);
        toscana.buio.enabled = false;
        Host.StepSeconds(1f);
        Assert.False(toscana.stelle.emission.enabled);

        // The materials take the palette's end colour with the moon down and its start colour with the moon up.
        Assert.Equal(Color.blue, toscana.listaMateriali[0].color);
        toscana.luna.localPosition = new Vector3(0f, 0f, 1f);
        Host.Step();
        Assert.Equal(Color.red, toscana.listaMateriali[1].color);
    }

    [Fact]
    public void BlistersTheFingerOverABlisterSwellsItAndLettingGoSettlesIt()
    {
        ControllerVesciche controller = null;
        Vescica vescica = null;
        Host.Build(() =>
        {
            Telecamera();
            controller = new GameObject("Vesciche").AddComponent<ControllerVesciche>();
            var bolle = new GameObject("Bolle").AddComponent<VescicheAntistress>();
            bolle.mesh = bolle.gameObject.AddComponent<SkinnedMeshRenderer>();
            controller.vesciche = new[] { bolle };
            // The only colour pair is red and red, so whichever colour is picked, the fade ends on
            // red.
            controller.coppieColori = new[] { new CoppiaColore { color1 = Color.red, color2 = Color.red } };
            // The board, 8 by 8 and 0.2 deep at the origin, takes press, keep and release.
            controller.touchable = Tocchevole("Tavola", Vector3.zero, new Vector3(8f, 8f, 0.2f));
            controller.touchable.eventi.onPress.AddListener(t => controller.OnPress());
            controller.touchable.eventi.onKeep.AddListener(controller.OnKeep);
            controller.touchable.eventi.onRelease.AddListener(t => controller.OnRelease());
            // The blister lies under the board, which takes the touches.
            var sotto = Tocchevole("Vescica", new Vector3(1f, 0f, 1f), Vector3.one);
            vescica = sotto.gameObject.AddComponent<Vescica>();
            // The blister deflates at 1 unit of scale a second.
            vescica.velocitaSgonfio = 1f;
            sotto.eventi.onEnter.AddListener(vescica.OnEnter);
            sotto.eventi.onExit.AddListener(vescica.OnExit);
        });
        Host.Step();
        // The blister rests at scale 1.
        Assert.Equal(1f, vescica.transform.localScale.x);

        // The finger lands on the board away from the blister, then slides to (1, 0). That enters
        // the blister's own touch target, which starts it swelling.
        Host.TouchDown(0, Schermo(-2f, 0f));
        Host.Step(2);
        Host.TouchMove(0, Schermo(1f, 0f));
        Host.Step();
        Assert.True(vescica.isGonfiando);
        // A second over the blister grows it from 1 to 2.
        Host.StepSeconds(1f);
        Assert.Equal(2f, vescica.transform.localScale.x, 1);
        Host.TouchUp(0);
        Host.Step();
        Assert.False(vescica.isGonfiando);
        // Released, it shrinks from 2 back to scale 1, which takes at most 2 s at velocitaSgonfio
        // 1.
        Host.StepSeconds(2f);
        Assert.Equal(1f, vescica.scala);

        // The colour button: the blisters fade in a second to a colour of the chosen pair.
        controller.CambiaColore();
        Host.StepSeconds(1.1f);
        // 1.1 s after CambiaColore, the first blister's material is red.
        Assert.Equal(Color.red, controller.vesciche[0].mesh.material.color);
    }

    [Fact]
    public void CarrotATapSlicesTheCarrotAndANewOneSlidesIn()
    {
        Carota carota = null;
        Host.Build(() =>
        {
            Telecamera();
            new GameObject("Audio").AddComponent<AudioManager>();
            // No Touchable is built; the tap at (2, 2) still reaches the carrot.
            carota = new GameObject("Carota").AddComponent<Carota>();
            var pezzi = new GameObject("CarotaAffettata").AddComponent<CarotaPezzi>();
            // The sliced-carrot prefab holds one kinematic piece, parented under it.
            pezzi.pezziCarota = new[] { new GameObject("Pezzo").AddComponent<Rigidbody>() };
            pezzi.pezziCarota[0].isKinematic = true;
            pezzi.pezziCarota[0].transform.SetParent(pezzi.transform);
            carota.prefabCarota = pezzi.gameObject;
            Riempi(carota);
            // New carrots enter from x = -3.
            carota.posizioneCarotaEntra.position = new Vector3(-3f, 0f, 0f);
        });
        Host.Step();

        Host.TouchDown(0, Schermo(2f, 2f));
        Host.Step();
        Host.TouchUp(0);
        // Right after the tap, slicing is blocked and the cut clip has played on the
        // AudioManager's first channel.
        Assert.False(carota.canSlice);
        Assert.Equal(carota.suonoTaglio, Host.LastOneShot(AudioManager.Instance.GetComponentsInChildren<AudioSource>()[0]));
        Host.StepSeconds(0.4f);
        // The prefab is itself in the scene, so it is excluded when finding the sliced copy, whose
        // piece is no longer kinematic.
        var affettata = System.Array.Find(Object.FindObjectsOfType<CarotaPezzi>(), p => p != carota.prefabCarota.GetComponent<CarotaPezzi>());
        Assert.False(affettata.pezziCarota[0].isKinematic);
        // By 0.4 s the next carrot stands at its entry point.
        Assert.Equal(-3f, carota.carota.transform.position.x, 3);

        // 2 s on, it has slid to the origin, one point is shown and slicing is allowed again.
        Host.StepSeconds(2f);
        Assert.Equal(Vector3.zero, carota.carota.transform.position);
        Assert.Equal("1", carota.scrittaPunti.text);
        Assert.True(carota.canSlice);
    }

    [Fact]
    public void SpinnerAFlickSpinsItAndAFingerOnTheCentreStopsIt()
    {
        Spinner spinner = null;
        Host.Build(() =>
        {
            Telecamera();
            var corpo = Tocchevole("Spinner", Vector3.zero, new Vector3(4f, 4f, 0.2f));
            spinner = corpo.gameObject.AddComponent<Spinner>();
            corpo.eventi.onKeep.AddListener(spinner.OnKeep);
            var centro = new GameObject("Centro").AddComponent<CentroSpinner>();
            // The centre sits 1 unit along -z from the body, with a 0.5 by 0.5 box. The layer mask
            // ~0 takes every layer.
            centro.transform.position = new Vector3(0f, 0f, -1f);
            centro.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.2f);
            centro.spinner = spinner;
            centro.layerMask = ~0;
            // A finger must stay on the centre for 0.5 s to stop the spin.
            centro.sogliaTimer = 0.5f;
        });
        Host.Step();

        // A quarter turn anticlockwise in one frame.
        Host.TouchDown(0, Schermo(1.5f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(0f, 1.5f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        // A 90-degree turn within a single step gives 4400 to 4500 degrees a second. A second
        // later it has slowed to between 3000 and 4000.
        Assert.InRange(spinner.velocitaAngolare, 4400f, 4500f);
        Host.StepSeconds(1f);
        Assert.InRange(spinner.velocitaAngolare, 3000f, 4000f);

        // Holding the centre 0.6 s, past sogliaTimer 0.5, brings the spin to exactly 0.
        Host.TouchDown(1, Schermo(0f, 0f));
        Host.StepSeconds(0.6f);
        Assert.Equal(0f, spinner.velocitaAngolare);
        Host.TouchUp(1);
    }

    [Fact]
    public void DiceTwoDiceKnockingRattle()
    {
        Dado dado = null;
        ColliderDado a = null, b = null;
        Host.Build(() =>
        {
            dado = new GameObject("Dado").AddComponent<Dado>();
            // The die plays its sounds on this source and is pushed through rigid.
            dado.source = dado.gameObject.AddComponent<AudioSource>();
            dado.suoniRuzzle = new[] { Clip("ruzzle") };
            dado.rigid = dado.gameObject.AddComponent<Rigidbody>();
            // Faccia builds a trigger face tied to the die, with a sound threshold of 1.
            ColliderDado Faccia(string nome)
            {
                var faccia = new GameObject(nome).AddComponent<ColliderDado>();
                faccia.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                faccia.dado = dado;
                faccia.sogliaSuono = 1f;
                return faccia;
            }
            a = Faccia("A");
            b = Faccia("B");
        });
        // After three steps, face A is moved 0.5 in x. Over the next step its speed reads 0.5.
        Host.Step(3);
        a.transform.position = new Vector3(0.5f, 0f, 0f);
        Host.Step();
        Assert.Equal(0.5f, a.velocita, 3);

        // One contact between the two faces yields two one-shots on the die's source, the last
        // being the rattle clip.
        Host.Trigger(a.gameObject, b.gameObject);
        Assert.Equal(2, Host.OneShots(dado.source));
        Assert.Equal(dado.suoniRuzzle[0], Host.LastOneShot(dado.source));

        // A shake throws the die about.
        Host.SetAcceleration(new Vector3(3f, 0f, 0f));
        Host.Step();
        // A sideways acceleration of 3 leaves the die moving in +x.
        Assert.True(dado.rigid.velocity.x > 0f);
    }

    [Fact]
    public void WoodBlocksAHardKnockAndALongSlideSound()
    {
        CubettoLegno cubetto = null;
        GameObject pavimento = null;
        Host.Build(() =>
        {
            // A single channel, so every block sound lands on the one AudioSource read below.
            new GameObject("Audio").AddComponent<AudioManager>().numeroCanali = 1;
            cubetto = new GameObject("Cubetto").AddComponent<CubettoLegno>();
            cubetto.gameObject.AddComponent<BoxCollider2D>();
            cubetto.rigid = cubetto.gameObject.AddComponent<Rigidbody2D>();
            cubetto.suoniCubetto = new[] { Clip("toc") };
            cubetto.suonoSlide = Clip("slide");
            cubetto.sogliaRumore = 1f;
            cubetto.sogliaSlide = 0.5f;
            pavimento = new GameObject("Pavimento");
            pavimento.AddComponent<BoxCollider2D>();
        });
        Host.Step();
        var canale = AudioManager.Instance.GetComponentsInChildren<AudioSource>()[0];
        // Falling at speed 2, above sogliaRumore 1, the block plays the knock clip when it hits
        // the floor.
        cubetto.rigid.velocity = new Vector2(0f, -2f);
        Host.Collide2D(cubetto.gameObject, pavimento);
        Assert.Equal(cubetto.suoniCubetto[0], Host.LastOneShot(canale));

        // Sliding at speed 1, above sogliaSlide 0.5, across two stay contacts 0.6 s apart, plays
        // the slide clip.
        cubetto.rigid.velocity = new Vector2(1f, 0f);
        Host.Collide2D(cubetto.gameObject, pavimento, "Stay");
        Host.StepSeconds(0.6f);
        Host.Collide2D(cubetto.gameObject, pavimento, "Stay");
        Assert.Equal(cubetto.suonoSlide, Host.LastOneShot(canale));
    }

    [Fact]
    public void DalgonaTheNeedleFollowsTheFingerAndBreakingFivePiecesWins()
    {
        Dalgona.ControllerDalgona controller = null;
        var pezzi = new Dalgona.PezzoDalgona[5];
        Host.Build(() =>
        {
            TelecameraDallAlto();
            // Score and EmissionFeedback are built for the win to report to.
            new GameObject("Score").AddComponent<Score>();
            new GameObject("Feedback").AddComponent<EmissionFeedback>().particelle = new GameObject("Particelle").AddComponent<ParticleSystem>();
            controller = new GameObject("Dalgona").AddComponent<Dalgona.ControllerDalgona>();
            controller.scriptCamera = new GameObject("Disegno").AddComponent<CameraDrawTexture>();
            controller.scriptCamera.width = controller.scriptCamera.height = 16;
            // The drawing camera lives on the drawing object itself: orthographic with size 5, 10
            // units up and looking down like the main camera.
            controller.scriptCamera.telecameraCheDisegna = controller.scriptCamera.gameObject.AddComponent<Camera>();
            controller.scriptCamera.telecameraCheDisegna.orthographic = true;
            controller.scriptCamera.telecameraCheDisegna.orthographicSize = 5f;
            controller.scriptCamera.transform.SetPositionAndRotation(new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
            controller.bottoneNext = new GameObject("Next").AddComponent<Transizione>();
            controller.bottoneRipeti = new GameObject("Ripeti").AddComponent<Transizione>();
            var biscotto = new GameObject("Biscotto").AddComponent<Dalgona.BiscottoDalgona>();
            for (int i = 0; i < pezzi.Length; i++)
            {
                // Five pieces on layer 8, each kinematic, each with its collider on a child named
                // Scheggia; the needle's contacts are made with that child.
                pezzi[i] = new GameObject("Settore") { layer = 8 }.AddComponent<Dalgona.PezzoDalgona>();
                pezzi[i].rigid = pezzi[i].gameObject.AddComponent<Rigidbody>();
                pezzi[i].rigid.isKinematic = true;
                pezzi[i].transform.SetParent(biscotto.transform);
                var scheggia = new GameObject("Scheggia");
                scheggia.AddComponent<BoxCollider>();
                scheggia.transform.SetParent(pezzi[i].transform);
            }
            biscotto.listaPezziDalgona = pezzi;
            controller.listaDalgonaDisponibili = new[] { biscotto };
            controller.ago = new GameObject("Ago");
            // The needle is a trigger and reports to the controller.
            controller.ago.AddComponent<BoxCollider>().isTrigger = true;
            controller.ago.AddComponent<Dalgona.AgoDalgona>().controllerDalgona = controller;
            Riempi(controller);
            // The table lies flat, 8 by 8, so a top-down touch lands on it.
            var tavolo = Tocchevole("Tavolo", Vector3.zero, new Vector3(8f, 0.2f, 8f));
            tavolo.eventi.onPress.AddListener(controller.OnPress);
            tavolo.eventi.onKeep.AddListener(controller.OnKeep);
            tavolo.eventi.onRelease.AddListener(controller.OnRelease);
        });
        // The drawing's render texture is made: the scene hands it to the controller.
        controller.Inizializza(new RenderTexture(16, 16, 0));
        Host.Step();

        // Seen from above, the touch at (1, 2) puts the needle at world x 1 and z 2.
        Host.TouchDown(0, Schermo(1f, 2f));
        Host.Step();
        Assert.Equal(1f, controller.ago.transform.position.x, 3);
        Assert.Equal(2f, controller.ago.transform.position.z, 3);
        // With size 5, the 16-pixel texture spans 10 units, 1.6 pixels a unit. The point (1, 2)
        // therefore lands about 1.6 and 3.2 pixels off the middle (8, 8), at pixel (10, 11).
        Assert.Equal(Color.white, controller.scriptCamera.texture2D.GetPixel(10, 11));
        // A stay contact from the needle on each piece's shard, for all five pieces.
        foreach (var pezzo in pezzi)
            Host.Trigger(controller.ago, pezzo.transform.GetChild(0).gameObject, "Stay");
        Host.TouchUp(0);
        Host.Step();

        // Breaking all five wins: every piece falls, the state is Completato, Next shows, the
        // victory particles play and Score counts one level.
        Assert.All(pezzi, p => Assert.False(p.rigid.isKinematic));
        Assert.Equal(Dalgona.StatoDalgona.Completato, controller.statoAttuale);
        Assert.True(controller.bottoneNext.gameObject.activeSelf);
        Assert.True(controller.particelleVittoria.isPlaying);
        Assert.Equal(1, Score.Instance.livelliCompletati);

        // Repeat restores the cookie: 1.1 s later every piece is kinematic again and Next is
        // hidden.
        controller.PremiBottoneRipeti();
        Host.StepSeconds(1.1f);
        Assert.All(pezzi, p => Assert.True(p.rigid.isKinematic));
        Assert.False(controller.bottoneNext.gameObject.activeSelf);
    }

    [Fact]
    public void MagnetSandTheMagnetTurnsToTheFingerAndItsSpinPullsTheGrains()
    {
        CalamitaController calamita = null;
        Host.Build(() =>
        {
            Telecamera();
            var audio = new GameObject("Audio").AddComponent<AudioManager>();
            // The AudioManager's sand-noise and magnet sources are set by hand, because Riempi
            // only fills the controller.
            audio.migliorSuonoRumoreSabbia = new GameObject("Sabbia").AddComponent<AudioSource>();
            audio.migliorAccessorioCalamita = new GameObject("Giro").AddComponent<AudioSource>();
            calamita = new GameObject("Calamita").AddComponent<CalamitaController>();
            calamita.attira = true;
            calamita.potenzaCalamita = 1f;
            calamita.velocitaLerp = 5f;
            // Grains within raggioCalamita 2 of the magnet are pulled.
            calamita.raggioCalamita = 2f;
            // A grain out of the magnet's reach and one within it.
            calamita.listaGranelli = new[] { new GameObject("Lontano"), new GameObject("Vicino") };
            calamita.listaGranelli[0].transform.position = new Vector3(5f, 0f, 0f);
            calamita.listaGranelli[1].transform.position = new Vector3(1f, 0f, 0f);
            // The transform and rigidbody arrays run parallel to listaGranelli, index for index.
            calamita.listaGranelliTransform = System.Array.ConvertAll(calamita.listaGranelli, g => g.transform);
            calamita.listaGranelliRigidbody = System.Array.ConvertAll(calamita.listaGranelli, g => g.AddComponent<Rigidbody>());
            // Granello starts disabled on both grains; only the pulled grain has it enabled later.
            foreach (var g in calamita.listaGranelli) g.AddComponent<Granello>().enabled = false;
            calamita.numeroGranelli = 2;
            calamita.fader = new GameObject("Fader");
            calamita.fader.AddComponent<SpriteRenderer>();
            calamita.fader.AddComponent<ColorFade>();
            Riempi(calamita);
            var sabbia = Tocchevole("Sabbia", Vector3.zero, new Vector3(8f, 8f, 1f));
            sabbia.eventi.onKeep.AddListener(calamita.OnKeep);
        });
        Host.Step();

        // Held to the right of the magnet, it turns toward the finger (-90 degrees), a little each frame.
        Host.TouchDown(0, Schermo(2f, 0f));
        Host.StepSeconds(0.2f);
        // At velocitaLerp 5 the turn toward -90 is only partial after 0.2 s, between -10 and -1
        // degrees.
        Assert.InRange(Mathf.DeltaAngle(0f, calamita.calamita.eulerAngles.z), -10f, -1f);

        // A quarter of a second in, the magnet of a scene that attracts starts spinning.
        Host.StepSeconds(0.1f);
        Host.TouchUp(0);
        // At 0.3 s the spin has started: the sand clip is set, the magnet sound plays, and
        // PlayerPrefs records SpecialInputUsed_CALAMITA as 1.
        Assert.Equal(calamita.suonoSabbia, AudioManager.Instance.migliorSuonoRumoreSabbia.clip);
        Assert.True(AudioManager.Instance.migliorAccessorioCalamita.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("SpecialInputUsed_CALAMITA"));
        Host.StepSeconds(1.7f);
        // 1.7 s on, the near grain at x = 1 (inside radius 2) is enabled and moves toward the
        // magnet faster than 10 in -x. The far grain at x = 5 has no velocity, and the fader is
        // black.
        Assert.True(calamita.listaGranelli[1].GetComponent<Granello>().enabled);
        Assert.True(calamita.listaGranelliRigidbody[1].velocity.x < -10f);
        Assert.Equal(Vector3.zero, calamita.listaGranelliRigidbody[0].velocity);
        Assert.Equal(Color.black, calamita.fader.GetComponent<SpriteRenderer>().color);

        // After one full turn the spin ends: its sound stops, half the grains go and the pull stops.
        Host.StepSeconds(1.3f);
        Assert.False(AudioManager.Instance.migliorAccessorioCalamita.isPlaying);
        // The far grain, index 0, is the one deactivated.
        Assert.False(calamita.listaGranelli[0].activeSelf);
        // The near grain's velocity is unchanged across one more step.
        var velocita = calamita.listaGranelliRigidbody[1].velocity;
        Host.Step();
        Assert.Equal(velocita, calamita.listaGranelliRigidbody[1].velocity);
    }

    [Fact]
    public void SnowBlowerClearingTheAreaMakesItSnowAgainAndItsButtonEndsTheLevel()
    {
        ControllerSnowBlower spazzaneve = null;
        // One configuration, repeated as the same object for three snow blowers.
        var configurazione = new Dependencies.ConfigSnowblower { tempoImpiegato = 1f, percentualeArea = 4, altezza = 1f, sogliaZolla = 1, fiocchi = 3, scalaMinima = 1f, scalaMassima = 1f, carica = Vector2.one, alpha = 0.5f, sprite = new[] { new Texture2D(4, 4) } };
        Dependencies.configSnowblowers.snowblower = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(configurazione, 3));
        // Each popup text id maps to itself in Italian, so Popups.titolo equals the id that was
        // shown.
        foreach (var id in new[] { "neve_troppo_incompleta", "neve_troppo_incompleta_description", "neve_troppo_incompleta_confirm", "neve_troppo_incompleta_cancel", "neve_completata", "neve_completata_description" })
            Dependencies.manager.lingue.databaseOggetti[id] = new System.Collections.Generic.Dictionary<string, string> { ["it"] = id };
        Host.Build(() =>
        {
            TelecameraDallAlto();
            new GameObject("Audio").AddComponent<AudioManager>();
            spazzaneve = new GameObject("SnowBlower").AddComponent<ControllerSnowBlower>();
            // The snow area is 4 by 4 on the ground, with no height.
            spazzaneve.area = new Box { dimensione = new Vector3(4f, 0f, 4f) };
            spazzaneve.sogliaCalcoloPercentuale = 0.05f;
            spazzaneve.sogliaNevePresa = 50f;
            spazzaneve.velocitaSnowBlowerMassimo = 1f;
            spazzaneve.velocitaSnowBlowerRallentato = 0.5f;
            var disegno = spazzaneve.scriptDisegno = new GameObject("Disegno").AddComponent<CameraDrawTexture>();
            disegno.width = disegno.height = 16;
            disegno.raggioSchermoDaMettere = 0.5f;
            disegno.renderTextureCamera = new RenderTexture(16, 16, 0);
            disegno.textureControlloColore = new Texture2D(16, 16);
            // The drawing camera is untagged, so Camera.main never returns it.
            disegno.telecameraCheDisegna = TelecameraDallAlto("Disegna");
            disegno.telecameraCheDisegna.tag = "Untagged";
            // The snow button sits at (4, 0, 4); seen from above, Schermo(4f, 4f) lands on it.
            var bottone = Tocchevole("Inneva", new Vector3(4f, 0f, 4f), Vector3.one);
            bottone.eventi.onPress.AddListener(t => spazzaneve.OnPress(t));
            bottone.eventi.onKeep.AddListener(t => spazzaneve.OnKeep(t));
            spazzaneve.bottoneInneva = bottone.gameObject.AddComponent<Transizione>();
            // The button's entrance animation gets a movement with parameters; the controller
            // fills in its vector, checked as (0, 1, 0) below.
            spazzaneve.bottoneInneva.animazioneEntrata = new Transizione.AnimazioneCompleta { movimento = new Transizione.AnimazioneMovimento { parametri = new ParametriAnimazione() } };
            // The path: the finger paints it clear and lifting it lets the blower go.
            var strada = Tocchevole("Strada", Vector3.zero, new Vector3(4f, 1f, 4f));
            strada.eventi.onPress.AddListener(disegno.AggiungiTocco);
            strada.eventi.onKeep.AddListener(disegno.AggiungiTocco);
            strada.eventi.onRelease.AddListener(t => spazzaneve.OnRelease(t));
            spazzaneve.stratoNeve = new GameObject("Fiocco", typeof(SpriteRenderer));
            spazzaneve.suoniNeve = System.Array.ConvertAll(new int[13], i => Clip("neve"));
            Riempi(spazzaneve);
            spazzaneve.suonoMotore.clip = Clip("motore");
            // The blower stands at x = 1.
            spazzaneve.posizioneSnowBlower.position = new Vector3(1f, 0f, 0f);
            var cappello = new GameObject("Cappello");
            // The hat's Rigidbody, Animator and show transform, and the snow and scene cameras,
            // are stored in Dependencies. sceneCamera is Camera.main, which cannot be the untagged
            // drawing camera.
            Dependencies.hat.rigidbody = cappello.AddComponent<Rigidbody>();
            Dependencies.hat.anim = cappello.AddComponent<Animator>();
            Dependencies.hat.camShow = new[] { cappello.transform };
            Dependencies.manager.camerasManager.cameraNeve.telecamera = new GameObject("CameraNeve");
            Dependencies.manager.camerasManager.sceneCamera = Camera.main;
        });
        Host.Step();
        // After one step, the drawing's percentage threshold reads 100.
        Assert.Equal(100, spazzaneve.scriptDisegno.sogliaPercentuale);
        Assert.Equal(new Vector3(0f, 1f, 0f), spazzaneve.bottoneInneva.animazioneEntrata.movimento.vettoreMovimento);

        // The snow button pressed with the path still snowy warns first.
        Host.TouchDown(0, Schermo(4f, 4f));
        Host.Step(2);
        Host.TouchUp(0);
        Assert.Equal("neve_troppo_incompleta", Popups.titolo);
        // The warning also sets the input manager to WARNING_ENABLED.
        Assert.Equal(InputManager.StatiInput.WARNING_ENABLED, Dependencies.manager.inputManager.stato);

        // A finger clears the whole area: the drawing camera sees it white; lifting it hides the first clump.
        Host.TouchDown(1, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();
        // Lifting the finger hides the first clump.
        Assert.False(spazzaneve.zollaIniziale.activeSelf);
        Host.StepSeconds(0.4f);
        // 0.4 s later the area reads 100 percent cleared, the blower is still at x = 1, and its
        // puff particles and motor sound are running.
        Assert.Equal(100f, spazzaneve.percentuale);
        Assert.Equal(1f, spazzaneve.snowBlower.position.x, 3);
        Assert.True(spazzaneve.particelleSbuffo.isPlaying);
        Assert.True(spazzaneve.suonoMotore.isPlaying);
        Host.StepSeconds(0.6f);
        // 0.6 s more: fiocchi 3 flakes in the container, at the configured alpha 0.5, and the
        // drawing's scale has dropped below 2.3.
        Assert.Equal(3, spazzaneve.containerNeve.childCount);
        Assert.Equal(0.5f, spazzaneve.containerNeve.GetChild(0).GetComponent<SpriteRenderer>().color.a);
        Assert.True(spazzaneve.scriptDisegno.scala < 2.3f);
        // The flakes fall on both sides of the hat.
        Assert.Contains(spazzaneve.containerNeve.GetComponentsInChildren<SpriteRenderer>(), f => f.transform.localPosition.x > 0f);

        // With the path clear the button shows the completion popup; confirming it ends the level.
        Host.TouchDown(0, Schermo(4f, 4f));
        Host.Step(2);
        Host.TouchUp(0);
        Assert.Equal("neve_completata", Popups.titolo);
        // Confirming ends the level: Dependencies.fine is set, the button's collider is off, and
        // the hat's animator received exactly one trigger, Balla.
        Popups.Conferma();
        Assert.True(Dependencies.fine);
        Assert.False(spazzaneve.bottoneInneva.GetComponent<Collider>().enabled);
        Assert.Equal("Balla", Assert.Single(Host.AnimatorTriggers(Dependencies.hat.anim)));
    }

    [Fact]
    public void ScrewdriverOverAScrewShowsItsShadowAndTheButtonsTurnItInAndOutAndChangeTheLayout()
    {
        Cacciavite cacciavite = null;
        Vite vite = null, vite2 = null;
        Host.Build(() =>
        {
            Telecamera();
            // Two screws standing out of their holes, one under the screwdriver's start.
            Vite Nuova(Vector3 posizione)
            {
                var v = new GameObject("Vite").AddComponent<Vite>();
                v.transform.position = posizione;
                Transform Parte(string nome, float y) { var t = new GameObject(nome).transform; t.SetParent(v.transform, false); t.localPosition = new Vector3(0f, y, 0f); return t; }
                // The mesh starts at local y 0.5, the out position; in is 0 and the engage point
                // is 0.2.
                v.mesh = Parte("Mesh", 0.5f);
                v.posizioneDentro = Parte("Dentro", 0f);
                v.posizioneFuori = Parte("Fuori", 0.5f);
                v.posizioneInnesto = Parte("Innesto", 0.2f);
                return v;
            }
            vite = Nuova(Vector3.zero);
            // The second screw sits 1.8 to the right of the first and 0.3 along z.
            vite2 = Nuova(new Vector3(1.8f, 0f, 0.3f));
            cacciavite = new GameObject("Cacciavite").AddComponent<Cacciavite>();
            cacciavite.viti = new[] { vite, vite2 };
            cacciavite.areaCacciavite = new Box();
            cacciavite.distanzaMassimaVitePerEsserePresa = 10f;
            // Screwing speed is 0.01; the 10-unit reach covers both screws.
            cacciavite.velocitaAvvitamento = 0.01f;
            cacciavite.schemi = new[] { new GameObject("Schema").AddComponent<SchemaViti>(), new GameObject("Schema2").AddComponent<SchemaViti>() };
            // Both layouts list only the first screw.
            foreach (var schema in cacciavite.schemi) schema.listaViti = new[] { vite };
            // The next-layout button: a finger coming onto it asks for the change.
            var prossimo = Tocchevole("ProssimoSchema", new Vector3(-3f, -3f, -1f), Vector3.one);
            cacciavite.bottoneProssimoSchema = prossimo.gameObject.AddComponent<Transizione>();
            prossimo.gameObject.AddComponent<MeshRenderer>();
            prossimo.eventi.onEnter.AddListener(cacciavite.bottoneProssimoSchema.PassaInContattoConTocco);
            Riempi(cacciavite);
            // The tip rests in its container over the screw; the point under it looks for screws.
            cacciavite.puntaCacciavite.SetParent(cacciavite.puntaCacciaviteContainer, false);
            cacciavite.posizionePuntaCacciavite.SetParent(cacciavite.puntaCacciavite, false);
            // The shadow sits 3 below; its x and z are later checked to match the screw it is
            // over.
            cacciavite.ombra.position = new Vector3(0f, -3f, 0f);
            cacciavite.suono.clip = Clip("cacciavite");
            cacciavite.suono.loop = true;
            var area = Tocchevole("Area", Vector3.zero, new Vector3(8f, 8f, 1f));
            // Press and keep both go to OnKeepTouchable, so a touch acts from its first frame.
            area.eventi.onPress.AddListener(cacciavite.OnKeepTouchable);
            area.eventi.onKeep.AddListener(cacciavite.OnKeepTouchable);
            area.eventi.onRelease.AddListener(cacciavite.OnReleaseCacciavite);
            // The command buttons, which take no drag.
            var avvita = Tocchevole("Avvita", new Vector3(3f, -3f, -1f), Vector3.one);
            avvita.eventi.onPress.AddListener(cacciavite.OnPressAvvita);
            avvita.eventi.onKeep.AddListener(cacciavite.OnKeepAvvita);
            avvita.eventi.onRelease.AddListener(cacciavite.OnReleasePulsanti);
            cacciavite.pulsanteAvvita = avvita.gameObject;
            var svita = Tocchevole("Svita", new Vector3(1.5f, -3f, -1f), Vector3.one);
            svita.eventi.onPress.AddListener(cacciavite.OnPressSvita);
            svita.eventi.onKeep.AddListener(cacciavite.OnKeepSvita);
            svita.eventi.onRelease.AddListener(cacciavite.OnReleasePulsanti);
            cacciavite.pulsanteSvita = svita.gameObject;
            // dragDisabled on both command buttons keeps a finger on them from dragging anything.
            avvita.dragDisabled = svita.dragDisabled = true;
            Tocchevole("Impugnatura", new Vector3(-3f, 3f, -1f), Vector3.one).eventi.onPress.AddListener(cacciavite.OnPressCacciavite);
        });
        // Holding "unscrew" over one screw while a finger brings the screwdriver back over the first screw engages that one.
        void Innesta()
        {
            // Finger 1 holds unscrew. Finger 0 then touches the origin, over the first screw, and
            // the tip is taken in hand and parented to that screw.
            Host.TouchDown(1, Schermo(1.5f, -3f));
            Host.Step();
            Host.TouchDown(0, Schermo(0f, 0f));
            Host.Step();
            Assert.True(cacciavite.cacciaviteInMano);
            Assert.Same(vite.transform, cacciavite.puntaCacciavite.parent);
            Host.TouchUp(0);
            Host.TouchUp(1);
            Host.Step();
        }
        Host.Step();
        // At the start the shadow shows, because the tip is over the first screw.
        Assert.True(cacciavite.ombra.gameObject.activeSelf);

        // The screwdriver moves 1.8 times as far as the finger, the other way, from its start; its shadow shows only over a screw.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(1f, 0f));
        Host.Step(2);
        // A finger move of +1 sends the tip to -1.8, and the container's local z reads 0.16. No
        // screw is under the tip, so no shadow shows.
        Assert.Equal(-1.8f, cacciavite.puntaCacciavite.position.x, 3);
        Assert.Equal(0.16f, cacciavite.puntaCacciaviteContainer.localPosition.z, 3);
        Assert.False(cacciavite.ombra.gameObject.activeSelf);
        Host.TouchUp(0);
        Host.Step();

        // "Screw in" pressed with no screw under the screwdriver leaves it where it is.
        int righe = Host.Log.Count;
        Host.TouchDown(1, Schermo(3f, -3f));
        Host.Step();
        Host.TouchUp(1);
        Host.Step();
        Assert.Equal(-1.8f, cacciavite.puntaCacciavite.position.x, 3);
        Assert.DoesNotContain(System.Linq.Enumerable.Skip(Host.Log, righe), l => l.StartsWith("[Exception]"));

        // A new touch drags the screwdriver from its start near the other screw; letting go sets its tip over that screw.
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Assert.Equal(vite2.ottieniPuntoGalleggiamento(), cacciavite.puntaCacciavite.position);
        // On release the tip takes that screw's floating point, and the shadow goes under it at y
        // = -3.
        Assert.Equal(new Vector3(1.8f, -3f, 0.3f), cacciavite.ombra.position);

        // A finger holding "screw in" turns the screw under the screwdriver in, with the screwdriver's sound, until it is all the way in; the tip stays over it.
        var rotazione = cacciavite.puntaCacciavite.rotation;
        Host.TouchDown(1, Schermo(3f, -3f));
        Host.StepSeconds(0.3f);
        // After 0.3 s the second screw's mesh is partway in, between 0.1 and 0.4 on its way from
        // 0.5 to 0, with the sound playing.
        Assert.InRange(vite2.mesh.localPosition.y, 0.1f, 0.4f);
        Assert.True(cacciavite.suono.isPlaying);
        Assert.NotEqual(rotazione, cacciavite.puntaCacciavite.rotation);
        Host.StepSeconds(0.7f);
        Host.TouchUp(1);
        // After a full second it is all the way in. The first screw is untouched at its out
        // position, the tip stays over the second screw in x and z, and the sound stops on
        // release.
        Assert.Equal(vite2.posizioneDentro.localPosition, vite2.mesh.localPosition);
        Assert.Equal(vite.posizioneFuori.localPosition, vite.mesh.localPosition);
        Assert.True(vite2.ContieneXeZ(cacciavite.puntaCacciavite.position));
        Assert.False(cacciavite.suono.isPlaying);

        // A finger holding "unscrew" turns it back out.
        Host.TouchDown(1, Schermo(1.5f, -3f));
        Host.StepSeconds(0.3f);
        Host.TouchUp(1);
        // 0.3 s of unscrewing brings the mesh back partway out.
        Assert.InRange(vite2.mesh.localPosition.y, 0.1f, 0.4f);

        // A finger coming onto the next-layout button: the engaged tip is let go, and 0.8 s later every screw is taken out and the layout set again.
        Innesta();
        // While engaged, a finger drags from the origin onto the next-layout button at (-3, -3).
        // By release the change request has been taken and the screwdriver let go.
        Host.TouchDown(2, Schermo(0f, 0f));
        Host.Step();
        Host.TouchMove(2, Schermo(-3f, -3f));
        Host.Step();
        Host.TouchUp(2);
        Assert.False(SchemiButton.richiestaCambioSchema);
        Assert.False(cacciavite.cacciaviteInMano);
        // 0.9 s, past the 0.8 s wait, brings the second screw back to its out position.
        Host.StepSeconds(0.9f);
        Assert.Equal(vite2.posizioneFuori.localPosition, vite2.mesh.localPosition);

        // Over the other screw, engaged on the first again, then the screwdriver pressed: it lets go, its tip back in its container.
        Host.TouchDown(0, Schermo(1f, 0f));
        Host.Step();
        Host.TouchMove(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        Innesta();
        // Pressing the handle at (-3, 3) releases the tip back into its container.
        Host.TouchDown(3, Schermo(-3f, 3f));
        Host.Step();
        Host.TouchUp(3);
        Host.Step();
        Assert.False(cacciavite.cacciaviteInMano);
        Assert.Same(cacciavite.puntaCacciaviteContainer, cacciavite.puntaCacciavite.parent);
    }

    [Fact]
    public void BambooTheFingerKnockingACaneSoundsIt()
    {
        CannaBamboo canna = null;
        GameObject dito = null, altra = null;
        Host.Build(() =>
        {
            var gestore = new GameObject("Bamboo").AddComponent<GestoreBamboo>();
            canna = new GameObject("Canna").AddComponent<CannaBamboo>();
            canna.gameObject.AddComponent<BoxCollider2D>();
            gestore.canne = new[] { canna.gameObject.AddComponent<Rigidbody2D>() };
            canna.suono = Clip("bamboo");
            dito = new GameObject("Player");
            dito.AddComponent<CircleCollider2D>();
            altra = new GameObject("Canna2");
            altra.AddComponent<BoxCollider2D>();
        });
        // A hit from the other cane plays nothing. A hit from the object named Player, which has a
        // circle collider, plays the cane's clip once at a point.
        Host.Collide2D(canna.gameObject, altra);
        Assert.Empty(Host.ClipsPlayedAtPoint);
        Host.Collide2D(canna.gameObject, dito);
        Assert.Equal(canna.suono, Assert.Single(Host.ClipsPlayedAtPoint).clip);
    }

    [Fact]
    public void CarouselTheSwitchStartsTheRideAndATapStopsIt()
    {
        CaroselloGiostra giostra = null;
        Host.Build(() =>
        {
            Telecamera();
            giostra = new GameObject("Giostra").AddComponent<CaroselloGiostra>();
            giostra.scriptRotazioneTop = new GameObject("Top").AddComponent<Rotazione>();
            // The top starts marked as playing at 90 degrees a second. After the first step its
            // Rotazione is disabled until the switch is tapped.
            giostra.scriptRotazioneTop.isPlaying = true;
            giostra.scriptRotazioneTop.velocita = 90f;
            var slitta = new GameObject("Slitta").AddComponent<Muovi>();
            // The sled moves 1 unit up at speed 1 on a linear curve, with no animation events.
            slitta.vettoreMovimento = Vector3.up;
            slitta.velocita = 1f;
            slitta.curva = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            slitta.eventiAnimazione = new Muovi.EventoAnimazione[0];
            giostra.scriptMovimentoSlitte = new[] { slitta };
            giostra.audioSource = giostra.gameObject.AddComponent<AudioSource>();
            giostra.audioSource.clip = Clip("musica");
            giostra.audioSource.loop = true;
            giostra.suonoInterruttore = Clip("click");
            Tocchevole("Interruttore", Vector3.zero, Vector3.one).eventi.onTap.AddListener(giostra.OnTap);
        });
        Host.Step();
        Assert.False(giostra.scriptRotazioneTop.enabled);

        // Tap: the click plays as a one-shot on the music source, the music loops, the sled starts
        // and the top has turned.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step(10);
        Assert.Equal(giostra.suonoInterruttore, Host.LastOneShot(giostra.audioSource));
        Assert.True(giostra.audioSource.isPlaying);
        Assert.True(giostra.scriptMovimentoSlitte[0].enabled);
        Assert.NotEqual(Quaternion.identity, giostra.scriptRotazioneTop.transform.rotation);
        // The sled rides up along its vector as its curve says, rests at the top, then starts again from the bottom.
        Transform slitta = giostra.scriptMovimentoSlitte[0].transform;
        // After the ten steps it is 0.1 to 0.3 up. 1 s later it is at the top, 1, and still there
        // 1.5 s after that. 0.5 s later it is back in the lower half.
        Assert.InRange(slitta.position.y, 0.1f, 0.3f);
        Host.StepSeconds(1f);
        Assert.Equal(1f, slitta.position.y, 3);
        Host.StepSeconds(1.5f);
        Assert.Equal(1f, slitta.position.y, 3);
        Host.StepSeconds(0.5f);
        Assert.InRange(slitta.position.y, 0f, 0.5f);

        // A second tap stops the ride: the music is off, and the top's rotation stays the same
        // over ten steps.
        Host.TouchDown(0, Schermo(0f, 0f));
        Host.Step();
        Host.TouchUp(0);
        Host.Step();
        var fermo = giostra.scriptRotazioneTop.transform.rotation;
        Host.Step(10);
        Assert.False(giostra.audioSource.isPlaying);
        Assert.Equal(fermo, giostra.scriptRotazioneTop.transform.rotation);
    }
}
