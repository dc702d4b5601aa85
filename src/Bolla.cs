/*
 * Runs a chain of bubbles popped in the order of their indice. The static indiceCorrente names the
 * bubble whose turn it is, and each Bolla polls it in Update. On its turn, a bubble destroys
 * layer-5 objects at its position and advances the shared index. It then fades out through the
 * _Scala shader property, plays a sound and speeds up every Bolla. When no enabled collider is
 * left, GameManager is told the level is done.
 */
using System;
using UnityEngine;

public partial class Bolla : MonoBehaviour
{
	public float velocitaAnimazione;

	/// <summary>
	/// Last value of indiceCorrente this bubble reacted to. It starts at 0, so the shadow refresh
	/// first runs only after the first pop.
	/// </summary>
	private float ultimoIndiceVisto;

	public int indice;

	/// <summary>The index of the next bubble to pop, shared by all the bubbles.</summary>
	public static int indiceCorrente;

	public float tempoAnimazione;

	private Collider2D col;

	public AudioClip[] suoni;

	private SpriteRenderer _renderer;

	private MaterialPropertyBlock _propBlock;

	private Vector3 scalaIniziale;

	public SpriteRenderer ombra;

	private Color coloreOmbraIniziale;

	public GameObject[] riflessi;

	private void Awake()
	{
		this.scalaIniziale = base.transform.localScale;
		this.coloreOmbraIniziale = this.ombra.color;
		this._renderer = base.GetComponent<SpriteRenderer>();
		this._propBlock = new MaterialPropertyBlock();
		// The bubbles of a scene just opened start the chain again from the first index.
		Bolla.indiceCorrente = 0;
	}

	private void Start()
	{
		this.col = base.GetComponent<Collider2D>();
	}

	private void Update()
	{
		if (this.ultimoIndiceVisto != Bolla.indiceCorrente)
		{
			this.ultimoIndiceVisto = (float)Bolla.indiceCorrente;
			// Shadows stay on for bubbles not yet popped: with indiceCorrente 3, indices 3 and
			// above keep theirs.
			this.ombra.gameObject.SetActive(this.indice >= Bolla.indiceCorrente);
		}
		// col stays null when Start found no Collider2D, and such a bubble dissolves while the
		// chain is at index 0.
		if (Bolla.indiceCorrente == 0 && this.col == null)
		{
			this.Scompari();
		}
		if (this.indice == Bolla.indiceCorrente)
		{
			foreach (Collider2D collider2D in Physics2D.OverlapPointAll(new Vector2(base.transform.position.x, base.transform.position.y), 1))
			{
				if (collider2D.gameObject.layer == 5)
				{
					Bolla bollaColpita = collider2D.gameObject.GetComponent<Bolla>();
					bollaColpita.velocitaAnimazione = this.velocitaAnimazione;
					UnityEngine.Object.Destroy(collider2D.gameObject);
				}
			}
			// The index moves on before Scomparsa disables this collider, so the next bubble
			// matches on its next Update check.
			Bolla.indiceCorrente++;
			this.Scomparsa();
			// Range with int bounds excludes the upper one, so suoni[0] or suoni[1] plays.
			AudioManager.Instance.Play(this.suoni[global::UnityEngine.Random.Range(0, 2)], volume: 1f);
			// The five rounds add 0.03 × (1+4+9+16+25) = 1.65 to every Bolla's velocitaAnimazione
			// on each pop.
			uint i = 0U;
			while (i < 5U)
			{
				foreach (Bolla bolla in UnityEngine.Object.FindObjectsOfType<Bolla>())
				{
					bolla.velocitaAnimazione += (i + 1U) * (i + 1U) * 0.03f;
				}
				i += 1U;
			}
			// When no Bolla with an active collider is left (popped ones, this one included, are
			// still dissolving) the level is reported done.
			if (Bolla.ContaBolleAttive() == 0)
			{
				GameManager.Instance.UnaLd();
			}
		}
	}

	private static int ContaBolleAttive()
	{
		int n = 0;
		foreach (Bolla b in UnityEngine.Object.FindObjectsOfType<Bolla>())
		{
			Collider2D c = b.GetComponent<Collider2D>();
			if (c != null && c.enabled)
			{
				n++;
			}
		}
		return n;
	}

	private void Scompari()
	{
		global::UnityEngine.Debug.Log("Scompari");
		LeanTween.value(base.gameObject, this.updateValueExampleCallback, 1f, 0f, this.tempoAnimazione + 0.005f * (float)this.indice).setEaseInBack().setOnComplete(delegate()
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}

	private void updateValueExampleCallback(float val)
	{
		this._propBlock.SetFloat("_Scala", val);
		this._renderer.SetPropertyBlock(this._propBlock);
	}

	private void Scomparsa()
	{
		// Later bubbles fade more slowly: tempoAnimazione 0.3 and indice 4 give 0.3 + 0.2 = 0.5
		// seconds.
		float durata = this.tempoAnimazione + 0.05f * (float)this.indice;
		base.gameObject.GetComponent<Collider2D>().enabled = false;
		foreach (GameObject riflesso in this.riflessi)
		{
			riflesso.GetComponent<SpriteRenderer>().color = new Vector4(255f, 255f, 255f, 0f);
		}
		LeanTween.value(base.gameObject, this.updateValueExampleCallback, 1f, 0f, durata).setEaseInBack().setOnComplete(delegate()
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
		LeanTween.value(this.ombra.gameObject, this.updateValueExampleCallback, 1f, 0f, durata).setEaseInBack().setOnComplete(delegate()
		{
			this.ombra.gameObject.SetActive(false);
		});
	}
}
