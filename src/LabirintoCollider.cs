using UnityEngine;
using UnityEngine.Events;

public class LabirintoCollider : MonoBehaviour
{
    public Labirinto labirinto;
    public AudioClip suonoVittoria;
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects carrying a Palla component complete the maze.
        if (other.GetComponent<Palla>())
        {
            SFXManager.instance.PlayISfx(suonoVittoria, transform.position, 0.2f, false, 1.2f);
            labirinto.SendMessage("TogliPezzi");

        }
    }

}
