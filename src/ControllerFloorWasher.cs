using System;
using UnityEngine;

// Token: 0x020001FA RID: 506
public class ControllerFloorWasher : MonoBehaviour
{
	// Token: 0x040FBC RID: 64444
	public float sogliaPercentualeConsideratoPulito;

	// Token: 0x040FBD RID: 64445
	public float sogliaDelta;

	// Token: 0x040FBE RID: 64446
	public float velocitaLerpTestaMocio;

	// Token: 0x040FBF RID: 64447
	public float potenzaSpinta;

	// Token: 0x040FC0 RID: 64448
	public float potenzaRotazioneTesta;

	// Token: 0x040FC1 RID: 64449
	public float frequenzaCalcoloPercentuale;

	// Token: 0x040FC2 RID: 64450
	public int numeroSchemaCorrente;

	// Token: 0x040FC3 RID: 64451
	[SerializeField]
	private bool inspector_bottone_23;

	// Token: 0x040FC4 RID: 64452
	public ControllerFloorWasher.Schema[] listaSchemi;

	// Token: 0x040FC5 RID: 64453
	public Transizione sipario;

	// Token: 0x040FC6 RID: 64454
	public Transizione bottoneProssimoSchema;

	// Token: 0x040FC7 RID: 64455
	public CameraDrawTexture scriptCheDisegna;

	// Token: 0x040FC8 RID: 64456
	public Material materialeParquet;

	// Token: 0x040FC9 RID: 64457
	public Material materialeMocio;

	// Token: 0x040FCA RID: 64458
	public Transform containerVermicelli;

	// Token: 0x040FCB RID: 64459
	public Transform rotazioneOmbraAlzato;

	// Token: 0x040FCC RID: 64460
	public Transform rotazioneOmbraAbbassato;

	// Token: 0x040FCD RID: 64461
	public Transform ombra;

	// Token: 0x040FCE RID: 64462
	public Transform rotazioneCameraTilted;

	// Token: 0x040FCF RID: 64463
	public Transform rotazioneCameraTopView;

	// Token: 0x040FD0 RID: 64464
	public Transform rotazioneAstaTilted;

	// Token: 0x040FD1 RID: 64465
	public Transform rotazioneAstaTopView;

	// Token: 0x040FD2 RID: 64466
	public Transform pernoCamera;

	// Token: 0x040FD3 RID: 64467
	public Transform mocio;

	// Token: 0x040FD4 RID: 64468
	public Transform astaMocio;

	// Token: 0x040FD5 RID: 64469
	public Transform astaMesh;

	// Token: 0x040FD6 RID: 64470
	public Transform testaMocio;

	// Token: 0x040FD7 RID: 64471
	public Transform verticeAltoSinistra;

	// Token: 0x040FD8 RID: 64472
	public Transform verticeBassoDestra;

	// Token: 0x040FD9 RID: 64473
	public Transform rotazioneSinistra;

	// Token: 0x040FDA RID: 64474
	public Transform rotazioneDestra;

	// Token: 0x040FDB RID: 64475
	public Camera telecameraPulizia;

	// Token: 0x040FDC RID: 64476
	public Rigidbody rigidbodyMocio;

	// Token: 0x040FDD RID: 64477
	public Box areaUtile;

	// Token: 0x040FDE RID: 64478
	private ControllerFloorWasher.Schema schemaCorrente;

	// Token: 0x040FDF RID: 64479
	private Vector3 posizioneInizialeMocio;

	// Token: 0x040FE0 RID: 64480
	private DynamicBone[] listaBonesVermicelli;

	// Token: 0x040FE1 RID: 64481
	[ReadOnly]
	public float percentualePulizia;

	// Token: 0x040FE2 RID: 64482
	[SerializeField]
	[ReadOnly]
	private float percentualePulitaIniziale;

	// Token: 0x040FE3 RID: 64483
	private float timerCalcoloPercentuale;

	// Token: 0x040FE4 RID: 64484
	private Vector3 direzioneVolutaTestaMocio;

	// Token: 0x040FE5 RID: 64485
	private bool canTap;

	// Token: 0x040FE6 RID: 64486
	private bool isCambiandoSchema;

	// Token: 0x040FE7 RID: 64487
	private bool inizializzato;

	// Token: 0x020001FB RID: 507
	[Serializable]
	public class Schema
	{
		// Token: 0x040FE8 RID: 64488
		public Texture2D texturePavimento;

		// Token: 0x040FE9 RID: 64489
		public Color colorePavimento;

		// Token: 0x040FEA RID: 64490
		public float angoloPavimento;

		// Token: 0x040FEB RID: 64491
		public float stepSpecularMap;

		// Token: 0x040FEC RID: 64492
		public Vector4 tilingOffset;

		// Token: 0x040FED RID: 64493
		[Space]
		public Transform container;

		// Token: 0x040FEE RID: 64494
		public DynamicBoneColliderBase[] colliderOssa;

		// Token: 0x040FEF RID: 64495
		[SerializeField]
		private bool inspector_bottone_21;
	}
}
