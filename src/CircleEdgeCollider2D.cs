using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the collider shape follows Radius while editing the scene.
/// </summary>
[ExecuteInEditMode()]
[RequireComponent(typeof(EdgeCollider2D))]

public class CircleEdgeCollider2D : MonoBehaviour 
{
    public float Radius = 1f;

    public int NumPoints = 10;

    private EdgeCollider2D EdgeCollider;

    private float CurrentRadius;

    private void Start()
    {
        CreateCircle();
    }

    //i colliders non si aggiornano in modalità editor
    //quindi un Collider2D/CircleCollider2D non sarebbe una soluzione valida
    private void Update () 
    {
        // The circle is rebuilt only outside play mode; during play a new Radius is ignored after
        // Start.
        if (!Application.isPlaying) 
            if (Radius != CurrentRadius) 
            { 
                //se il raggio è stato modificato, ricreare il cerchio
                CreateCircle();
            }
        
    }
    
    /// <summary>
    /// Builds NumPoints+1 points so the last one, at 360 degrees, repeats the first and closes the
    /// loop. With NumPoints 4 and Radius 1 the points are (1,0),(0,1),(-1,0),(0,-1),(1,0). A
    /// NumPoints of 0 gives NaN points.
    /// </summary>
    void CreateCircle()
    {
        //salvare il raggio in cache
        CurrentRadius = Radius;
 
        //ottenere il collider dal gameObject
        EdgeCollider = GetComponent<EdgeCollider2D>() as EdgeCollider2D;
     
        //creare una lista di punti per il collider
        Vector2[] points = new Vector2[NumPoints + 1];//quei +1 sono dovuti ad un difetto del collider
     
        //calcolare i punti del collider
        for (int i = 0; i <= NumPoints; i++)
        {
            //convertire il relativo punto del cerchio in radianti
            float ang = (360f / NumPoints) * i;
            ang = ang * Mathf.Deg2Rad;
           
            //trovare le coordinate del punto
            float x = Mathf.Cos(ang) * Radius;
            float y = Mathf.Sin(ang) * Radius;
         
            //salva il punto nella lista dei punti
            points[i] = new Vector2(x,y);
        }
     
        //impostare i punti nel collider
        EdgeCollider.points = points;
    }
}
