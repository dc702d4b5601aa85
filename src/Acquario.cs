/*
 * Unity component holding public fields that the Inspector can serialize (transforms, audio clips,
 * materials, skinned renderers, object, speed and flag arrays, layer masks) plus private runtime
 * state: coroutine handle arrays, a touch counter, input flags, a position and a camera.
 */
using UnityEngine;
using TMPro;

public class Acquario : MonoBehaviour
{
	public Transform ciboTrans;
	public Transform ciboScatola;
	/// <summary>
	/// Private and unmarked, so Unity doesn't serialize it; any value must be assigned in code.
	/// </summary>
	private ParticleSystem ciboParticle;
	bool isFeeding;
	public float volumeSuonoCibo;
	public AudioClip suonoTap;
	public AudioClip suonoCibo;
	public SkinnedMeshRenderer acquarioOndoso;
	public Material[] sfondiAcquario;
	public Material[] materiali;
	public SkinnedMeshRenderer[] pesciSkin;
	public GameObject[] pesci;
	public float[] velocitaPesci;
	public float velocitaOnde;
	public bool[] isFleeing;
	public float coefficenteDeformazioneAcqua;
	public Transform limiteDx;
	public Transform limiteSx;
	private Coroutine[] coroutinePesce;
	private Coroutine[] coroutineScappa;
	private int numTocchi;
	private bool inputGiu;
	private bool inputSu;
	private bool inputOn;
	private Vector3 inputPosition;
	private Camera teleCamera;
	public LayerMask layerMaskVetro;
	public LayerMask layerMaskCibo;
}
