/*
 * Each Update moves this object a fixed fraction toward its target and copies the target's world
 * rotation, but stays still within distanzaMinima of it.
 */
using UnityEngine;

public class SeguiCatena : MonoBehaviour {

	public Transform target;

	public float velocitaFollow;
	public float distanzaMinima;
	
	Transform myTrans;

	void Start ()
	{
		myTrans = transform;
	}
	
	void Update () {
		if(target == null)
			return;

		if(Vector3.Distance(target.position, myTrans.position) < distanzaMinima)
			return;

		Vector3 posizione = Vector3.Lerp(myTrans.position, target.position, velocitaFollow);
		
		myTrans.position = posizione;
		myTrans.rotation = target.rotation;
	}
}
