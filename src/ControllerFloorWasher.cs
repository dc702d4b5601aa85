using System;
using UnityEngine;

public class ControllerFloorWasher : MonoBehaviour
{
	public float sogliaPercentualeConsideratoPulito;

	public float sogliaDelta;

	public float velocitaLerpTestaMocio;

	public float potenzaSpinta;

	public float potenzaRotazioneTesta;

	public float frequenzaCalcoloPercentuale;

	public int numeroSchemaCorrente;

	[SerializeField]
	private bool inspector_bottone_23;

	public ControllerFloorWasher.Schema[] listaSchemi;

	public Transizione sipario;

	public Transizione bottoneProssimoSchema;

	public CameraDrawTexture scriptCheDisegna;

	public Material materialeParquet;

	public Material materialeMocio;

	public Transform containerVermicelli;

	public Transform rotazioneOmbraAlzato;

	public Transform rotazioneOmbraAbbassato;

	public Transform ombra;

	public Transform rotazioneCameraTilted;

	public Transform rotazioneCameraTopView;

	public Transform rotazioneAstaTilted;

	public Transform rotazioneAstaTopView;

	public Transform pernoCamera;

	public Transform mocio;

	public Transform astaMocio;

	public Transform astaMesh;

	public Transform testaMocio;

	public Transform verticeAltoSinistra;

	public Transform verticeBassoDestra;

	public Transform rotazioneSinistra;

	public Transform rotazioneDestra;

	public Camera telecameraPulizia;

	public Rigidbody rigidbodyMocio;

	public Box areaUtile;

	private ControllerFloorWasher.Schema schemaCorrente;

	private Vector3 posizioneInizialeMocio;

	private DynamicBone[] listaBonesVermicelli;

	[ReadOnly]
	public float percentualePulizia;

	[SerializeField]
	[ReadOnly]
	private float percentualePulitaIniziale;

	private float timerCalcoloPercentuale;

	private Vector3 direzioneVolutaTestaMocio;

	private bool canTap;

	private bool isCambiandoSchema;

	private bool inizializzato;

	[Serializable]
	public class Schema
	{
		public Texture2D texturePavimento;

		public Color colorePavimento;

		public float angoloPavimento;

		public float stepSpecularMap;

		public Vector4 tilingOffset;

		[Space]
		public Transform container;

		public DynamicBoneColliderBase[] colliderOssa;

		[SerializeField]
		private bool inspector_bottone_21;
	}
}
