using UnityEngine;

public class Pinball_Bumper : MonoBehaviour
{
	private void Start()
	{
		this.trans = base.GetComponent<Transform>();
	}

	private void Update()
	{
		// Each frame the scale eases toward scala at a rate set by velocitaRitorno, keeping the
		// current z.
		this.trans.localScale = Vector3.Lerp(base.transform.localScale, new Vector3(this.scala, this.scala, base.transform.localScale.z), Time.deltaTime * this.velocitaRitorno);
		if (this.flipped)
		{
			this.trans.localScale = new Vector3(-this.trans.localScale.x, this.trans.localScale.y, this.trans.localScale.z);
		}
	}

	/// <summary>
	/// Any 2D trigger entry scores punteggio and sets the target scale to scalaGigante.
	/// </summary>
	private void OnTriggerEnter2D()
	{
		this.pinballScript.AddPunti(this.punteggio);
		this.scala = this.scalaGigante;
	}

	public Pinball pinballScript;

	public int punteggio;

	public float velocitaRitorno;

	public float scalaGigante;

	public bool flipped;

	private Transform trans;

	private float scala;
}
