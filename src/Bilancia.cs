/*
 * Counts touches and tilts the arm's local z angle toward 34.52 degrees times tocchi / 19, easing
 * there at velocita per second; at 19 touches its 2D collider turns off.
 */
using UnityEngine;

public class Bilancia : MonoBehaviour
{
    private void Update()
    {
        if (this.tocchi > 0)
        {
            // Example: 10 touches give about 18.17 degrees; LerpAngle clamps the factor, so counts
            // above 19 stay at 34.52.
            this.desiredZ = Mathf.LerpAngle(0f, 34.52f, (float)this.tocchi / 19f);
            this.realZ = Mathf.Lerp(this.realZ, this.desiredZ, this.velocita * Time.deltaTime);
            this.ruota.localRotation = Quaternion.Euler(this.ruota.localEulerAngles.x, this.ruota.localEulerAngles.y, this.realZ);
        }
        else
        {
            // Zero or fewer touches ease the arm back to level.
            this.realZ = Mathf.Lerp(this.realZ, 0f, this.velocita * Time.deltaTime);
            this.ruota.localRotation = Quaternion.Euler(this.ruota.localEulerAngles.x, this.ruota.localEulerAngles.y, this.realZ);
        }
        if (this.tocchi == 19)
        {
            this.myCollider2D.enabled = false;
        }
    }

    /// <summary>A touch on the scale (its Touchable's onPress): one more weight on the arm, with its sound.</summary>
    public void Tocca(Tocco tocco)
    {
        this.tocchi++;
        AudioManager.Instance.Play(this.suono);
    }

    public Collider2D myCollider2D;

    public int tocchi;

    public Transform ruota;

    private float desiredZ;

    private float realZ;

    public float velocita;

    public AudioClip suono;
}
