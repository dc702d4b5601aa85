using UnityEngine;

public class ControllerMouse : MonoBehaviour
{
	private int punteggio = 0;

	[Header( "Cursore base" )]
	public Transform mouse;
	public Rigidbody mouseRigid;
	public Transform lookAtMouse;

	[Header( "Bottone" )]
	public float raggioBottone = .4f;
	public ParticleSystem particelleBottone;
	public Transform bottone;
	public TextMesh scrittaPunti;

	[Header( "Suoni" )]
	public AudioSource source;
	/// <summary> Se la rotellina rilancia le particelle del suo effetto quando viene lasciata </summary>
	public bool scrollWheel;

	[Header( "Cursore sopra a palle" )]
	public Transform cursore;
	public GameObject cursorePuntatore;
	public GameObject cursoreManina;
	public SpriteMotionBlur motionBlurPuntatore;
	public SpriteMotionBlur motionBlurManina;

	public Transform limiteSchermoAltoSx = null;
	public Transform limiteSchermoBassoDx = null;

	private Vector2 velocitaCursore = new Vector2();
	private float coordinataCursoreInizialeZ = 0;

	private bool isOnBottone = false;
	private bool wasOnBottone = false;

	public enum TipoCursore
	{
		Mano,
		Freccia
	}


	private void Start()
	{
		coordinataCursoreInizialeZ = cursore.position.z;
		CambiaCursore( TipoCursore.Freccia );
	}


	private void Update()
	{
		// The previous state is saved before the reset so the cursor sprite is swapped only on the
		// frame the hover state changes, not every frame.
		wasOnBottone = isOnBottone;
		isOnBottone = false;
		//C'è un'intersezione?
		Collider[] cc = Physics.OverlapSphere( cursore.position, .1f, -1, QueryTriggerInteraction.Collide );
		for ( int i = 0; i < cc.Length; i++ )
		{
			if ( cc[ i ].CompareTag( "Pavimento" ) )
				continue;
			isOnBottone = true;
			break;
		}

		//Il cursore cambia quando cambia la raccolta
		if ( isOnBottone != wasOnBottone )
		{
			//Con il tasto viene impostato su mano
			if ( isOnBottone )
			{
				CambiaCursore( TipoCursore.Mano );
				StartCoroutine( CoroutineBottonePremuto() );
			}
			else
			{
				CambiaCursore( TipoCursore.Freccia );
			}
		}

		// Velocity decays toward zero each frame with factor 4 times deltaTime, so at 60 fps about
		// 6.7% is lost per frame and the cursor coasts to a stop after input ends.
		velocitaCursore = Vector3.Lerp( velocitaCursore, Vector3.zero, 4f * Time.deltaTime );

		//Se un cursore non è attivo, lo metto al centro
		if ( !cursorePuntatore.activeSelf && !cursoreManina.activeSelf )
		{
			velocitaCursore = Vector3.zero;
			cursore.transform.localPosition = Vector3.Lerp( cursore.transform.localPosition, mouse.position + Vector3.forward * coordinataCursoreInizialeZ, 40 * Time.deltaTime );
		}

		else if ( !isOnBottone )
		{
			//Muovo il cursore
			Vector2 v = velocitaCursore * Time.deltaTime;
			cursore.transform.position += new Vector3( v.x, v.y, 0 );
		}

		//Per spostare i collider in base al movimento del mouse
		mouse.position = cursore.position;
		lookAtMouse.position = cursore.position;

		//Raggio di movimento
		Vector3 raggio3dNuovo = mouse.position - mouse.parent.position;
		raggio3dNuovo = Vector3.ClampMagnitude( raggio3dNuovo, raggioBottone * 1.2f );
		mouse.position = mouse.parent.position + raggio3dNuovo;
	}


	private System.Collections.IEnumerator CoroutineBottonePremuto()
	{
		yield return new WaitForSeconds( 2 );
	}


	private void CambiaCursore( TipoCursore tipo )
	{
		cursoreManina.SetActive( tipo == TipoCursore.Mano );
		cursorePuntatore.SetActive( tipo == TipoCursore.Freccia );
	}


	/// <summary>
	/// Movimento del cursore
	/// </summary>
	/// <param name="direzione">Direzione normalizzata</param>
	public void MuoviCursore( Vector2 direzione )
	{
		//Ogni tanto anche se nessun tasto è premuto, la direzione non è 0,0
		if ( direzione.magnitude <= .1000001f )
			direzione = Vector2.zero;

		float velocitaMassima = 3000;

		velocitaCursore += direzione * velocitaMassima * Time.deltaTime;

		//Casi in cui la velocità diventa abnorme
		if ( float.IsInfinity( velocitaCursore.x ) || float.IsInfinity( velocitaCursore.y ) || float.IsNaN( velocitaCursore.x ) || float.IsNaN( velocitaCursore.y ) )
		{
			velocitaCursore = new Vector2( velocitaMassima / 10, velocitaMassima / 10 );
		}
		//Il cursore non va avanti dopo un certo punto
		else
		{
			float limiteSx = limiteSchermoAltoSx.transform.position.x;
			float limiteSu = limiteSchermoAltoSx.transform.position.y;
			float limiteDx = limiteSchermoBassoDx.transform.position.x;
			float limiteGiu = limiteSchermoBassoDx.transform.position.y;

			// Each axis is checked on its own, and only velocity pointing further outside the
			// limits is zeroed.
			if ( ( cursore.position.x > limiteDx && velocitaCursore.x > 0 ) || ( cursore.position.x < limiteSx && velocitaCursore.x < 0 ) )
				velocitaCursore.x = 0;

			if ( ( cursore.position.y < limiteGiu && velocitaCursore.y < 0 ) || ( cursore.position.y > limiteSu && velocitaCursore.y > 0 ) )
				velocitaCursore.y = 0;
		}
	}


	/// <summary> Trascinando il mouse il cursore va nella direzione del dito </summary>
	public void OnKeep( Tocco tocco ) { MuoviCursore( tocco.deltaPosizioneSchermo.normalized ); }

	/// <summary> Un click con il cursore sul bottone fa un punto </summary>
	public void OnPressLeftButton( Tocco tocco )
	{
		if ( !isOnBottone )
			return;
		punteggio++;
		scrittaPunti.text = punteggio.ToString();
		particelleBottone.Play();
	}

	// The click counts on the press; the release has nothing to undo.
	public void OnReleaseLeftButton( Tocco tocco ) { }

	/// <summary> Anche il tasto destro clicca il bottone </summary>
	public void OnPressRightButton( Tocco tocco ) { OnPressLeftButton( tocco ); }
}
