using UnityEngine;

public class PastaPizza : MonoBehaviour
{
	[Header("---Stesura pasta---")]
	public float raggioInfluenzaMassimo;
	public float potenzaStesuraPasta;
	public float sogliaStesuraPastaCorretta;

	public float scalaFinaleOssoInMezzo;
	public float influenzaNecessariaDotProduct;
	public float movimentoMassimoOsso;

	[Range(0, 1)] [ReadOnly]
	public float stesuraPasta;
	public float raggioMassimoOssa;
	[SerializeField] [ReadOnly]
	private float raggioMinimoOssa;

	/// <summary> Set by the controller when the kneading step is over. </summary>
	[HideInInspector] public bool onPlayerFinishCook;

	[Header("---Suoni---")]
	public AudioClip[] suoniPasta;

	public Transform posizioneOssoInMezzoFinale;
	public Transform posizioneOssoInMezzoIniziale;
	public ControllerPizza controller;
	public MeshCollider colliderMesh;
	public Transform ossoInMezzo;
	public Transform[] listaOssaRadiali;
	private Mesh meshCreata;
	private float[] ossaInfluenzate;
	private float altezzaOsso;

	public void Inizializza()
	{
		ApplicaCollider();
	}

    public void ApplicaCollider()
    {
		Destroy(colliderMesh.gameObject.GetComponent<MeshCollider>());
		colliderMesh = colliderMesh.gameObject.AddComponent<MeshCollider>();
		colliderMesh.sharedMesh = meshCreata;
	}

	private Vector3 Centro()
	{
		Vector3 centro;
		Vector3 sommatoria = Vector3.zero;

		foreach (Transform _ossa in listaOssaRadiali)
			sommatoria += _ossa.position;

		centro = sommatoria / listaOssaRadiali.Length;
		return centro;
	}

	private void Update()
    {
		stesuraPasta = Mathf.Clamp(stesuraPasta, 0, 1);

		ossaInfluenzate = new float[listaOssaRadiali.Length];

		ossoInMezzo.position = Centro() + ossoInMezzo.up.normalized * altezzaOsso;
		for (int i = 0; i < listaOssaRadiali.Length; i++)
		{
			RaycastHit hitOsso;
			bool colpitoOsso = Physics.Raycast(ossoInMezzo.position, ossoInMezzo.up, out hitOsso, raggioMassimoOssa, LayerMask.GetMask("pastaPizza"));

			Vector3 dirInizio = (ossoInMezzo.position - listaOssaRadiali[i].position).normalized;
			Vector3 dirFine = colpitoOsso ? (hitOsso.point - listaOssaRadiali[i].position).normalized : Vector3.zero;
			Vector3 dirPerpendicolare = Vector3.Cross(ossoInMezzo.up, dirInizio);

			float valoreScala = Mathf.Lerp(0, 1, stesuraPasta);
			listaOssaRadiali[i].position += scalaFinaleOssoInMezzo * valoreScala * dirFine + scalaFinaleOssoInMezzo * valoreScala * dirInizio + scalaFinaleOssoInMezzo * valoreScala * dirPerpendicolare;
		}

		int[] triangles = new int[12];

		//Lato
		triangles[0] = 5;
		triangles[1] = 4;
		triangles[2] = 3;

		triangles[3] = 4;
		triangles[4] = 5;
		triangles[5] = 0;

		//Lato2
		triangles[6] = 11;
		triangles[7] = 10;
		triangles[8] = 9;

		triangles[9] = 10;
		triangles[10] = 11;
		triangles[11] = 6;

		Vector3[] vertices = new Vector3[12];

		vertices[0] = listaOssaRadiali[5].position - transform.position;
		vertices[1] = listaOssaRadiali[6].position - transform.position;
		vertices[2] = listaOssaRadiali[7].position - transform.position;
		vertices[3] = listaOssaRadiali[8].position - transform.position;
		vertices[4] = listaOssaRadiali[9].position - transform.position;
		vertices[5] = listaOssaRadiali[10].position - transform.position;
		vertices[6] = listaOssaRadiali[5].position + ossoInMezzo.up.normalized * altezzaOsso - transform.position;
		vertices[7] = listaOssaRadiali[6].position + ossoInMezzo.up.normalized * altezzaOsso - transform.position;
		vertices[8] = listaOssaRadiali[7].position + ossoInMezzo.up.normalized * altezzaOsso - transform.position;
		vertices[9] = listaOssaRadiali[8].position + ossoInMezzo.up.normalized * altezzaOsso - transform.position;
		vertices[10] = listaOssaRadiali[9].position + ossoInMezzo.up.normalized * altezzaOsso - transform.position;
		vertices[11] = listaOssaRadiali[10].position + ossoInMezzo.up.normalized * altezzaOsso - transform.position;

		if (meshCreata == null)
			meshCreata = new Mesh();
		else
			meshCreata.Clear();

		meshCreata.vertices = vertices;
		meshCreata.triangles = triangles;
		meshCreata.RecalculateNormals();

		GetComponent<MeshFilter>().mesh = meshCreata;

		float _posStesuraPasta = 0;

		for (int i = 0; i < listaOssaRadiali.Length; i++)
		{
			RaycastHit hitOsso;

			Ray ray = new Ray(ossoInMezzo.position, listaOssaRadiali[i].position - ossoInMezzo.position);
			if (Physics.Raycast(ray, out hitOsso, raggioInfluenzaMassimo, LayerMask.GetMask("pastaPizza", "osso")))
			{
				if (hitOsso.collider.transform == listaOssaRadiali[i])
				{
					ossaInfluenzate[i] = hitOsso.distance;
					_posStesuraPasta += hitOsso.distance;
				}
			}
		}

		_posStesuraPasta /= listaOssaRadiali.Length;
		_posStesuraPasta = Mathf.Clamp(_posStesuraPasta, raggioMinimoOssa, raggioMassimoOssa);

		stesuraPasta = (_posStesuraPasta - raggioMinimoOssa) / (raggioMassimoOssa - raggioMinimoOssa);

		ossoInMezzo.position = Centro() + ossoInMezzo.up.normalized * altezzaOsso;
		altezzaOsso = Mathf.Lerp(posizioneOssoInMezzoIniziale.position.y, posizioneOssoInMezzoFinale.position.y, stesuraPasta) - transform.position.y;
	}

	public void OnKeep(Tocco tocco)
    {
		if (onPlayerFinishCook)
			return;
		GameObject _pelo = Instantiate(tocco.touchable.gameObject).transform.GetChild(0).gameObject;
		_pelo.transform.parent = transform;
		_pelo.transform.position = tocco.posizioneMondo;
		_pelo.GetComponent<Rigidbody>().isKinematic = true;
		_pelo.GetComponent<Rigidbody>().detectCollisions = false;
		_pelo.transform.localScale = Vector3.one * 3;
		_pelo.GetComponent<Draggable>().enabled = false;
	}

    private void OnDrawGizmos()
    {
		try
		{
			for (int i = 0; i < listaOssaRadiali.Length; i++)
			{
				Debug.DrawLine(ossoInMezzo.position, listaOssaRadiali[i].position);
				Debug.DrawLine(listaOssaRadiali[i].position, listaOssaRadiali[i].position + ossoInMezzo.up.normalized * (ossaInfluenzate[i]));

				Debug.DrawLine(ossoInMezzo.position, listaOssaRadiali[i == 0 ? listaOssaRadiali.Length - 1 : i - 1].position);
				Debug.DrawLine(listaOssaRadiali[i].position, listaOssaRadiali[i == 0 ? listaOssaRadiali.Length - 1 : i - 1].position);

				if (Input.GetKey(KeyCode.L))
				{
#if UNITY_EDITOR
					UnityEditor.Handles.DrawWireDisc(ossoInMezzo.position, Vector3.up, raggioMassimoOssa);
					UnityEditor.Handles.color = Color.blue;
					UnityEditor.Handles.DrawWireDisc(ossoInMezzo.position, Vector3.up, raggioInfluenzaMassimo);
#endif
				}
			}
		}
		catch 
		{
			
		}
	}
}
