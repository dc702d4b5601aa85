using System;
using System.Collections.Generic;
using UnityEngine;

public class GestoreBubbleWrap : MonoBehaviour
{
	/// <summary>
	/// xRighe times yColonne gives the bubble grid size, so either being zero or negative leaves
	/// the grid empty.
	/// </summary>
	public int xRighe;
	public int yColonne;
	public GameObject[] bolle;
	public BollaImballaggio[] bolleImballaggio;
	public GameObject prefabBolla;
	public float tempoRigenerazione;
	public float marginTop;
	public float marginLeft;
	public float distanzaX;
	public float distanzaY;
	public int scoppiate;
	private int scoppiateTotale;
	public int bolleDaGenerare;
	public Sprite[] spriteBolleSane;
	public Sprite[] spriteBolleRotte;
	public TextMesh scrittaBolle;
	public AudioClip[] suoniBolla;
	public AudioClip suonoApplauso;

	public static GestoreBubbleWrap instance;
	/// <summary>Editor mode: every bubble shows the sprite of the chosen background (sfondo).</summary>
	public bool isEditor;
	public int sfondo;
	/// <summary>Set while the wrap is all popped and waits to regenerate: bubbles take no touch.</summary>
	public bool scoperta;
	/// <summary>The fingertip that pops the bubbles it comes near, and the finger the bubbles tint towards.</summary>
	public Transform deditoIndice;
	public Transform deditoProssimita;
	public int numScoppiate;
	public List<BollaImballaggio> bolleVisibili = new List<BollaImballaggio>();

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Lays the bubbles out in a grid of xRighe by yColonne from the top left margins.
	/// </summary>
	private void Start()
	{
		bolle = new GameObject[xRighe * yColonne];
		for (int i = 0; i < bolle.Length; i++)
		{
			bolle[i] = Instantiate(prefabBolla, transform);
			bolle[i].transform.localPosition = new Vector3(marginLeft + i % xRighe * distanzaX, -marginTop - i / xRighe * distanzaY, 0f);
			BollaImballaggio bolla = bolle[i].GetComponent<BollaImballaggio>();
			bolla.Inizializza(i);
			bolleVisibili.Add(bolla);
		}
		bolleImballaggio = bolleVisibili.ToArray();
	}

	/// <summary>
	/// Counts the popped bubbles on the label; when all are popped, applause, and the wrap
	/// regenerates after tempoRigenerazione.
	/// </summary>
	public void controllaTutteScoppiate()
	{
		scoppiate = 0;
		foreach (BollaImballaggio bolla in bolleVisibili)
			if (bolla.scoppiata) scoppiate++;
		scrittaBolle.text = (scoppiateTotale + scoppiate).ToString();
		if (!scoperta && scoppiate == bolleVisibili.Count)
		{
			scoperta = true;
			AudioManager.Instance.Play(suonoApplauso);
			Invoke(nameof(Rigenera), tempoRigenerazione);
		}
	}

	private void Rigenera()
	{
		scoppiateTotale += scoppiate;
		scoppiate = 0;
		for (int i = 0; i < bolleVisibili.Count; i++) bolleVisibili[i].Rigenera(i);
		scoperta = false;
	}
}
