using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

/// <summary>
/// Classe di utilità che raccoglie un gameobject e la maggior parte dei componenti che lo rappresentano
/// graficamente in scena.
/// Utilizzare questa classe serve per poter scrivere dei metodi generici (indipendenti dal tipo di gameobject del
/// parametro) in grado di nascondere/mostrare, oppure colorare/cambiare alpha/cambiare sprite ecc...  un'entità
/// che può rappresentarsi differentemente in base al componente a cui è collegata (ad esempio: se è un'immagine
/// di UI allora verrà modificata la proprietà color del componente graphic sotto di essa, se invece è un cilindro
/// in scena, allora sarà modificata la proprietà color del material del componente meshrenderer ecc...)
/// </summary>
[Serializable]
public class ElementoGrafico
{
	[Serializable]
	public class Componenti
	{
		[ReadOnly]
		public CanvasGroup canvasGroup;
		[ReadOnly]
		public Graphic graphic;
		[ReadOnly]
		public SpriteRenderer spriteRenderer;
		[ReadOnly]
		public TextMesh textMesh;
		[ReadOnly]
		public Renderer renderer;
		
		///<summary>
		/// Ritorna true se ha ottenuto almeno uno dei componenti di rappresentazione grafica a cui è collegato il
		/// gameobject di riferimento ->
		/// se ritorna false, significa che l'elementing grafico non contiene nulla, che forse ha collegato un gameobject
		/// non idoneo, dunque nei metodi pubblici che la utilizzano si cercherà di provvedere a questo caso
		/// </summary>
		public bool AlmenoUnComponenteOttenuto()
		{
			return canvasGroup != null || graphic != null || spriteRenderer != null || textMesh != null ||
				renderer != null;
		}
		
		///<summary>
		/// Eliminai doppioni se per qualche motivo è stato collegato lo stesso componente ad un campo di sttesso tipo
		/// oppure che estende/implementa la classe/interfaccia dello stesso. in teoria non dovrebbe succedere.
		/// </summary>
		public void EliminaDoppioni()
		{
			// The order of these checks matters: the sprite-related clears run before the identity
			// check at the end.
			if (graphic is CanvasRenderer && spriteRenderer != null)
			{
				graphic = null;
			}
			if (graphic is Text && spriteRenderer != null)
			{
				graphic = null;
			}
			// A CanvasRenderer belongs to the UI path, so it is dropped here to keep IsRenderer
			// and the material count for real scene renderers only.
			if (renderer is CanvasRenderer || renderer == spriteRenderer)
			{
				renderer = null;
			}
			if (graphic == spriteRenderer)
			{
				spriteRenderer = null;
			}
		}
	}
	
	public GameObject gameObject;

	/// <summary>
	/// Shader property whose value runs 1 to 0 while a punch tween plays.
	/// </summary>
	public static readonly int shaderDamageAmount = Shader.PropertyToID("_DamageAmount");

	/// <summary>
	/// The particle system the element is drawn by, if any: its start colour is what fades.
	/// </summary>
	public ParticleSystem particleSystem;
	public bool appartieneAUnParticleEmitter => particleSystem != null;

	[SerializeField]
	[ButtonInspector("targetNomeCampo", "Aggiorna Componenti")]
	private bool inspector_bottone;
	
	/// <summary>
	/// Ottiene tutti i componenti dal gameobject
	/// </summary>
	public Componenti componenti;
	
	private int _numeroMaterialiApplicati;
	
	private bool sopprimiLog;
	
	///<summary>
	/// ritorna true se il gameobject di riferimento collegato è stato inizializzato
	/// </summary>
	public bool HasGameObject()
	{
		return gameObject != null;
	}
	
	///<summary>
	/// ritorna true se il componente renderer sotto di esso è un componente renderer
	/// </summary>
	public bool IsRenderer()
	{
		// The CanvasRenderer check is repeated here so the method still holds when the components
		// were assigned in the inspector without EliminaDoppioni being run.
		return componenti.renderer != null && !(componenti.renderer is CanvasRenderer);
	}
	
	///<summary>
	/// ritorno il numero di materiali applicati in totale tra tutti i componenenti renderer del gameobject
	/// </summary>
	public int numeroMaterialiApplicati
	{
		get
		{
			return _numeroMaterialiApplicati;
		}
	}
	
	///<summary>
	/// questo metodo serve:
	/// 1) per non dichiarare ogni volta l'instanza di un nuovo array exari ad ogni chiamata di proprietà
	/// 2) istanziare un nuovo material per ogni materiale esistente della rappresentazione grafica, o forzarlo
	///    successivamente. (per avere un riferimento dinamico nel codice allo stile della stanza -> per il momento si fa così)
	/// 3) avendo lo spazio prenotato per gli array si può fare tutte le operazioni senza problemi tramite cicli for,
	///    invece che richiamare questo passaggio
	/// </summary>
	private void CalcolaMaterialiApplicati()
	{
		_numeroMaterialiApplicati = 0;
		if (componenti.graphic != null)
		{
			_numeroMaterialiApplicati = numeroMaterialiApplicati + 1;
		}
		if (componenti.spriteRenderer != null)
		{
			_numeroMaterialiApplicati = numeroMaterialiApplicati + 1;
		}
		if (IsRenderer())
		{
			// Every material on a non-UI renderer counts once, so a graphic plus a mesh with 3
			// materials gives a total of 4.
			_numeroMaterialiApplicati = numeroMaterialiApplicati + componenti.renderer.materials.Length;
		}
	}
	
	///<summary>
	/// imposta colore all'elementng grafico
	/// </summary>
	public Color colore
	{
		get
		{
			return GetColore();
		}
		set
		{
			SetColore(value);
		}
	}
	///<summary>
	/// imposta alfa all'elementng grafico
	/// </summary>
	public float alfa
	{
		get
		{
			return GetAlpha();
		}
		set
		{
			SetAlpha(value);
		}
	}
	
	///<summary>
	/// ritorna true se è stato inizializzato con un gameobject valido
	/// </summary>
	public bool IsInizializzata
	{
		get
		{
			return HasGameObject() && componenti.AlmenoUnComponenteOttenuto();
		}
	}
	
	///<summary>
	/// ritorna il colore del singolo componente rappresentativo graphic, spriterenderer o renderer
	/// </summary>
	public Color GetColore(string nomeProprietaColore = "_Color")
	{
		Color colore;
		// This throws rather than returning a default colour when there is no GameObject or no
		// usable component.
		if (IsInizializzata)
		{
			if (componenti.graphic != null)
			{
				colore = componenti.graphic.color;
			}
			else if (componenti.spriteRenderer != null)
			{
				colore = componenti.spriteRenderer.color;
			}
			else if (IsRenderer())
			{
				// Reading renderer.material makes Unity instantiate a per-object copy of the
				// shared material. The colour is read from that copy, not from the shared asset.
				colore = componenti.renderer.material.GetColor(nomeProprietaColore);
			}
			else
			{
				// This is reached when the only component found is a CanvasGroup or a TextMesh,
				// since neither has a colour read here.
				throw new Exception("componenti grafici non idonei per il cambio colore");
			}
		}
		else
		{
			throw new Exception("ElementoGrafico non inizializzato");
		}
		return colore;
	}
	
	/// <summary>
	/// ritorna tutti i colori dei componenti rappresentativi graphic, spriterenderer o renderer
	/// </summary>
	public Color[] GetColori(string nomeProprietaColore = "_Color")
	{
		Color[] colori;
		if (IsInizializzata)
		{
			// The length comes from the count computed by AggiornaComponenti. If the components
			// change without calling it again, the array size and the materials loop no longer
			// match.
			colori = new Color[numeroMaterialiApplicati];
			if (componenti.graphic != null)
			{
				colori[0] = componenti.graphic.color;
			}
			// A sprite colour is written into slot 0 after the graphic colour, so if both are
			// present the sprite's value is the one kept.
			if (componenti.spriteRenderer != null)
			{
				colori[0] = componenti.spriteRenderer.color;
			}
			if (IsRenderer())
			{
				// Slot 0 is taken by the graphic or sprite colour when either exists, so the
				// renderer's materials start at index 1. With no graphic and no sprite they start
				// at 0.
				int inizio = (componenti.graphic == null && componenti.spriteRenderer == null) ? 0 : 1;
				for (int i = inizio;
					 i < colori.Length;
					 i++)
				{
					colori[i] = componenti.renderer.materials[i - inizio].GetColor(nomeProprietaColore);
				}
			}
		}
		else
		{
			throw new Exception("ElementoGrafico non inizializzato");
		}
		return colori;
	}
	
	///<summary>
	/// imposta il colore del componente rappresentativo graphic, spriterenderer o renderer
	/// </summary>
	public void SetColore(
		Color colore,
		bool istanziaNuovoMaterial = true,
		string nomeProprietaColore = "_Color"
	)
	{
		if (IsInizializzata)
		{
			if (componenti.graphic != null)
			{
				componenti.graphic.color = colore;
			}
			else if (componenti.spriteRenderer != null)
			{
				componenti.spriteRenderer.color = colore;
			}
			else if (IsRenderer())
			{
				// The colour is written to the instanced material, so other objects that share the
				// original material are not tinted.
				componenti.renderer.material.SetColor(nomeProprietaColore, colore);
			}
			else
			{
				throw new Exception("componenti grafici non idonei per il cambio colore");
			}
		}
		else
		{
			throw new Exception("ElementoGrafico non inizializzato");
		}
	}
	
	/// <summary>
	/// ritorna l'alpha attuale del componente rappresentativo graphic, spriterenderer o del material del renderer
	/// </summary>
	public float GetAlpha(string nomeProprietaColore = "_Color")
	{
		return GetColore(nomeProprietaColore).a;
	}
	
	/// <summary>
	/// ritorna gli alpha attuali dei componenti rappresentativi graphic, spriterenderer o del material del renderer
	/// </summary>
	public float[] GetAlphas(string nomeProprietaColore = "_Color")
	{
		// The order of the returned alphas follows GetColori: graphic or sprite first, then each
		// renderer material.
		return GetColori(nomeProprietaColore).Select(colore => colore.a).ToArray();
	}
	
	///<summary>
	/// imposta il canale alpha ai componenti rappresentativi graphic, spriterenderer o del material del renderer
	/// Gerarchia di campi nella quale cambiare alpha ai quali il componente di rappresentazione grafica è collegato:
	/// 1) canvasgroup, cambia solo il campo alpha e usa l'override di canvasgroup per sovrascrivere la modifica manuale
	/// 2) graphic, ad esempio immagine di ui o testi...
	/// 3) spriterenderer di sprite sulla scena
	/// 4) renderer, questo componente di rappresentazione grafica è in significa un componente generico più astratto
	/// </summary>
	public void SetAlpha(
		float alfa,
		bool istanziaNuovoMaterial = true,
		string nomeProprietaColore = "_Color"
	)
	{
		if (IsInizializzata)
		{ //inizializzato
			// A CanvasGroup takes priority over the other components. Its alpha fades the whole UI
			// subtree while leaving the graphic's own colour alpha as it was.
			if (componenti.canvasGroup != null)
			{ //il componente rappresentativo preferenziale è un canvasgroup
				componenti.canvasGroup.alpha = alfa;
			}
			else if (componenti.graphic != null)
			{ //oppure un componente graphic
				Color colore = componenti.graphic.color;
				componenti.graphic.color = new Color(colore.r, colore.g, colore.b, alfa);
			}
			else if (componenti.spriteRenderer != null)
			{ //oppure uno spriterenderer
				// Alpha uses a fallback order: canvas group, then graphic, then sprite, then
				// generic renderer. Only the first component present is changed.
				Color coloreSprite = componenti.spriteRenderer.color;
				componenti.spriteRenderer.color = new Color(coloreSprite.r, coloreSprite.g, coloreSprite.b, alfa);
			}
			else if (IsRenderer())
			{ //oppure un componente renderer generico	al quale è collegato un material
				componenti.renderer.SetAlpha(alfa, nomeProprietaColore);
			}
			else
			{
				throw new Exception("componenti grafici non idonei per il cambio colore");
			}
		}
		else
		{
			throw new Exception("ElementoGrafico non inizializzato");
		}
	}
	
	/// <summary>
	/// Sets the alphas read by GetAlphas; the element takes one alpha, the first.
	/// </summary>
	public void SetListaValoriColore(float[] alfe)
	{
		SetAlpha(alfe[0]);
	}

	/// <summary>
	/// As many copies of colore as GetColori returns colours.
	/// </summary>
	public Color[] GetListaValoriColoreFillate(Color colore)
	{
		return GetColori().Select(c => colore).ToArray();
	}

	public Material[] GetMaterials()
	{
		// A sprite's renderer is dropped as the spriteRenderer's duplicate; its materials are the sprite's.
		return IsRenderer() ? componenti.renderer.materials : componenti.spriteRenderer != null ? componenti.spriteRenderer.materials : null;
	}

	///<summary>
	/// questo metodo serve per aggiornare il reference value dei componenti collegati al gameobject.
	/// non utilizzare per nessun motivo il metodo GetComponent! occorre semplicemente chiamare questo.
	/// Al fine di non collegare tutti i componenti manualmente c'è solo da collegare il gameobject.
	/// In runtime i componenti vengono sovrascritti con quelli ottenuti dalla funzione.
	/// Oppure se urge dall'editor con il bottone vicino a sopprimilog è possibile aggiornare manualmente
	/// </summary>
	public void AggiornaComponenti() {
		if (this.gameObject != null) {
			// Every field is replaced on each call, including any components assigned by hand in
			// the inspector.
			this.componenti = new Componenti() {
				canvasGroup = this.gameObject.GetComponent<CanvasGroup>(),
				graphic = this.gameObject.GetComponent<Graphic>(),
				spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>(),
				textMesh = this.gameObject.GetComponent<TextMesh>(),
				renderer = this.gameObject.GetComponent<Renderer>()
			};
			particleSystem = this.gameObject.GetComponent<ParticleSystem>();
			// Duplicates must be removed before the count, or the same visual would be counted
			// twice.
			componenti.EliminaDoppioni();
			CalcolaMaterialiApplicati();
			// The log runs only when at least one component was found and logging is not
			// suppressed.
			if (IsInizializzata && !sopprimiLog) {
				if (componenti.canvasGroup != null) {
					Debug.Log($">{gameObject.name} ha il component {componenti.canvasGroup.GetType()}");
				}
				if (componenti.graphic != null) {
					Debug.Log($">{gameObject.name} ha il component {componenti.graphic.GetType()}");
				}
				if (componenti.spriteRenderer != null) {
					Debug.Log($">{gameObject.name} ha il component {componenti.spriteRenderer.GetType()}");
				}
				if (componenti.textMesh != null) {
					Debug.Log($">{gameObject.name} ha il component {componenti.textMesh.GetType()}");
				}
				if (IsRenderer()) {
					Debug.Log($">{gameObject.name} ha il component {componenti.renderer.GetType()}");
				}
			}
		}
	}
}

/// <summary>
/// Alpha setters for a renderer's material colour and a particle system's start colour.
/// </summary>
public static class AlphaExtensionMethod
{
	/// <summary>
	/// The alpha of the particles' start colour, as a one-value list.
	/// </summary>
	public static float[] SaveColor(this ParticleSystem particleSystem)
	{
		return new[] { particleSystem.main.startColor.color.a };
	}

	public static void SetColor(this ParticleSystem particleSystem, float[] alfe)
	{
		ParticleSystem.MainModule main = particleSystem.main;
		Color colore = main.startColor.color;
		colore.a = alfe[0];
		main.startColor = colore;
	}

	/// <summary>
	/// Writes the instanced material, so other renderers sharing the material keep their alpha.
	/// </summary>
	public static void SetAlpha(this Renderer renderer, float alfa, string nomeProprietaColore = "_Color")
	{
		Color colore = renderer.material.GetColor(nomeProprietaColore);
		colore.a = alfa;
		renderer.material.SetColor(nomeProprietaColore, colore);
	}
}
