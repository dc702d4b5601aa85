/*
 * Drives the nail-painting scene from the pointer state published by the drawing script
 * (`scriptCheDisegna`). Each frame, `Update` maps that cursor into camera tilt, places the brush
 * sprites and trails on the press point, switches glitter emission and picks the finger animation.
 * The input callbacks `OnPress`, `OnKeep` and `OnRelease` either route touches inside the sound
 * box to the current tool's sound, or start and stop painting. `strumentoCorrente` (0 big brush, 1
 * small brush, 2 glitter) and `isTogliendoUnghia` are the state that all of these methods share.
 * `CambiaColore` pushes one colour to every material and particle system.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Questo controller lo posso usare sul mouse, sul touch e quello che mi viene in mente.
/// </summary>
public class ControllerNailPaint : MonoBehaviour
{
	public Transform limiteDestro = null;
	public Transform limiteSinistro = null;
	public Transform telecamera = null;
	public float potenzaTilt = 1;

	public CameraDrawTexture scriptCheDisegna;
	public Transform pernoCamera = null;
	public Animator animatoreDito;
	public Transform pernoSmalto = null;
	public GameObject strumentoPennellone;
	public GameObject strumentoPennellino;
	public GameObject strumentoGlitter;
	public Transform centro = null;
	public float velocitaLerp = 1;
	public Material materialeUnghia;

	public Slider sliderColori = null;
	public Box boxSuono;
	public SuonoVariaConVelocita suonoPennellone;
	public SuonoVariaConVelocita suonoPennellino;
	public SuonoVariaConVelocita suonoGlitter;
	[Header( "Stuff" )]
	public int strumentoCorrente = 0;
	public Sprite spriteStrumentoPennellino;
	public Sprite spriteStrumentoPennellone;
	public Sprite spriteStrumentoGlitter;
	public Image immagineStrumento = null;

	[Header( "Centro life" )]
	public int coloreSelezionato = 0;
	public Color[] coloriDisponibili = null;
	public SpriteRenderer spriteDisegnaPennellone;
	public SpriteRenderer spriteDisegnaPennellino;
	public TrailRenderer trailDisegnaPennellone;
	public TrailRenderer trailDisegnaPennellino;
	public ParticleSystem particelleGlitter;
	public ParticleSystem particelleVisiveGlitter;
	public Material materialePennellino = null;
	public Material materialePennellone = null;

	public Image colorPicker = null;

	private ParticleSystem.MainModule moduloParticelleGlitter;
	private ParticleSystem.MainModule moduloParticelleVisiveGlitter;

	private Vector3 posizioneInizialePernoSmalto = new Vector3();
	private bool isTogliendoUnghia = false;


	[ButtonInspector( nameof( inspector_bottone_15 ) )] [SerializeField] private bool inspector_bottone_15;


	private void Awake()
	{
		StartCoroutine( Start() );
	}


	/// <summary>
	/// Records the polish pivot's rest position before anything moves it, waits briefly, then
	/// initializes the three sounds and the particle modules.
	/// </summary>
	private IEnumerator Start()
	{
		posizioneInizialePernoSmalto = pernoSmalto.transform.localPosition;

		yield return new WaitForSeconds( .01f );

		suonoPennellone.Inizializza();
		suonoPennellino.Inizializza();
		suonoGlitter.Inizializza();

		Inizializza( scriptCheDisegna.renderTextureOutput );
	}


	public void Inizializza( RenderTexture renderTexture )
	{
		moduloParticelleGlitter = particelleGlitter.main;
		moduloParticelleVisiveGlitter = particelleVisiveGlitter.main;

		PostInizializza();
	}


	/// <summary>
	/// Order matters here. `CambiaColore` first writes the colour into `materialePennellone` and
	/// `materialePennellino`. The trail copies made on the next lines then start with that colour.
	/// </summary>
	private void PostInizializza()
	{
		CambiaColore( sliderColori.value );
		immagineStrumento.sprite = spriteStrumentoPennellino;

		//Aggiorno le particelle
		moduloParticelleVisiveGlitter.startColor = coloriDisponibili[ coloreSelezionato ];
		moduloParticelleGlitter.startColor = coloriDisponibili[ coloreSelezionato ];

		trailDisegnaPennellone.material = new Material( materialePennellone );
		trailDisegnaPennellino.material = new Material( materialePennellino );
	}


	private void Update()
	{
		// After the pivot is displaced, it climbs back at 2 units per second until it reaches its
		// recorded rest height.
		if ( pernoSmalto.transform.localPosition.y < posizioneInizialePernoSmalto.y )
		{
			pernoSmalto.transform.localPosition += 2 * Time.deltaTime * Vector3.up;
		}

		// Maps the cursor direction, in the range -1..1 per axis, to pixels. For example, on a
		// 1920-wide screen, x = 0 gives 960 and x = -1 gives 0. The result is then clamped inside
		// the render texture, leaving a 2-pixel margin.
		Vector2 vAlibi = new Vector2( Screen.width / 2, Screen.height / 2 );
		int xProporzionale = (int) ( ( scriptCheDisegna.direzioneCursore.x + 1f ) * vAlibi.x );
		int yProporzionale = (int) ( ( scriptCheDisegna.direzioneCursore.y + 1f ) * vAlibi.y );
		xProporzionale = Mathf.Clamp( xProporzionale, 0, scriptCheDisegna.renderTextureOutput.width - 2 );
		yProporzionale = Mathf.Clamp( yProporzionale, 0, scriptCheDisegna.renderTextureOutput.height - 2 );

		Vector3 posizioneCursoreTelecamera = Camera.main.ScreenToViewportPoint( new Vector3( xProporzionale, yProporzionale, Camera.main.transform.position.z ) );



		//Per muoversi nella direzione del mouse
		if ( posizioneCursoreTelecamera != null )
		{
			Vector3 v1;
			if ( isTogliendoUnghia )
			{
				v1 = posizioneCursoreTelecamera - centro.position;
			}
			else
			{
				// Outside nail removal, the target is pushed further outward along the direction
				// from the viewport centre, scaled by `potenzaTilt`. This tilts the view toward
				// the cursor.
				Vector3 direzioneNormalizzata = ( posizioneCursoreTelecamera - Vector3.one / 2 ).normalized;
				Vector3 v2 = direzioneNormalizzata * potenzaTilt * .5f;
				v1 = v2 + posizioneCursoreTelecamera - centro.position;
			}

			//Controllo che non vada fuori dal limite della telecamera. Posso calcolarlo con l'altezza Y. Controllo se è fuori da questo limite
			float posizioneTmp = pernoCamera.position.y + v1.y;
			// The whole step is skipped rather than clamped when the new height would fall outside
			// the two limit transforms' y values.
			if ( posizioneTmp >= limiteSinistro.position.y && posizioneTmp <= limiteDestro.position.y )
				pernoCamera.transform.position += v1;

			if ( isTogliendoUnghia )
			{
			}
			else
			{
				// The camera eases its rotation toward the pivot's rotation at `velocitaLerp` per
				// second. During nail removal the rotation is left as it is.
				telecamera.transform.rotation = Quaternion.Slerp( telecamera.transform.rotation, pernoCamera.transform.rotation, velocitaLerp * Time.deltaTime );
			}
		}

		if ( isTogliendoUnghia )
		{
			//Non faccio nulla
		}

		else if ( scriptCheDisegna.isCreatoCerchio )
		{
			// Places the big-brush sprite at the world point under the press position on the
			// drawing texture.
			spriteDisegnaPennellone.transform.position = Camera.main.ScreenToWorldPoint( new Vector3( scriptCheDisegna.puntoSuTexturaQuandoPremo.x,
																										scriptCheDisegna.puntoSuTexturaQuandoPremo.y,
																										Camera.main.transform.position.z ) );

			// Scales the sprite to the stroke radius multiplied by the texture width, so the
			// sprite matches the painted circle.
			spriteDisegnaPennellone.transform.localScale = scriptCheDisegna.raggioSchermoDaMettere * scriptCheDisegna.renderTextureOutput.width * Vector3.one;

			//Pennellino questo non ha un effetto speciale qua. Il pennellino ha una posizione simile a quella del pennellone, lo script della telecamera la dà per pennellone
			//E' per questo che qua ingrandisco il suo sprite
			spriteDisegnaPennellino.transform.position = spriteDisegnaPennellone.transform.position;
			spriteDisegnaPennellino.transform.localScale = 2 * spriteDisegnaPennellone.transform.localScale;

			//Trail renderer
			if ( strumentoCorrente == 0 )
			{
				trailDisegnaPennellone.transform.position = spriteDisegnaPennellone.transform.position;
			}
			else
			{
				// The small-brush trail is moved 2 units along world forward from its sprite.
				trailDisegnaPennellino.transform.position = spriteDisegnaPennellino.transform.position + Vector3.forward * 2;
			}
		}

		//Colora unghie
		if ( scriptCheDisegna.isCreatoCerchio )
		{
			//Emetti particelle
			if ( strumentoCorrente == 2 )
			{
				// Glitter emission runs only while drawing with tool 2. When drawing stops,
				// emission is not changed here; `OnRelease` turns it off.
				particelleGlitter.transform.position = spriteDisegnaPennellone.transform.position;
				var emissione1 = particelleGlitter.emission;
				emissione1.enabled = true;

				particelleVisiveGlitter.transform.position = spriteDisegnaPennellone.transform.position;
				var emissione2 = particelleVisiveGlitter.emission;
				emissione2.enabled = true;
			}
			else
			{
				var emissione1 = particelleGlitter.emission;
				emissione1.enabled = false;

				var emissione2 = particelleVisiveGlitter.emission;
				emissione2.enabled = false;
			}
		}

		//Animazione delle mani
		if ( isTogliendoUnghia )
		{
			//Non faccio nulla, tanto non posso premere
		}
		else if ( scriptCheDisegna.isCreatoCerchio )
		{
			// Plays one of two finger states every frame while nail removal is not running.
			animatoreDito.Play( "super_closed" );
		}
		else
		{
			animatoreDito.Play( "not_super_closed" );
		}
	}


	/// <summary>
	/// Moves the pivot by the given acceleration, scaled by `potenzaTilt` and 10. Unlike `Update`,
	/// this does no limit check.
	/// </summary>
	public void OnMuovi( Vector3 accelerazione )
	{
		pernoCamera.transform.position += accelerazione * Time.deltaTime * potenzaTilt * 10;
	}


	public void OnPress( Tocco tocco )
	{
		// Hit-tests the world touch point against the sound box. The result is kept in
		// `boxSuono.isPremuto` so that `OnRelease` can reset it.
		boxSuono.isPremuto = new Bounds( boxSuono.posizione, boxSuono.dimensione ).Contains( tocco.posizioneMondo );

		//Check bordi dello schermo
		//Se sono nel box con le varie impostazioni, non faccio nulla
		if ( boxSuono.isPremuto )
		{
			//Che suono faccio?
			if ( strumentoCorrente == 0 )
			{
				suonoPennellone.OnPress( tocco );
			}
			else if ( strumentoCorrente == 1 )
			{
				suonoPennellino.OnPress( tocco );
			}
			else if ( strumentoCorrente == 2 )
			{
				suonoGlitter.OnPress( tocco );
			}

			// A touch inside the sound box only drives the current tool's sound and never paints.
			return;
		}


		// Touches within the leftmost 100 screen pixels do not paint. Instead, they either reset
		// the polish pivot or end nail removal.
		if ( tocco.posizioneSchermo.x > 100 )
		{
			if ( strumentoCorrente == 0 )
			{
				//Siccome è un object pooling di mute, le faccio partire mentre son premuto
				trailDisegnaPennellone.Clear();
				trailDisegnaPennellone.enabled = true;
			}
		}
		//In questo caso, torna in stasi
		else
		{
			// Only one branch acts per call. A press in the left strip during removal just clears
			// the flag; the pivot is reset on a later press.
			if ( !isTogliendoUnghia )
			{
				pernoSmalto.transform.localPosition = posizioneInizialePernoSmalto;
			}
			if ( isTogliendoUnghia )
			{
				isTogliendoUnghia = false;
			}
		}
	}


	/// <summary>
	/// Works like `OnPress`, but it does not clear the trail. The pivot reset or removal flag
	/// clearing happens wherever the touch is outside the sound box, whatever its x position.
	/// </summary>
	public void OnKeep( Tocco tocco )
	{
		boxSuono.isPremuto = new Bounds( boxSuono.posizione, boxSuono.dimensione ).Contains( tocco.posizioneMondo );

		//Check bordi dello schermo
		//Se sono nel box con le varie impostazioni, non faccio nulla
		if ( boxSuono.isPremuto )
		{
			//Che suono faccio?
			if ( strumentoCorrente == 0 )
			{
				suonoPennellone.OnKeep( tocco );
			}
			else if ( strumentoCorrente == 1 )
			{
				suonoPennellino.OnKeep( tocco );
			}
			else if ( strumentoCorrente == 2 )
			{
				suonoGlitter.OnKeep( tocco );
			}

			return;
		}


		if ( tocco.posizioneSchermo.x > 100 )
		{
			if ( strumentoCorrente == 0 )
			{
				trailDisegnaPennellone.enabled = true;
			}
		}

		if ( !isTogliendoUnghia )
			pernoSmalto.transform.localPosition = posizioneInizialePernoSmalto;

		if ( isTogliendoUnghia )
		{
			isTogliendoUnghia = false;
		}
	}


	/// <summary>
	/// Stops all three sounds, whichever tool is active. It also disables the big-brush trail and
	/// both glitter emitters.
	/// </summary>
	public void OnRelease( Tocco tocco )
	{
		boxSuono.isPremuto = false;

		//Smetti di far partire il suono
		suonoPennellone.OnRelease();
		suonoPennellino.OnRelease();
		suonoGlitter.OnRelease();

		trailDisegnaPennellone.enabled = false;

		//Smetto di far partire particelle
		var emissione1 = particelleGlitter.emission;
		emissione1.enabled = false;

		var emissione2 = particelleVisiveGlitter.emission;
		emissione2.enabled = false;
	}


	/// <summary>
	/// Sets the removal flag, which freezes drawing, camera rotation and finger animation in
	/// `Update`. It then erases the painted trace and pulls the camera pivot back to centre.
	/// </summary>
	public void TogliUnghia()
	{
		isTogliendoUnghia = true;

		// Lo smalto dipinto se ne va con l'unghia
		scriptCheDisegna.EliminaTraccia();

		StartCoroutine( TogliUnghiaCoroutine() );
	}


	private IEnumerator TogliUnghiaCoroutine()
	{
		// Each frame the pivot covers 4·deltaTime of the remaining distance to `centro`. The loop
		// ends once the pivot is within 0.1 units. Yielding a float waits one frame.
		while ( Vector3.Distance( pernoCamera.transform.position, centro.position ) > .1f )
		{
			yield return Time.deltaTime;

			pernoCamera.transform.position = Vector3.Lerp( pernoCamera.transform.position, centro.transform.position, 4 * Time.deltaTime );
		}
	}


	/// <summary>
	/// Cycles the tool 0 → 1 → 2 → 0, toggling the matching tool object, sound object and UI
	/// sprite. Any other `strumentoCorrente` value changes nothing beyond the colour reset.
	/// </summary>
	public void CambiaStrumento()
	{
		coloreSelezionato = 0;
		// With 0, `CambiaColore` skips the interpolation. The nail colour is therefore kept and
		// only pushed again to every material.
		CambiaColore( 0 );

		if ( strumentoCorrente == 0 )
		{
			strumentoCorrente = 1;

			strumentoPennellone.SetActive( false );
			strumentoPennellino.SetActive( true );
			strumentoGlitter.SetActive( false );

			suonoPennellone.gameObject.SetActive( false );
			suonoPennellino.gameObject.SetActive( true );
			suonoGlitter.gameObject.SetActive( false );

			immagineStrumento.sprite = spriteStrumentoPennellino;
		}
		else if ( strumentoCorrente == 1 )
		{
			strumentoCorrente = 2;

			strumentoPennellone.SetActive( false );
			strumentoPennellino.SetActive( false );
			strumentoGlitter.SetActive( true );

			suonoPennellone.gameObject.SetActive( false );
			suonoPennellino.gameObject.SetActive( false );
			suonoGlitter.gameObject.SetActive( true );

			immagineStrumento.sprite = spriteStrumentoGlitter;
		}
		else if ( strumentoCorrente == 2 )
		{
			strumentoCorrente = 0;
			strumentoPennellone.SetActive( true );
			strumentoPennellino.SetActive( false );
			strumentoGlitter.SetActive( false );

			suonoPennellone.gameObject.SetActive( true );
			suonoPennellino.gameObject.SetActive( false );
			suonoGlitter.gameObject.SetActive( false );

			immagineStrumento.sprite = spriteStrumentoPennellone;
		}
	}


	/// <summary>
	/// Maps the slider value onto the palette, then copies the resulting nail colour to the
	/// particles, both brush materials, both trail instances and the picker image.
	/// </summary>
	public void CambiaColore( float colore )
	{
		//Calcolo LERP
		Vector2 n = new Vector2();
		// For example, with `maxValue` 4, four colours and `colore` 2.5: `val` is 2.5, `n` is (2,
		// 3), and the result is halfway between entries 2 and 3. A whole-number `val` gives floor
		// equal to ceil, so the weight is 0 and that palette entry is used exactly. `colore` of 0
		// or less leaves the colour unchanged.
		float val = sliderColori.maxValue * colore / coloriDisponibili.Length;
		if ( colore > 0 )
		{
			n.x = Mathf.FloorToInt( val );
			n.y = Mathf.CeilToInt( val );

			//Valore Lerp come percentuale
			float valoreLerp = n.y > n.x ? ( val - n.x ) / ( n.y - n.x ) : 0f;

			materialeUnghia.color = Color.Lerp( coloriDisponibili[ (int) n.x ], coloriDisponibili[ (int) n.y ], valoreLerp );
		}

		particelleGlitter.startColor = materialeUnghia.color;
		particelleVisiveGlitter.startColor = materialeUnghia.color;
		materialePennellone.color = materialeUnghia.color;
		materialePennellino.color = materialeUnghia.color;
		trailDisegnaPennellone.material.color = materialeUnghia.color;
		trailDisegnaPennellino.material.color = materialeUnghia.color;

		colorPicker.color = materialeUnghia.color;
	}
}
