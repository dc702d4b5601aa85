/*
 * Plays entry and exit transitions on a GameObject: scale, movement, rotation, opacity and a
 * sound, each switched on separately inside an AnimazioneCompleta. Appari and Scompari first call
 * Inizializza, which caches component references and the starting pose. They then kill any tween
 * running on the transform and build one DOTween Sequence, inserting each enabled channel's tween
 * at its own delay. When the sequence completes, isAppearing or isDisappearing is cleared, the
 * caller's Action runs, and an exit can also deactivate the object. Outside play mode the same
 * methods apply the end values at once instead of tweening. Opacity goes through GetOpacity and
 * SetOpacity, which try a CanvasGroup, then a Graphic, then a Renderer's material colour, with -1
 * meaning nothing could be read.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections;
using System.Linq;

public class Transizione : MonoBehaviour
{
	/// <summary>
	/// One direction of a transition: each upper-case bool switches on the channel stored in the
	/// field after it, and Appari or Scompari read only the channels whose bool is true.
	/// </summary>
	[System.Serializable]
	public class AnimazioneCompleta
	{
		[ToggleSinistra]
		public bool SCALA;
		[EnableIf("inspector_toggle_SCALA")]
		[Colorato(PixelHandles.ConstantLinee)]
		public AnimazioneScala scala;
		/// <summary>
		/// The inspector_ bools in this class are never read by its code; they only carry layout
		/// attributes.
		/// </summary>
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_50;
		[EnableIf("inspector_toggle_SCALA")]
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_51;

		[ToggleSinistra]
		public bool MOVIMENTO;
		[EnableIf("inspector_toggle_MOVIMENTO")]
		[Colorato(PixelHandles.ConstantLinee)]
		public AnimazioneMovimento movimento;
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_52;
		[EnableIf("inspector_toggle_MOVIMENTO")]
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_53;

		[ToggleSinistra]
		public bool ROTAZIONE;
		[EnableIf("inspector_toggle_ROTAZIONE")]
		[Colorato(PixelHandles.ConstantLinee)]
		public AnimazioneRotazione rotazione;
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_54;
		[EnableIf("inspector_toggle_ROTAZIONE")]
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_55;

		[ToggleSinistra]
		public bool OPACITA;
		[EnableIf("inspector_toggle_OPACITA")]
		[Colorato(PixelHandles.ConstantLinee)]
		public AnimazioneOpacita opacita;
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_58;
		[EnableIf("inspector_toggle_OPACITA")]
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_59;

		[ToggleSinistra]
		public bool SUONO;
		[EnableIf("inspector_toggle_SUONO")]
		[Colorato(PixelHandles.ConstantLinee)]
		public ParametriSuono suono;
		[SpaceStackable(10)]
		[SerializeField] private bool inspector_spaceAttribute_56;

		public EventoWrapped eventoAnimazioneIniziata;
		public EventoWrapped eventoAnimazioneFinita;

		[SpaceStackable(30)]
		[SerializeField] private bool inspector_spaceAttribute_79;
		[SpaceStackable(30)]
		[SerializeField] private bool inspector_spaceAttribute_80;

		/// <summary>
		/// Returns the length of the transition as the largest delay plus durata among the enabled
		/// channels; for the sound, the first clip's length is scaled by 1 / (pitch * randomPitch).
		/// Example: scale with delay 0.2 and durata 0.5 gives 0.7, movement with delay 0 and durata
		/// 1 gives 1, and a 2 s clip with pitch 1 and randomPitch 2 gives 1, so the total is 1.
		/// With no channel on it returns 0.
		/// </summary>
		public float TempoAnimazioneTotale()
		{
			float totale = 0;
			if( SCALA )
				totale = Mathf.Max( totale, scala.parametri.durata + scala.parametri.delay );
			if( MOVIMENTO )
				totale = Mathf.Max( totale, movimento.parametri.durata + movimento.parametri.delay );
			if( ROTAZIONE )
				totale = Mathf.Max( totale, rotazione.parametri.durata + rotazione.parametri.delay );
			if( OPACITA )
				totale = Mathf.Max( totale, opacita.parametri.durata + opacita.parametri.delay );
			if( SUONO )
				totale = Mathf.Max( totale, suono.suono.Length != 0 ? ( suono.suono[0].length * ( 1f / ( suono.pitch * suono.randomPitch ) ) ) : 0f );
			
			return totale;
		}
	}
	/// <summary>
	/// Base of the channel settings: parametri supplies the delay, durata and curva that Appari and
	/// Scompari pass to each tween.
	/// </summary>
	[System.Serializable]
	public class Animazione
	{
		public ParametriAnimazione parametri;
	}
	[System.Serializable]
	public class AnimazioneScala : Animazione
	{
		/// <summary>
		/// Absolute target: DOScale goes to this value whatever the current scale is.
		/// </summary>
		[Colorato(PixelHandles.ConstantLinee)][Tooltip("Scala finale")][Space(10)]
		public Vector3 scala;
	}
	[System.Serializable]
	public class AnimazioneRotazione : Animazione
	{
		/// <summary>
		/// Used as an offset: the tween adds it to the current local rotation, and the instant path
		/// adds it to rotazioneIniziale.
		/// </summary>
		[Colorato(PixelHandles.ConstantLinee)][Space(10)][Tooltip("Angoli di Eulero della rotazione finale")]
		public Vector3 rotazione;
	}
	[System.Serializable]
	public class AnimazioneMovimento : Animazione
	{
		/// <summary>
		/// Vettore moves by vettoreMovimento from the captured start; Posizione moves to
		/// posizioneMovimento's world position.
		/// </summary>
		public enum TipoMovimento
		{
			Vettore,
			Posizione,
		}
		[Tooltip("Vettore: posizione iniziale + vettore= posizione di arrivo\n\nPosizione: si sposterà alla posizione di un transform esterno")][Space(10)][Colorato(PixelHandles.ConstantLinee)]
		public TipoMovimento tipoMovimento;
		/// <summary>
		/// Only honoured with Vettore: the vector is then rotated by the object's local rotation
		/// and added to the captured local position.
		/// </summary>
		[Tooltip("Se true, le coordinate locali sono quelle legate all'oggetto\n\nSe false, saranno le coordinate locali del parent.")][Colorato(PixelHandles.ConstantLinee)][EnableIf("IsMovimentoVettore")]
		public bool coordinateLocali;
		[Tooltip("Vettore finale del movimento")][Colorato(PixelHandles.ConstantLinee)][EnableIf("IsMovimentoVettore")]
		public Vector3 vettoreMovimento;
		[Tooltip("Posizione da raggiungere")][Colorato(PixelHandles.ConstantLinee)][EnableIf("IsMovimentoPosizione")]
		public Transform posizioneMovimento;

		/// <summary>
		/// Not called directly in this class; its name matches the EnableIf strings above.
		/// </summary>
		private bool IsMovimentoVettore()
		{ return tipoMovimento == TipoMovimento.Vettore; }
		private bool IsMovimentoPosizione()
		{ return tipoMovimento == TipoMovimento.Posizione; }
	}
	[System.Serializable]
	public class AnimazioneOpacita : Animazione
	{
		[RangeStackable(0f, 1f)][Colorato(PixelHandles.ConstantLinee)][Space(10)][Tooltip("Valore opacità finale")]
		public float opacita;
		/// <summary>
		/// Only read at the Renderer step. Empty falls back to "_Color", and a name the material
		/// lacks makes SetOpacity do nothing and GetOpacity return -1.
		/// </summary>
		[Colorato(PixelHandles.ConstantLinee)][EnableIf("inspector_toggle_OPACITA")][Tooltip("Se si verifica un errore di tipo: \"Property _Color (base)1 has no matching property...\", compilare qui il campo colore corretto.\nCape Sensitive.\n\nEx: Osso Smart, usare \"_Color\".")]
		public string nomeProprietaColore;
		/// <summary>
		/// Refreshed by every GetOpacity or SetOpacity call that reaches the Renderer step: true
		/// when a Renderer with a shared material exists.
		/// </summary>
		private bool hasMaterial;
		public void SetHasMaterial( bool val )
		{ this.hasMaterial = val; }
		public bool HasMaterial()
		{ return this.hasMaterial; }
	}
	/// <summary>
	/// Handed to AudioManager.Instance.Play together with volume; TempoAnimazioneTotale also uses
	/// pitch and randomPitch to scale the first clip's length.
	/// </summary>
	[System.Serializable]
	public class ParametriSuono
	{
		public AudioClip[] suono;
		public float pitch;
		public float randomPitch;
		[Range(0.1f, 10f)]
		public float volume;
	}

	/// <summary>
	/// What a toy's own transition moves: its text (Breath's scrittaTransizione).
	/// </summary>
	public enum TipoTransizione { Scritta }

	[Header("Impostazioni")][Tooltip("Usato per sapere se l'oggetto ha delle animazioni legate alla variabile timeScale")]
	public bool timeIndipendent;
	/// <summary>
	/// When true, Appari and Scompari skip scale, movement and rotation but still run opacity and
	/// sound. Inizializza also captures the pose straight from the transform instead of through
	/// PrendiValoriIniziali.
	/// </summary>
	[Tooltip("Se il transform o il CanvasElement non saranno assegnati di default, ignorerà le animazioni di trasformazione.")]
	public bool statico;
	[Tooltip("Colori del bottone: normale e acceso")]
	public Color coloreNormale = Color.white, coloreHighlight = Color.yellow;
	/// <summary>
	/// Raised when a touch comes onto the button: its Touchable's onEnter calls PassaInContattoConTocco.
	/// </summary>
	public event Action<Tocco> passaInContattoConTocco;
	/// <summary>
	/// With no subscribers the null-conditional call does nothing.
	/// </summary>
	public void PassaInContattoConTocco( Tocco tocco )
	{
		passaInContattoConTocco?.Invoke( tocco );
	}

	[SpaceStackable(45)]
	[SerializeField] private bool inspector_spaceAttribute_37;

	/// <summary>
	/// While this is false, Appari returns at once unless it is given a callback.
	/// </summary>
	[ToggleBottone( "ENTRA", false, false )]
	public bool ENTRATA;
	[SerializeField][HeaderStackable("ENTRATA")][EnableIf("inspector_toggle_ENTRATA")] private bool inspector_header_36;
	/// <summary>
	/// Plays the entry from OnEnable. It also makes PrendiValoriIniziali snap the transform back to
	/// the captured start before each entry.
	/// </summary>
	[Tooltip("Se true, sarà attivato dopo un secondo frame")]
	[ToggleSinistra][EnableIf("inspector_toggle_ENTRATA")]
	public bool onEnable;
	[Tooltip("Se true, sarà attivato dopo un secondo frame")][ToggleSinistra][EnableIf("inspector_toggle_ENTRATA")]
	public bool onStart;
	[SerializeField][LineHorizontalStackable][EnableIf("inspector_toggle_ENTRATA")]bool inspector_lineaOrizzontale_44;
	[Colorato(PixelHandles.ConstantLinee)][EnableIf("inspector_toggle_ENTRATA")]
	public AnimazioneCompleta animazioneEntrata;
	[EnableIf("inspector_toggle_ENTRATA")][Colorato(PixelHandles.ConstantLinee)][SerializeField] [ButtonInspector( "APPARI", "BottoneAppari", customColor = PixelHandles.ConstantLinee )]
	private bool inspector_bottone_81;
	[EnableIf("inspector_toggle_ENTRATA")]
	[SerializeField]
	[SpaceStackable(100f)]
	private bool inspector_spaceAttribute_50;
	[SerializeField]
	[SpaceStackable(30)]
	private bool inspector_spaceAttribute_42;

	/// <summary>
	/// While this is false, Scompari does nothing at all, not even its callback; DisappearCo
	/// accounts for that.
	/// </summary>
	[ToggleBottone( "ESCI", false, false )]
	public bool USCITA;
	[SerializeField][HeaderStackable("USCITA")][EnableIf("inspector_toggle_USCITA")] private bool inspector_header_2;
	[Tooltip("Se true, tutti gli altri oggetti presenti in Uscita verranno disattivati")]
	[EnableIf("inspector_toggle_USCITA")][ToggleSinistra]
	public bool disattivaAllUscita;
	[EnableIf("inspector_toggle_USCITA")]
	[SerializeField][LineHorizontalStackable]private bool inspector_lineaOrizzontale_24;
	[Colorato(PixelHandles.ConstantLinee)][EnableIf("inspector_toggle_USCITA")]
	public AnimazioneCompleta animazioneUscita;
	[Colorato(PixelHandles.ConstantLinee)][SerializeField][ButtonInspector("SCOMPARI", "BottoneScompari", customColor = PixelHandles.ConstantLinee)][EnableIf("inspector_toggle_USCITA")]
	private bool inspector_bottone_821;

	[SerializeField][EnableIf("inspector_toggle_USCITA")]
	[SpaceStackable(100f)]
	private bool inspector_spaceAttribute_59;
	[SerializeField]
	[SpaceStackable(30)]
	private bool inspector_spaceAttribute_3;

	/// <summary>
	/// Starting pose kept serialized. A stored zero vector counts as not yet captured, so a start
	/// of exactly zero is captured again on later calls; scalaInizialeCatturata prevents that for
	/// scale only.
	/// </summary>
	[SerializeField][HideInInspector]Vector3 scalaIniziale;
	[SerializeField][HideInInspector]bool scalaInizialeCatturata;
	[SerializeField][HideInInspector]Vector3 posizioneIniziale;
	[SerializeField][HideInInspector]Vector3 posizioneLocaleIniziale;
	[SerializeField][HideInInspector]Vector3 rotazioneIniziale;
	/// <summary>
	/// -1 marks opacity as not yet captured, matching the -1 GetOpacity returns when it finds
	/// nothing.
	/// </summary>
	[SerializeField][HideInInspector]private float opacitaIniziale = -1f;
	
	[SerializeField][HideInInspector]private ElementoGrafico elementoGrafico;
	/// <summary>
	/// Cached by PrendiReference and filled only when missing.
	/// </summary>
	[SerializeField][HideInInspector]private GameObject myGameObject;
	[SerializeField][HideInInspector]private Transform myTransform;
	/// <summary>
	/// Set by Appari and cleared when its sequence completes; Scompari and OnDisable also clear it.
	/// </summary>
	[HideInInspector]public bool isAppearing;
	[HideInInspector]public bool isDisappearing;
	private bool isUI;
	[HideInInspector]public bool inizializzato;

	/// <summary>
	/// Set by OnApplicationQuit so that OnDisable and ScomparsaFinita skip their work during
	/// shutdown.
	/// </summary>
	private bool isApplicationQuitting;

	private bool IsPlaying()
	{
		return Application.isPlaying;
	}

	private void Inizializza( )
	{
		// In play mode the body runs only once per component; outside play mode it runs on every
		// call, so the editor buttons refresh references each time.
		if( IsPlaying() && inizializzato )
			return;

		PrendiReference();

		if( !statico )
			PrendiValoriIniziali();
		else
		{
			// A static object captures each missing value straight from the transform, whatever
			// channels are on.
			if( scalaIniziale == Vector3.zero )
				scalaIniziale = transform.localScale;
			if( posizioneIniziale == Vector3.zero && !this.isUI )
				posizioneIniziale = transform.position;
			else if( posizioneIniziale == Vector3.zero )
				posizioneIniziale = transform.localPosition;
			if( rotazioneIniziale == Vector3.zero )
				rotazioneIniziale = transform.rotation.eulerAngles;
		}

		inizializzato = true;
	}
	private void Awake( )
	{
		// Only initialised here when GameManager.Instance exists; otherwise the first Appari or
		// Scompari does it.
		if( GameManager.Instance != null )
			Inizializza();

		// In play mode, whenever GetOpacity finds a value, it overwrites opacitaIniziale with the
		// entry's current opacity, replacing any serialized value.
		if( this.IsPlaying() && this.GetOpacity( animazioneEntrata.opacita ) != -1f )
			this.opacitaIniziale = this.GetOpacity( animazioneEntrata.opacita );
	}
	private void Start( )
	{
		// With both onStart and onEnable set, the first activation calls Appari from OnEnable and
		// again from Start; the second call kills the first sequence and restarts from the current
		// values.
		if( onStart )
			Appari();
	}
	private void OnEnable( )
	{
		if( onEnable )
			Appari();
	}
	/// <summary>
	/// Fills each cached reference only when it is missing, so it can be called cheaply from every
	/// opacity access.
	/// </summary>
	private void PrendiReference( )
	{
		if( myGameObject == null )
			myGameObject = gameObject;
		if( myTransform == null )
			myTransform = transform;
		if( elementoGrafico == null )
			elementoGrafico = GetComponent<ElementoGrafico>();
	}
	/// <summary>
	/// For each channel used by either direction, the first call captures the start value. On later
	/// calls in play mode with onEnable set, it instead snaps the object back to that start, so
	/// each entry replayed from OnEnable begins from the same pose.
	/// </summary>
	private void PrendiValoriIniziali( )
	{
		if( animazioneEntrata.SCALA || animazioneUscita.SCALA )
		{
			if( scalaIniziale == Vector3.zero && !scalaInizialeCatturata )
			{
				scalaIniziale = myTransform.localScale;
				scalaInizialeCatturata = true;
			}
			else
			{
				if( IsPlaying() && onEnable )
				{
					myTransform.localScale = scalaIniziale;
				}
			}
		}
		if( animazioneEntrata.MOVIMENTO || animazioneUscita.MOVIMENTO )
		{
			if( posizioneIniziale == Vector3.zero )
			{
				// World and local positions are captured together: the non-local movement path
				// uses the world one, the local path the local one.
				posizioneIniziale = myTransform.position;
				posizioneLocaleIniziale = myTransform.localPosition;
			}
			else
			{
				if( IsPlaying() && onEnable )
				{
					myTransform.position = posizioneIniziale;
					myTransform.localPosition = posizioneLocaleIniziale;
				}
			}

		}
		if( animazioneEntrata.ROTAZIONE || animazioneUscita.ROTAZIONE )
		{
			if( rotazioneIniziale == Vector3.zero )
				rotazioneIniziale = myTransform.localRotation.eulerAngles;
			else
			{
				if( IsPlaying() && onEnable )
				{
					myTransform.localRotation = Quaternion.Euler( rotazioneIniziale );
				}
			}
		}
		if( animazioneEntrata.OPACITA || animazioneUscita.OPACITA )
		{
			// The opacity is read with the entry's settings, so the entry's nomeProprietaColore
			// decides which material property is captured.
			if( opacitaIniziale == -1f )
				opacitaIniziale = GetOpacity( animazioneEntrata.opacita );
			else
			{
				if( IsPlaying() && onEnable )
				{
					SetOpacity( opacitaIniziale, animazioneEntrata.opacita );
				}
			}
		}
	}
	/// <summary>
	/// Named by the ButtonInspector attributes above.
	/// </summary>
	public void BottoneAppari( )
	{
		Appari();
	}
	public void BottoneScompari()
	{
		Scompari();
	}
	/// <summary>
	/// Sets the entry's movement: up by altezza in durata seconds (the snow blower's snowfall).
	/// </summary>
	public void ChangeValues( float altezza, float durata )
	{
		// Takes effect on the next Appari, because the sequence reads these fields when it is
		// built; x and z of the vector become 0.
		animazioneEntrata.movimento.vettoreMovimento = new Vector3( 0f, altezza, 0f );
		animazioneEntrata.movimento.parametri.durata = durata;
	}
	public void Appari()
	{
		Appari(null);
	}
	/// <summary>
	/// A non-null callback runs the entry even with ENTRATA off, which AppearCo relies on. The
	/// callback runs when the sequence completes; outside play mode CallbackApparsa skips it.
	/// </summary>
	public void Appari( Action callbackAppariRuntime = null )
	{
		if( ENTRATA == false && callbackAppariRuntime == null )
			return;

		Inizializza();
		// What Scompari deactivated comes back before its entry plays.
		if( IsPlaying() && gameObject.activeSelf == false )
			gameObject.SetActive( true );
		isAppearing = true;
		isDisappearing = false;

		// Kills any tween targeting the transform, including a running exit, without completing
		// it, so the earlier sequence's OnComplete and its deactivation never run.
		CancellaAnimazione();
		bool istantaneo = !IsPlaying();
		// The sequence targets myTransform so that the next CancellaAnimazione finds and kills it
		// as a whole.
		Sequence sequenza = istantaneo ? null : DOTween.Sequence().SetTarget( myTransform );

		if( animazioneEntrata.SCALA && statico == false )
		{
			if( istantaneo )
			{
				myTransform.localScale = animazioneEntrata.scala.scala;
			}
			else
			{
				// Insert places each tween at its own delay from the sequence start, so the
				// channels overlap and the sequence lasts the longest delay plus durata, as
				// TempoAnimazioneTotale computes.
				sequenza.Insert( animazioneEntrata.scala.parametri.delay, myTransform.DOScale( animazioneEntrata.scala.scala, animazioneEntrata.scala.parametri.durata ).SetEase( animazioneEntrata.scala.parametri.curva ) );
			}
		}
		if( animazioneEntrata.MOVIMENTO && statico == false )
		{
			// Troviamo la posizione da raggiungere
			bool locale = animazioneEntrata.movimento.coordinateLocali && animazioneEntrata.movimento.tipoMovimento == AnimazioneMovimento.TipoMovimento.Vettore;
			Vector3 trovaArrivo = Vector3.zero;
			// The target is measured from the captured start, not the current position, so
			// repeated calls don't accumulate. Example: with Vettore, posizioneIniziale (1,2,0)
			// and vettoreMovimento (0,3,0) give (1,5,0). With coordinateLocali and a local
			// rotation of 90° about z, the vector becomes (-3,0,0) and is added to
			// posizioneLocaleIniziale. With Posizione and no transform set, the object returns to
			// its captured world start.
			if( animazioneEntrata.movimento.tipoMovimento == AnimazioneMovimento.TipoMovimento.Posizione )
			{
				if( animazioneEntrata.movimento.posizioneMovimento != null )
					trovaArrivo = animazioneEntrata.movimento.posizioneMovimento.position;
				else
					trovaArrivo = posizioneIniziale;
			}
			else
				trovaArrivo = locale ? posizioneLocaleIniziale + ( myTransform.localRotation * animazioneEntrata.movimento.vettoreMovimento ) : posizioneIniziale + animazioneEntrata.movimento.vettoreMovimento;
			if( istantaneo )
			{
				if( locale )
					myTransform.localPosition = trovaArrivo;
				else
					myTransform.position = trovaArrivo;
			}
			else
			{
				DG.Tweening.Tween t = locale ? myTransform.DOLocalMove( trovaArrivo, animazioneEntrata.movimento.parametri.durata ) : myTransform.DOMove( trovaArrivo, animazioneEntrata.movimento.parametri.durata );
				sequenza.Insert( animazioneEntrata.movimento.parametri.delay, t.SetEase( animazioneEntrata.movimento.parametri.curva ) );
			}
		}
		if( animazioneEntrata.ROTAZIONE && statico == false )
		{
			if( istantaneo )
			{
				// The instant path sets an absolute rotation: the captured start plus the offset.
				myTransform.localRotation = Quaternion.Euler( rotazioneIniziale + animazioneEntrata.rotazione.rotazione );
			}
			else
			{
				{
					// SetRelative with FastBeyond360 turns by the offset from the current local
					// rotation and keeps full turns, so an offset of (0,0,720) spins twice.
					sequenza.Insert( animazioneEntrata.rotazione.parametri.delay, myTransform.DOLocalRotate( animazioneEntrata.rotazione.rotazione, animazioneEntrata.rotazione.parametri.durata, RotateMode.FastBeyond360 ).SetRelative().SetEase( animazioneEntrata.rotazione.parametri.curva ) );
				}
			}
		}
		// Opacity is not gated by statico.
		if( animazioneEntrata.OPACITA )
		{
			// A missing parametri is replaced so that the reads of delay, durata and curva below
			// do not hit null.
			if( animazioneEntrata.opacita.parametri == null )
				animazioneEntrata.opacita.parametri = new ParametriAnimazione();
			if( istantaneo )
			{
				SetOpacity( animazioneEntrata.opacita.opacita, animazioneEntrata.opacita );
			}
			else
			{
				// Tweens from the current alpha, not from opacitaIniziale; when GetOpacity finds
				// nothing (-1), no opacity tween is added.
				float opacitaPartenza = GetOpacity( animazioneEntrata.opacita );
				if( opacitaPartenza != -1f )
					sequenza.Insert( animazioneEntrata.opacita.parametri.delay, DOTween.To( ( valore ) => SetOpacity( valore, animazioneEntrata.opacita ), opacitaPartenza, animazioneEntrata.opacita.opacita, animazioneEntrata.opacita.parametri.durata ).SetEase( animazioneEntrata.opacita.parametri.curva ) );
			}
		}

		if( animazioneEntrata.SUONO == true )
		{
			if( animazioneEntrata.suono.suono.Length != 0 )
			{
				// AudioManager.Instance is used without a null check, so an enabled sound with
				// clips requires it to exist.
				AudioManager.Instance.Play( animazioneEntrata.suono.suono, animazioneEntrata.suono.pitch, animazioneEntrata.suono.randomPitch, animazioneEntrata.suono.volume, -1 );
			}
		}

		// Outside play mode the end values are already applied, so completion runs now.
		if( istantaneo )
			CallbackApparsa( callbackAppariRuntime );
		else
			sequenza.OnComplete( () => CallbackApparsa( callbackAppariRuntime ) );
	}
	/// <summary>
	/// Appari as a routine, which ends when the entry has finished.
	/// </summary>
	public IEnumerator AppearCo()
	{
		bool finita = false;
		Appari( () => finita = true );
		// The callback sets the captured local, so the loop polls once per frame until the
		// sequence completes.
		while( !finita )
			yield return null;
	}
	/// <summary>
	/// Scompari as a routine, which ends when the exit has finished (at once with USCITA off).
	/// </summary>
	public IEnumerator DisappearCo()
	{
		// Starts true when USCITA is off, because Scompari then returns before its callback could
		// ever run and this loop would never end.
		bool finita = !USCITA;
		Scompari( true, () => finita = true );
		while( !finita )
			yield return null;
	}
	public void Scompari( bool disattiva )
	{
		Scompari(disattiva, null);
	}
	public void Scompari( Action callbackScompariRuntime )
	{
		Scompari(true, callbackScompariRuntime);
	}
	/// <summary>
	/// disattiva defaults to true, so the object is deactivated after the exit unless the caller
	/// passes false.
	/// </summary>
	public void Scompari( bool disattiva = true, Action callbackScompariRuntime = null )
	{
		if( USCITA == false )
			return;

		// Uses Unity's destroyed-object comparison, so a call on a destroyed component returns
		// here.
		if( this == null || gameObject == null )
			return;

		Inizializza();
		isAppearing = false;
		isDisappearing = true;

		CancellaAnimazione();

		// With no exit channel on, the exit finishes at once: the object is deactivated (only in
		// play mode and when asked) and the callback runs.
		if( animazioneUscita == null || ( animazioneUscita.MOVIMENTO == false && animazioneUscita.SCALA == false && animazioneUscita.ROTAZIONE == false && animazioneUscita.OPACITA == false && animazioneUscita.SUONO == false ))
		{
			ScomparsaFinita( disattiva, callbackScompariRuntime );
			return;
		}

		bool istantaneo = !IsPlaying();
		Sequence sequenza = istantaneo ? null : DOTween.Sequence().SetTarget( myTransform );

		// The exit channels below are built exactly as in Appari, but read animazioneUscita.
		if( animazioneUscita.SCALA && statico == false )
		{
			if( istantaneo )
			{
				myTransform.localScale = animazioneUscita.scala.scala;
			}
			else
				sequenza.Insert( animazioneUscita.scala.parametri.delay, myTransform.DOScale( animazioneUscita.scala.scala, animazioneUscita.scala.parametri.durata ).SetEase( animazioneUscita.scala.parametri.curva ) );
		}
		if( animazioneUscita.MOVIMENTO && statico == false )
		{
			// Troviamo la posizione da raggiungere
			bool locale = animazioneUscita.movimento.coordinateLocali && animazioneUscita.movimento.tipoMovimento == AnimazioneMovimento.TipoMovimento.Vettore;
			Vector3 trovaArrivo = Vector3.zero;
			if( animazioneUscita.movimento.tipoMovimento == AnimazioneMovimento.TipoMovimento.Posizione )
			{
				if( animazioneUscita.movimento.posizioneMovimento != null )
					trovaArrivo = animazioneUscita.movimento.posizioneMovimento.position;
				else
					trovaArrivo = posizioneIniziale;
			}
			else
				trovaArrivo = locale ? posizioneLocaleIniziale + ( myTransform.localRotation * animazioneUscita.movimento.vettoreMovimento ) : posizioneIniziale + animazioneUscita.movimento.vettoreMovimento;

			if( istantaneo )
			{
				if( locale )
					myTransform.localPosition = trovaArrivo;
				else
					myTransform.position = trovaArrivo;
			}
			else
			{
				DG.Tweening.Tween t = locale ? myTransform.DOLocalMove( trovaArrivo, animazioneUscita.movimento.parametri.durata ) : myTransform.DOMove( trovaArrivo, animazioneUscita.movimento.parametri.durata );
				sequenza.Insert( animazioneUscita.movimento.parametri.delay, t.SetEase( animazioneUscita.movimento.parametri.curva ) );
			}
		}
		if( animazioneUscita.ROTAZIONE && statico == false )
		{
			if( istantaneo )
			{
				myTransform.localRotation = Quaternion.Euler( rotazioneIniziale + animazioneUscita.rotazione.rotazione );
			}
			else
			{
				{
					sequenza.Insert( animazioneUscita.rotazione.parametri.delay, myTransform.DOLocalRotate( animazioneUscita.rotazione.rotazione, animazioneUscita.rotazione.parametri.durata, RotateMode.FastBeyond360 ).SetRelative().SetEase( animazioneUscita.rotazione.parametri.curva ) );
				}
			}
		}
		if( animazioneUscita.OPACITA )
		{
			if( animazioneUscita.opacita.parametri == null )
				animazioneUscita.opacita.parametri = new ParametriAnimazione();
			if( istantaneo )
			{
				SetOpacity( animazioneUscita.opacita.opacita, animazioneUscita.opacita );
			}
			else
			{
				float opacitaPartenza = GetOpacity( animazioneUscita.opacita );
				if( opacitaPartenza != -1f )
					sequenza.Insert( animazioneUscita.opacita.parametri.delay, DOTween.To( ( valore ) => SetOpacity( valore, animazioneUscita.opacita ), opacitaPartenza, animazioneUscita.opacita.opacita, animazioneUscita.opacita.parametri.durata ).SetEase( animazioneUscita.opacita.parametri.curva ) );
			}
		}

		if( animazioneUscita.SUONO == true )
		{
			if( animazioneUscita.suono.suono.Length != 0 )
			{
				AudioManager.Instance.Play( animazioneUscita.suono.suono, animazioneUscita.suono.pitch, animazioneUscita.suono.randomPitch, animazioneUscita.suono.volume, -1 );
			}
		}

		if( istantaneo )
			ScomparsaFinita( disattiva, callbackScompariRuntime );
		else
			sequenza.OnComplete( () => ScomparsaFinita( disattiva, callbackScompariRuntime ) );
	}

	/// <summary>
	/// Deactivates only in play mode, not while quitting, and only when disattiva is true; the
	/// callback step runs in every case, though CallbackScomparsa itself returns early outside play
	/// mode.
	/// </summary>
	private void ScomparsaFinita( bool disattiva, Action callbackScompariRuntime = null )
	{
		if( !isApplicationQuitting )
		{
			if( myGameObject != null )
			{
				if( disattiva )
				{
					if( IsPlaying() )
					{
						Disattiva();
					}
				}
			}
		}
		CallbackScomparsa( callbackScompariRuntime );
	}
	/// <summary>
	/// Outside play mode it returns before clearing isAppearing or calling back.
	/// </summary>
	private void CallbackApparsa( Action callbackAppariRuntime = null )
	{
		if( !IsPlaying() )
			return;

		isAppearing = false;

		if( callbackAppariRuntime != null )
			callbackAppariRuntime();
	}
	private void CallbackScomparsa( Action callbackScompariRuntime = null )
	{
		if( !IsPlaying() )
			return;

		isDisappearing = false;

		if( callbackScompariRuntime != null )
			callbackScompariRuntime();
	}

	/// <summary>
	/// Returns true when at least one tween on myTransform was killed; outside play mode, or before
	/// references exist, it kills nothing.
	/// </summary>
	private bool CancellaAnimazione()
	{
		if( !IsPlaying() || myTransform == null )
			return false;
		return DOTween.Kill( myTransform ) > 0;
	}

	private void Disattiva()
	{
		if( this == null || gameObject == null )
			return;
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Writes to the first source found, in the order CanvasGroup, Graphic, Renderer material;
	/// later sources are ignored. In play mode it edits renderer.material, which gives the renderer
	/// its own material instance; in edit mode it edits the shared material.
	/// </summary>
	private void SetOpacity( float opacita, AnimazioneOpacita animazioneOpacita )
	{
		PrendiReference();

		CanvasGroup gruppo = myGameObject.GetComponent<CanvasGroup>();
		if( gruppo != null )
		{
			gruppo.alpha = opacita;
			return;
		}

		Graphic grafica = myGameObject.GetComponent<Graphic>();
		if( grafica != null )
		{
			Color coloreGrafica = grafica.color;
			coloreGrafica.a = opacita;
			grafica.color = coloreGrafica;
			return;
		}

		// Without AnimazioneOpacita settings the Renderer step is skipped, because the property
		// name comes from them.
		if( animazioneOpacita == null )
			return;

		Renderer renderer = myGameObject.GetComponent<Renderer>();
		animazioneOpacita.SetHasMaterial( renderer != null && renderer.sharedMaterial != null );
		if( !animazioneOpacita.HasMaterial() )
			return;

		Material materiale = IsPlaying() ? renderer.material : renderer.sharedMaterial;
		string proprieta = string.IsNullOrEmpty( animazioneOpacita.nomeProprietaColore ) ? "_Color" : animazioneOpacita.nomeProprietaColore;
		if( !materiale.HasProperty( proprieta ) )
			return;

		Color colore = materiale.GetColor( proprieta );
		colore.a = opacita;
		materiale.SetColor( proprieta, colore );
	}
	/// <summary>
	/// Uses the same lookup order as SetOpacity and returns -1 when no source has an alpha to read.
	/// </summary>
	private float GetOpacity( AnimazioneOpacita animazioneOpacita )
	{
		PrendiReference();

		CanvasGroup gruppo = myGameObject.GetComponent<CanvasGroup>();
		if( gruppo != null )
			return gruppo.alpha;

		Graphic grafica = myGameObject.GetComponent<Graphic>();
		if( grafica != null )
			return grafica.color.a;

		if( animazioneOpacita == null )
			return -1f;

		Renderer renderer = myGameObject.GetComponent<Renderer>();
		animazioneOpacita.SetHasMaterial( renderer != null && renderer.sharedMaterial != null );
		if( !animazioneOpacita.HasMaterial() )
			return -1f;

		Material materiale = renderer.sharedMaterial;
		string proprieta = string.IsNullOrEmpty( animazioneOpacita.nomeProprietaColore ) ? "_Color" : animazioneOpacita.nomeProprietaColore;
		if( !materiale.HasProperty( proprieta ) )
			return -1f;

		return materiale.GetColor( proprieta ).a;
	}

	/// <summary>
	/// Unity calls this before objects are disabled on quit, so the flag is already set when
	/// OnDisable and ScomparsaFinita run.
	/// </summary>
	private void OnApplicationQuit()
	{
		isApplicationQuitting = true;
	}

	/// <summary>
	/// Clears both flags so a disabled object is not reported as mid-transition; this is skipped
	/// while quitting.
	/// </summary>
	private void OnDisable( )
	{
		if( this.isApplicationQuitting )
			return;

		isAppearing = false;
		isDisappearing = false;
	}

	/// <summary>
	/// With both ENTRATA and USCITA off in the inspector, USCITA is switched on. Both on is kept:
	/// the callers show and hide the same object with Appari and Scompari.
	/// </summary>
	private void OnValidate()
	{
		if( ENTRATA == false && USCITA == false )
			USCITA = !ENTRATA;
	}
}
