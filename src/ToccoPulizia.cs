/*
 * A cleaning cursor that raycasts straight down each frame: over a pathway tile it marks it dirty,
 * clears and hides its trail and sits 0.1 above the hit.
 */
using UnityEngine;

public class ToccoPulizia : MonoBehaviour
{
	public void Inizializza(Tocco tocco)
	{
		this.tocco = tocco;
	}

	private void Update()
	{
		RaycastHit raycastHit;
		if (Physics.Raycast(new Ray(base.transform.position, -base.transform.up * 2f), out raycastHit))
		{
			TilePathway mattonella = raycastHit.collider.GetComponent<TilePathway>();
			if (mattonella != null)
			{
				mattonella.MaterialeSporco();
				this.trail.Clear();
				this.trail.enabled = false;
				base.transform.position = raycastHit.point + new Vector3(0f, 0.1f, 0f);
				return;
			}
		}
		else
		{
			// The trail is turned back on only when the ray hits nothing; hitting anything that is
			// not a tile leaves it as it is.
			this.trail.enabled = true;
		}
	}

	public void Cancella()
	{
		Object.Destroy(base.gameObject);
	}

	private Tocco tocco;

	public TrailRenderer trail;
}
