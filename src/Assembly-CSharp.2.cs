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

	/// <summary>
	/// The selector steps to the next row every 1 / velocita seconds, over numeroSpartiti rows, and
	/// plays it.
	/// </summary>
	private void Update()
	{
		timer += Time.deltaTime * velocita;
		if (timer < 1f)
			return;
		timer -= 1f;
		spartitoCorrente = (spartitoCorrente + 1) % numeroSpartiti;
		selettoreRiga.position = posizioniRighe[spartitoCorrente].position;
		SuonaCanzone();
	}

	/// <summary>
	/// A press on an off block starts drawing (the blocks the finger goes over turn on), on an on
	/// block erasing (they turn off).
	/// </summary>
	public void OnPress(MusicPadBlocco blocco)
	{
		isDrawing = !blocco.attivo;
		isErasing = blocco.attivo;
		OnEnter(blocco);
	}

	public void OnRelease()
	{
		isDrawing = isErasing = false;
	}

	public void OnEnter(MusicPadBlocco blocco)
	{
		if (isDrawing && !blocco.attivo)
		{
			ImpostaBlocco(blocco, true);
			Suona(blocco);
		}
		else if (isErasing && blocco.attivo)
			ImpostaBlocco(blocco, false);
	}

	/// <summary>
	/// An on block plays the note of its column.
	/// </summary>
	public void Suona(MusicPadBlocco blocco)
	{
		if (blocco.attivo)
			AudioManager.Instance.Play(note[blocco.colonna], 1f, 0f, 1f, -1);
	}

	/// <summary>
	/// Plays the song's current step: every on block of the selector's row.
	/// </summary>
	public void SuonaCanzone()
	{
		foreach (MusicPadBlocco blocco in righe[spartitoCorrente].blocchi)
			Suona(blocco);
	}

	public void CancellaTutto()
	{
		foreach (RigaMusicPad riga in righe)
			foreach (MusicPadBlocco blocco in riga.blocchi)
				ImpostaBlocco(blocco, false);
	}

	private void ImpostaBlocco(MusicPadBlocco blocco, bool attivo)
	{
		blocco.SetAttivo(attivo);
		blocco.sprite.sprite = attivo ? blocco.spriteAttivo : blocco.spriteNonAttivo;
	}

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

	private void Start()
	{
		MettiChiodiCaso();
	}

	public void OnPress(Tocco tocco)
	{
		if (canTap && !isHammering)
			Martellata(tocco.posizioneMondo);
	}

	private void TestPosizioniCasuali() { }

	/// <summary>
	/// Nails a random number of the free posizioniCasuali, one nail a position.
	/// </summary>
	private void MettiChiodiCaso()
	{
		posizioniOccupate = new bool[posizioniCasuali.Length];
		numeroChiodi = UnityEngine.Random.Range(1, posizioniCasuali.Length + 1);
		for (int i = 0; i < numeroChiodi; i++)
		{
			int indice;
			do indice = UnityEngine.Random.Range(0, posizioniCasuali.Length); while (posizioniOccupate[indice]);
			posizioniOccupate[indice] = true;
			GameObject chiodo = Instantiate(prefabChiodo, posizioniCasuali[indice], prefabChiodo.transform.rotation, containerChiodi);
			listaChiodiObj.Add(chiodo);
			listaChiodi.Add(chiodo.GetComponent<Chiodo>());
		}
	}

	private void CancellaChiodi()
	{
		foreach (GameObject chiodo in listaChiodiObj)
			Destroy(chiodo);
		listaChiodiObj.Clear();
		listaChiodi.Clear();
	}

	/// <summary>
	/// The hammer comes down with its head on posizione: a nail under it goes in one pose (wood
	/// otherwise), and each nail driven home scores a point.
	/// </summary>
	public void Martellata(Vector3 posizione)
	{
		isHammering = true;
		pernoMartelloManico.rotation = verticeInBasso.rotation;
		pernoMartelloManico.position += posizione - pernoMartelloTestaHitPoint.position;

		Vector3 origine = telecamera.transform.position;
		if (Physics.Raycast(origine, posizione - origine, out RaycastHit hit, Mathf.Infinity, layerMaskChiodi) && hit.collider.GetComponentInParent<Chiodo>() != null)
		{
			particelleChiodoColpito.transform.position = posizione;
			particelleChiodoColpito.Play();
			AudioManager.Instance.Play(suoniChiodo);
			if (hit.collider.GetComponentInParent<Chiodo>().Martellata())
			{
				numeroChiodiConficcati++;
				scrittaPunteggio.text = numeroChiodiConficcati.ToString();
				if (listaChiodi.TrueForAll(chiodo => chiodo.conficcato))
					SchemaFinito();
			}
		}
		else
		{
			particelleLegnoColpito.transform.position = posizione;
			particelleLegnoColpito.Play();
			AudioManager.Instance.Play(suoniLegno);
		}
	}

	/// <summary>
	/// Every nail is in: a new pattern of nails replaces it.
	/// </summary>
	private void SchemaFinito()
	{
		CancellaChiodi();
		MettiChiodiCaso();
	}

	/// <summary>
	/// After a blow the hammer swings back up to verticeInAlto; a new blow waits until it is there.
	/// </summary>
	private void Update()
	{
		if (!isHammering)
			return;
		pernoMartelloManico.rotation = Quaternion.RotateTowards(pernoMartelloManico.rotation, verticeInAlto.rotation, 720f * Time.deltaTime);
		if (Quaternion.Angle(pernoMartelloManico.rotation, verticeInAlto.rotation) < 1f)
			isHammering = false;
	}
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

	private void Start()
	{
		trans = transform;
		posIniziale = trans.position;
		Genera();
	}

	/// <summary>
	/// Unity calls this only when no camera renders the object, and in the editor that includes the
	/// Scene view camera. The lily drifted off screen: a new one starts from where this one began.
	/// </summary>
	private void OnBecameInvisible()
	{
		trans.position = posIniziale;
		Genera();
	}

	/// <summary>
	/// Unity calls this only if both objects have a Collider2D and at least one has a non-kinematic
	/// Rigidbody2D. A bump sounds and makes the lily's flower bloom.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision)
	{
		AudioManager.Instance.Play(suonoCollisione);
		Nasci();
	}

	private void Nasci()
	{
		fiore.SetActive(true);
	}

	/// <summary>
	/// A new lily: leaf and flower get random colours, and the flower waits to bloom.
	/// </summary>
	private void Genera()
	{
		spriteFoglia.color = coloriNinfea[UnityEngine.Random.Range(0, coloriNinfea.Length)];
		spriteFiore.color = coloriFiore[UnityEngine.Random.Range(0, coloriFiore.Length)];
		fiore.SetActive(false);
	}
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

	/// <summary>Where the touch took the object, from its centre.</summary>
	[HideInInspector]
	public Vector2 offset;
	
	private SpriteRenderer[] listaSprite;
	private bool spritePresi;

	public void Inizializza()
	{
		scalaIniziale = transform.localScale;
		PrendiListaSprite();
	}

	public void ToggleRitagliato() { }

	/// <summary>
	/// The stacking level: sorted above the lower ones, and lower on y by 0.01 a level, as
	/// ControllerScrapbook places it.
	/// </summary>
	public void ImpostaLivello(int livello)
	{
		livelloOccupato = livello;
		if (sortingGroup != null) sortingGroup.sortingOrder = livello;
		transform.position = new Vector3(transform.position.x, 0 - 0.01f * livello, transform.position.z);
	}

	/// <summary>The selected object wears the outline material.</summary>
	public void SetSelezionato(bool valore)
	{
		spriteSuCuiApplicareOutline.material = valore ? materialeSelezionato : materialeDefault;
	}

	public void DisattivaMesh()
	{
		SetSelezionato(true);
	}

	public void AttivaMesh()
	{
		SetSelezionato(false);
	}

	public void Distruggi()
	{
		Destroy(gameObject);
	}

	private void OnDrawGizmosSelected() { }

	private void PrendiListaSprite()
	{
		if (spritePresi) return;
		listaSprite = GetComponentsInChildren<SpriteRenderer>();
		spritePresi = true;
	}
}

// Ombra Biglia
public class OmbraBiglia : MonoBehaviour
{
	public Transform target;
	public float coordinataPavimentoY;
	private Vector3 offset;

	private void Start()
	{
		offset = transform.position - target.position;
	}

	/// <summary>
	/// Unity runs LateUpdate after every Update in the frame, so this sees the target's position
	/// after it has moved this frame: the shadow keeps its offset under the marble, on the floor.
	/// </summary>
	private void LateUpdate()
	{
		transform.position = new Vector3(target.position.x + offset.x, coordinataPavimentoY, target.position.z + offset.z);
	}
}
