using UnityEngine;
using UnityEngine.SceneManagement;
#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class Righello : MonoBehaviour
{
	[ReadOnly] public float misura;

	[Header("DEBUG")]
	public bool mostraCoordinate;
	public float raggioSfere;
	public Color coloreLinea;	
	public Color coloreSfere;	
	[Range(0,8)] public int cifreDecimali;
	[Tooltip("Modifica come sono visualizzate le misure")] public float modificatore;
	public Transform uno, due;
	
	private float oldMisura;
	private string testoMisura;
	
	[ButtonInspector("Inizializza()")][SerializeField] bool inspector_bottone_17;

	void Inizializza()
	{		

	}
			
	
	void Update()
	{				
		if (uno == null)
		{
			if (transform.childCount>0)
				uno = transform.GetChild(0);
		}

		if (due == null)
		{
			if (transform.childCount>1)
				due = transform.GetChild(1);
		}
		
		if ((!uno)||(!due))
			return;
		
		misura = Mathf.Round(Mathf.Abs(Vector3.Distance(uno.position, due.position))*modificatore*      10f) / 10f  ;
		if (misura != oldMisura)
		{
			AggiornaScritta();
		}
		
		if(mostraCoordinate)
		{
			Inizializza();
		}
	}
		
	void AggiornaScritta()
	{
		testoMisura = misura.ToString();
		
		oldMisura = misura;
	}
	
	void OnValidate()
	{
			Inizializza();
			AggiornaScritta();
	}
}
