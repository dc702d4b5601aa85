/*
 * Holds a fur sprite whose color can be set, and makes a bear tagged Orso react through its
 * Peluche drag handler while overlapping.
 */
using UnityEngine;

public class Pelo : MonoBehaviour
{
    public Transform mesh;
    public Transform tocco;
    public SpriteRenderer spriteRend;

    public void CambiaColore(Color col)
    {
        spriteRend.color = col;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.transform.tag == "Orso")
        {
            // Passes a null touch, so the drag handler can only use the bear's own state, such as
            // its rigidbody speed.
            other.GetComponent<Peluche>().OnDrag(null);
        }
    }
}
