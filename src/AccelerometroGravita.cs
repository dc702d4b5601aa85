/*
 * Each frame while isAttivo is set, copies the device's acceleration into world gravity, scaled by
 * modificatoreGravita, so physics bodies fall the way the device is tilted. When the reading is
 * too weak, the simulaX, simulaY and simulaZ sliders are used instead. permettiCoordinataZ,
 * invertiYconZ and is2D choose which physics world is written and which axes it gets. When
 * isAttivo is off, gravity is left alone and only the private fields are refreshed.
 */
using UnityEngine;

public class AccelerometroGravita : MonoBehaviour
{
    [Tooltip("Simula il movimento del telefono per farlo eseguire dalle palle in gioco. E' automatici se utilizzati accellerometri reali")]
    public bool isAttivo = false;
    public float modificatoreGravita = 3f;
    public bool is2D = true;
    public bool permettiCoordinataZ = false;
    public bool invertiYconZ = false;

    [Range(-9.8f, 9.8f)] [Header("Simulazione inclinazione (senza accelerometro, da tastiera):")] public float simulaX;
    [Range(-9.8f, 9.8f)] public float simulaY;
    [Range(-9.8f, 9.8f)] public float simulaZ;
    private Vector3 gravitaSimulata;

    private Vector3 gravita;
    private Vector3 accelerazioneTelefono;

    void Update()
    {
        if (isAttivo == true)
        {
            gravitaSimulata = new Vector3(simulaX, simulaY, simulaZ);
            accelerazioneTelefono = Input.acceleration;
            Vector3 g;
            // 0.733 squared magnitude is about 0.86 in length; below it (no accelerometer) the
            // simulated values are used.
            if (accelerazioneTelefono.sqrMagnitude > 0.733f)
            {
                g = Input.acceleration;
            }
            else { g = gravitaSimulata; }
            gravita = new Vector3(g.x, g.y, g.z);
            // This branch sets both 2D and 3D gravity whatever is2D says; the 2D vector drops z,
            // so g (0, -1, 0) with the default modifier gives (0, -3).
            if (permettiCoordinataZ)
            {
                Physics2D.gravity = new Vector3(g.x, g.y, g.z) * modificatoreGravita;
                Physics.gravity = new Vector3(g.x, g.y, g.z) * modificatoreGravita;
            }
            else
            {
                // Here the device z component becomes gravity's y, and gravity's z is forced to 0.
                if (invertiYconZ)
                {
                    if (is2D == true)
                    {
                        Physics2D.gravity = new Vector3(g.x, g.z, 0.0f) * modificatoreGravita;
                    }
                    if (is2D == false) { Physics.gravity = new Vector3(g.x, g.z, 0.0f) * modificatoreGravita; }
                }
                else
                {
                    if (is2D == true)
                    {
                        Physics2D.gravity = new Vector3(g.x, g.y, 0.0f) * modificatoreGravita;
                    }
                    if (is2D == false) { Physics.gravity = new Vector3(g.x, g.y, 0.0f) * modificatoreGravita; }
                }
            }
        }
        else
        {
            // Inactive: only the current 2D gravity and the raw reading are recorded, and nothing
            // is written.
            gravita = Physics2D.gravity;
            accelerazioneTelefono = Input.acceleration;
        }
    }
}
