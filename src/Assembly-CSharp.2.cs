using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Music Pad
public class Musicpad : MonoBehaviour
{
	public float velocita;
	public int numeroSpartiti;
	
	[ReadOnly]
	public int spartitoCorrente;
	
	public Transform[] posizioniRighe;
	public Transform selettoreRiga;
	public AudioClip[] note;
	public Musicpad.RigaMusicPad[] righe;
	
	private float timer;
	private bool isDrawing;
	private bool isErasing;

	private void Update() { }

	public void OnPress(MusicPadBlocco blocco) { }

	public void OnRelease() { }

	public void OnEnter(MusicPadBlocco blocco) { }

	public void Suona(MusicPadBlocco blocco) { }

	public void CancellaTutto() { }

	/// <summary>
	/// Unity does not serialize jagged arrays, so each row's blocks sit in this serializable
	/// wrapper to be editable in the Inspector.
	/// </summary>
	[Serializable]
	public class RigaMusicPad
	{
		public MusicPadBlocco[] blocchi;
	}
}

// Nail Hammer Game
public class NailHammer : MonoBehaviour
{
	public bool canTap;
	
	public Transform pernoMartelloManico;
	public Transform pernoMartelloTestaHitPoint;
	public Transform limiteSU;
	public Transform limiteGIU;
	public Transform limiteSX;
	public Transform limiteDX;
	public Transform verticeInBasso;
	public Transform verticeInAlto;
	public GameObject prefabChiodo;
	public ParticleSystem particelleLegnoColpito;
	public ParticleSystem particelleChiodoColpito;
	public Transform containerChiodi;
	public List<GameObject> listaChiodiObj;
	public List<Chiodo> listaChiodi;
	public LayerMask layerMaskChiodi;
	public GameObject telecamera;
	public TextMesh scrittaPunteggio;
	public AudioClip[] suoniLegno;
	public AudioClip[] suoniChiodo;
	
	[ReadOnly]
	public bool isHammering;
	
	[ReadOnly]
	public int numeroChiodi;
	
	[ReadOnly]
	public int numeroChiodiConficcati;
	
	public Vector3[] posizioniCasuali;
	public bool[] posizioniOccupate;
	
	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_23;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_20;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_22;

	private void Start() { }

	public void OnPress(Tocco tocco) { }

	private void TestPosizioniCasuali() { }

	private void MettiChiodiCaso() { }

	private void CancellaChiodi() { }

	public void Martellata(Vector3 posizione) { }

	private void SchemaFinito() { }

	private void Update() { }
}

// Ninfea
public class Ninfea : MonoBehaviour
{
	public Color[] coloriNinfea;
	public Color[] coloriFiore;
	public GameObject fiore;
	public SpriteRenderer spriteFoglia;
	public AudioClip suonoCollisione;
	public SpriteRenderer spriteFiore;
	
	private Transform trans;
	private Vector3 posIniziale;

	private void Start() { }

	/// <summary>
	/// Unity calls this only when no camera renders the object, and in the editor that includes the
	/// Scene view camera.
	/// </summary>
	private void OnBecameInvisible() { }

	/// <summary>
	/// Unity calls this only if both objects have a Collider2D and at least one has a non-kinematic
	/// Rigidbody2D.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision) { }

	private void Nasci() { }

	private void Genera() { }
}

public class NonDrawingImage : Graphic
{
	public override void SetMaterialDirty() { }

	public override void SetVerticesDirty() { }

	protected override void OnPopulateMesh(VertexHelper vh) { }
}

// Oggetto Illuminato
public class OggettoIlluminato : MonoBehaviour
{
	public SkinnedMeshRenderer skinnedMeshRenderer;
	public MeshRenderer meshRenderer;
	
	[ButtonInspector]
	[SerializeField]
	private bool inspector_bottone_10;

	private void Inizializza() { }

	/// <summary>
	/// Unity calls this in the editor when a serialized field changes in the Inspector or the
	/// script reloads, not in a player build.
	/// </summary>
	private void OnValidate() { }

	/// <summary>
	/// Unity calls this in the editor when the component is first added or when Reset is chosen
	/// from its menu.
	/// </summary>
	private void Reset() { }
}

// Oggetto Scrapbook
public class OggettoScrapbook : MonoBehaviour
{
	[Header("Oggetto")]
	public int livelloOccupato;
	/// <summary>
	/// All renderers under a SortingGroup are sorted as one unit against other renderers.
	/// </summary>
	public SortingGroup sortingGroup;
	public Vector2 intervalloScala;
	
	[Header("Outline")]
	public Material materialeSelezionato;
	public Material materialeDefault;
	
	public SpriteRenderer spriteSuCuiApplicareOutline;
	
	[HideInInspector]
	public Vector3 scalaIniziale;
	
	private SpriteRenderer[] listaSprite;
	private bool spritePresi;

	public void Inizializza() { }

	public void ToggleRitagliato() { }

	public void ImpostaLivello(int livello) { }

	public void SetSelezionato(bool valore) { }

	private void OnDrawGizmosSelected() { }

	private void PrendiListaSprite() { }
}

// Ombra Biglia
public class OmbraBiglia : MonoBehaviour
{
	public Transform target;
	public float coordinataPavimentoY;
	private Vector3 offset;

	private void Start() { }

	/// <summary>
	/// Unity runs LateUpdate after every Update in the frame, so this sees the target's position
	/// after it has moved this frame.
	/// </summary>
	private void LateUpdate() { }
}
