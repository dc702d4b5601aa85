/*
 * Drives a plush bear: ImpostaOrso and CambiaColore set up its face and materials from the orso
 * type, and Update runs a jump timer and a blink timer. Update also pins the eyes and mouth meshes
 * to the body each frame. Drag and release handlers play squeak sounds above a speed threshold,
 * and Salta gives the body a random upward impulse with spin.
 */
using System.Collections;
using UnityEngine;

public class Peluche : MonoBehaviour
{
	public TipoOrso orso;
	[SerializeField] [ButtonInspector]
	private bool inspector_bottone_16;

	public float potenzaSalto;
	public float potenzaTorque;
	public Rigidbody myRigid;
	public float sogliaTempoSalto;

	public float sogliaOcchi;
	public float velocitaLancioSuono;
	public LayerMask layerMaskPavimento;

	[Header("** COSE **")]
	public Draggable draggable;
	public SkinnedMeshRenderer meshOrso;
	public SkinnedMeshRenderer orecchie, occhi, bocca;
	public GameObject visoBruno;
	public GameObject visoPanda;
	public GameObject visoPolare;

	[Header("** MOVIMENTO OCCHIO E BOCCA **")]
	public Material occhiAperti;
	public Material occhiChiusi;
	public Material boccaAperta;
	public Material boccaChiusa;

	public Material orecchiePanda;
	public Material peliBruno, peliPanda, pelleBruno, pellePanda, peliOrecchiePanda;
	[Header("** SUONI **")]
	public AudioClip[] suoniPanda;

	private float timerSalto, timerOcchi;
	private bool preso;

	public enum TipoOrso { Bruno, Panda, Polare };
    
	/// <summary>
	/// Works on the materials arrays and assigns them back, since editing the returned array alone
	/// does not change the renderer. Bruno keeps the materials it already has. meshOrso needs at
	/// least three material slots.
	/// </summary>
	public void CambiaColore()
    {
		switch(orso)
        {
			case TipoOrso.Bruno:
				break;
			case TipoOrso.Panda:
				Material[] materialiPanda = meshOrso.materials;
				materialiPanda[1] = orecchiePanda;
				materialiPanda[0] = peliBruno;
				materialiPanda[2] = pelleBruno;
				meshOrso.materials = materialiPanda;
				Material[] orecchieMaterialiPanda = orecchie.materials;
				orecchieMaterialiPanda[0] = orecchiePanda;
				orecchie.materials = orecchieMaterialiPanda;
				break;
			case TipoOrso.Polare:
				Material[] materialiPolare = meshOrso.materials;
				materialiPolare[0] = peliPanda;
				materialiPolare[2] = pellePanda;
				meshOrso.materials = materialiPolare;
				Material[] orecchieMaterialiPolare = orecchie.materials;
				orecchieMaterialiPolare[0] = peliOrecchiePanda;
				orecchie.materials = orecchieMaterialiPolare;
				break;
		}
		
	}

	/// <summary>
	/// Only restarts the jump timer; no force is applied here.
	/// </summary>
	private void SogliaSalto()
    {
		timerSalto = Time.time;
    }

	/// <summary>
	/// Only turns on the face for the current type and never turns the other faces off, so call it
	/// once per bear.
	/// </summary>
	public void ImpostaOrso()
	{
		switch (orso)
		{
			case TipoOrso.Bruno:
				visoBruno.SetActive(true);
				break;
			case TipoOrso.Panda:
				visoPanda.SetActive(true);
				break;
			case TipoOrso.Polare:
				visoPolare.SetActive(true);
				break;
		}
	}

    private void Update()
    {
		// Once more than sogliaTempoSalto seconds have passed, the timer is restarted, so this
		// check fires about once per period.
		if (Time.time - timerSalto > sogliaTempoSalto)
			SogliaSalto();
		
		// With sogliaOcchi at 3, blinks start at about 3, 6, 9 seconds of game time, because
		// timerOcchi starts at 0.
		if(Time.time - timerOcchi > sogliaOcchi)
        {
			SbattiPalpebre();
			timerOcchi = Time.time;
        }

		// Resetting position and local rotation every frame keeps the face meshes on the body
		// whatever the physics or skinning does.
		occhi.transform.position = transform.position;
		occhi.transform.localEulerAngles = Vector3.zero;

		bocca.transform.position = transform.position;
		bocca.transform.localEulerAngles = Vector3.zero;
    }

    private void SbattiPalpebre()
    {
		StartCoroutine(SbattiPalpebreCoroutine());
    }
	private IEnumerator SbattiPalpebreCoroutine()
	{
		// Slots 3 and 6 of the occhi renderer hold the eye and mouth materials, so it needs at
		// least seven slots. The array is read again after the wait so that changes made in
		// between are kept.
		Material[] materialiViso = occhi.sharedMaterials;
		materialiViso[3] = occhiChiusi;
		materialiViso[6] = boccaChiusa;
		occhi.sharedMaterials = materialiViso;
		// Eyes and mouth stay closed for 0.2 seconds, then switch back to the open materials.
		yield return new WaitForSeconds(.2f);
		materialiViso = occhi.sharedMaterials;
		materialiViso[3] = occhiAperti;
		materialiViso[6] = boccaAperta;
		occhi.sharedMaterials = materialiViso;
	}

    public void OnPress()
    {
		preso = true;
    }

	/// <summary>
	/// The bear moved about (dragged, or rubbing its fur): faster than velocitaLancioSuono, it
	/// squeaks.
	/// </summary>
	public void OnDrag(Tocco tocco)
	{
		if (myRigid.velocity.magnitude > velocitaLancioSuono)
			AudioManager.Instance.Play(suoniPanda, GetPitch());
	}

	public void OnRelease(Tocco tocco)
	{
		preso = false;
	}

	/// <summary>
	/// Always returns 1, so every squeak plays at normal pitch.
	/// </summary>
	private float GetPitch()
    {
		float _pitch;

		_pitch = 1;

		return _pitch;
    }

    public void Salta()
    {
		// The y range of 2 to 3 against ±1 on x and z always points the push upward. After
		// normalizing, the impulse has magnitude potenzaSalto.
		myRigid.AddForce(new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(2.0f, 3.0f), Random.Range(-1.0f, 1.0f)).normalized * potenzaSalto, ForceMode.Impulse);
		myRigid.AddTorque(new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)).normalized * potenzaTorque);
	}
}
