/*
 * Simulates a squeezable tube. PremiTubo flattens one sector's blend shape by 20 and moves
 * velocitaSgonfio from pastaDentro to pastaUscita, while Update drains pastaUscita above 20 and
 * reapplies the sector weights. Both amounts set the z of gruppoDentifricio through the same
 * linear formula. Once no sector stays above -18, FineTubo pauses Update through isRecharging,
 * plays a clip, waits half a second, refills the tube with ResetTubo and plays another clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class Toothpaste : MonoBehaviour
{
	public SkinnedMeshRenderer mesh;
	public float velocitaSgonfio;
	public float pastaUscita;
	public float[] settori;
	public Material materialeDentifricio;
	public Material materialeOmbra;
	public Transform gruppoDentifricio;
	public Transform telecamera;
	private float pastaDentro;
	private bool isRecharging;
	public AudioClip[] suoni;

	void Start()
	{
		for (int i = 0; i < this.settori.Length; i++)
		{
			this.settori[i] = 10f;
		}
		this.pastaDentro = -10f;
		this.pastaUscita = 10f;
	}

	void Update()
	{
        if (isRecharging)
        {
			return;
        }
		// Paste out above 20 drains by velocitaSgonfio each frame; while pastaDentro is not
		// positive it falls by the same step and drives blend shape 7.
		if (this.pastaUscita > 20f)
		{
			if (this.pastaDentro <= 0f)
			{
				this.pastaDentro -= this.velocitaSgonfio;
				this.mesh.SetBlendShapeWeight(7, this.pastaDentro);
			}
			this.pastaUscita -= this.velocitaSgonfio;
			this.EsciPasta(this.velocitaSgonfio);
		}
		if (this.pastaDentro <= 0f)
		{
			// Each sector loses velocitaSgonfio here and GonfiaSettore adds it back, so the values
			// stay put while the weights are reapplied and the z is recomputed from pastaDentro,
			// replacing the z that EsciPasta set.
			for (int i = 0; i < this.settori.Length; i++)
			{
				this.settori[i] -= this.velocitaSgonfio;
				this.GonfiaSettore(i, this.velocitaSgonfio);
			}
		}
	}

	private void GonfiaSettore(int settoreDaGonfiare, float quantita)
	{
		this.settori[settoreDaGonfiare] += quantita;
		this.mesh.SetBlendShapeWeight(settoreDaGonfiare, this.settori[settoreDaGonfiare]);
		Vector3 position = this.gruppoDentifricio.transform.position;
		// With pastaDentro at -10 this gives 0.03243279 × -10 + 5.954208 ≈ 5.630.
		position.z = 0.03243279f * this.pastaDentro + 5.954208f;
		this.gruppoDentifricio.transform.position = position;
	}

	private void EsciPasta(float quantita)
	{
		Vector3 position = this.gruppoDentifricio.transform.position;
		position.z = 0.03243279f * this.pastaUscita + 5.954208f;
		this.gruppoDentifricio.transform.position = position;
	}

	public void PremiTubo(int settorePremuto)
	{
		// From the 20 that ResetTubo leaves, squeezes give 0 and then -20, which still passes this
		// check, so a third squeeze reaches -40; from Start's 10, the second squeeze gives -30 and
		// any further squeeze stops here.
		if (this.settori[settorePremuto] < -20f)
		{
			return;
		}
		this.pastaDentro -= this.velocitaSgonfio;
		this.pastaUscita += this.velocitaSgonfio;
		// A squeeze flattens the sector by 20: from its 10 at the start, two squeezes empty it.
		this.settori[settorePremuto] -= 20f;
		this.mesh.SetBlendShapeWeight(settorePremuto, this.settori[settorePremuto]);
		int settoriPieni = 0;
		for (int i = 0; i < this.settori.Length; i++)
		{
			// A sector counts as full only above -18, so -10 after one squeeze from 10 still
			// counts, while -20 or -30 does not.
			if (this.settori[i] > -18f)
			{
				settoriPieni++;
			}
		}
		if (settoriPieni == 0)
		{
			StartCoroutine(FineTubo());
			
		}
	}

	IEnumerator FineTubo()
    {
		this.isRecharging = true;
		Suona();
		yield return new WaitForSeconds(0.5f);
		ResetTubo();
		Suona();
		this.isRecharging = false;
    }

	public void ResetTubo()
	{
		for (int i = 0; i < this.settori.Length; i++)
		{
			this.settori[i] = 10f;
		}
		this.pastaDentro = -10f;
		this.pastaUscita = 10f;
		for (int j = 0; j < this.settori.Length; j++)
		{
			// GonfiaSettore adds the value on top of the 10 just set, so each sector ends at 20
			// with a blend weight of 20.
			this.GonfiaSettore(j, this.settori[j]);
		}
		this.EsciPasta(10f);
	}

	public void Suona()
    {
		// Integer Random.Range excludes its upper bound, so any clip can be picked; suoni needs at
		// least one entry.
		int index = UnityEngine.Random.Range(0, suoni.Length);
		AudioManager.Instance.Play(suoni[index]);
    }
}
