/*
 * Deforms a spinning vase mesh through its blend shape weights and a set of touch colliders. Start
 * zeroes every weight and records the first collider's x scale as the reference for all later
 * clamping. Toccato and Lasciato only raise and lower a pressed flag, which speeds up the collider
 * container's spin. Premuto runs while a touch is held: it grows the current collider, moves and
 * scales the vase, nudges one blend shape entry, then pushes the whole array to the renderer.
 * Update relaxes these changes while tipoTocco is Fermo, and then clamps them through ClampaVaso.
 */
using UnityEngine;

public class Pottery : MonoBehaviour
{
    public Transform vaso, meshVaso, containerCollider;
    public float velocitaRotazione, scalaColliderIniziale, dampingDeformazione, modificatoreSuGiu, maxDeformazione, modificatoreShrink;

    public float colliderScala; //Collider dove toccarci e deformarci il vaso associato

    public SkinnedMeshRenderer mesh;
    /// <summary>
    /// Working copy of the weights, one entry per blend shape of the shared mesh, sized in Start;
    /// Update and ClampaVaso change only this array, so the renderer sees their changes only when
    /// Premuto next copies it over.
    /// </summary>
    public float[] blendShapes;

    public Transform[] colliders;        // Oggetti con collider associati
    public int indiceCollider = 0;       // Indice dell'oggetto corrente
    public int indiceBlendShape = 0;     // Indice della blendshape corrente
    /// <summary>
    /// Set by Toccato and cleared by Lasciato, whatever touch is passed; Update reads it to add
    /// extra container spin.
    /// </summary>
    public bool colliderPremuto;

    /// <summary>
    /// Starts as Fermo so the relaxation in Update runs from the first frame; only Premuto changes
    /// it afterwards.
    /// </summary>
    TipoTocco tipoTocco = TipoTocco.Fermo;
    int blendShapeCount;

    private void Start()
    {
        // The first collider is switched on only when a ControllerFase instance exists and its
        // phase is 0.
        if(ControllerFase.instance)
        if (ControllerFase.instance.fase == 0)
                                colliders[0].gameObject.SetActive(true);

        // Both fields are overwritten from colliders[0], so any Inspector value for
        // scalaColliderIniziale is replaced; ClampaVaso bounds the current collider's x and z
        // between 1 and 4 times it.
        colliderScala = colliders[0].localScale.x;
        scalaColliderIniziale = colliders[0].localScale.x;
        // Every loop over weights uses this count, so blendShapes and the mesh must keep the same
        // number of shapes.
        blendShapeCount = mesh.sharedMesh.blendShapeCount;

        blendShapes = new float[blendShapeCount];

        for (int i = 0; i < blendShapeCount; i++)

            mesh.SetBlendShapeWeight(i, 0);
    }
    private void Update()
    {
        if (tipoTocco == TipoTocco.Fermo)
            {
                // Per-frame decay on x and z only: with dampingDeformazione 2 and a 0.02 s frame,
                // each axis is multiplied by 0.96.
                colliders[indiceCollider].localScale = new Vector3(colliders[indiceCollider].localScale.x * (1 - (dampingDeformazione * Time.deltaTime)), colliders[indiceCollider].localScale.y, colliders[indiceCollider].localScale.z * (1 - (dampingDeformazione * Time.deltaTime)));

                // Vase height and scale move at half the damping rate, in the opposite direction
                // to Premuto, which raises the vase and shrinks it.
                vaso.position = new Vector3(
                    vaso.transform.position.x,
                    vaso.transform.position.y * (1 - ((dampingDeformazione / 2) * Time.deltaTime)),
                    vaso.transform.position.z
                );

                vaso.localScale = new Vector3(
                    vaso.localScale.x * (1 + ((dampingDeformazione / 2) * Time.deltaTime)),
                    vaso.localScale.y * (1 + ((dampingDeformazione / 2) * Time.deltaTime)),
                    vaso.localScale.z * (1 + ((dampingDeformazione / 2) * Time.deltaTime))
                );

                // Weights decay at a quarter of the damping rate: damping 2 and a 0.02 s frame
                // multiply each by 0.99.
                for (int i = 0; i < blendShapeCount; i++)

                    blendShapes[i] *= (1 - (dampingDeformazione / 4 * Time.deltaTime));
            }

        // Base container spin is twice the vase speed; while pressed, the extra turn below brings
        // it to six times.
        containerCollider.Rotate(0, velocitaRotazione * 2 * Time.deltaTime, 0);

        if (colliderPremuto)
            containerCollider.Rotate(0, velocitaRotazione * 4 * Time.deltaTime, 0);

        vaso.Rotate(0, velocitaRotazione * Time.deltaTime, 0);

        // Clamping after the relaxation and spin keeps weights and collider scale in range before
        // the next frame.
        ClampaVaso();

        
    }

    public void Toccato(Tocco tocco)
    {
        colliderPremuto = true;
    }
    public void Lasciato(Tocco tocco)
    {
        colliderPremuto = false;
    }
    /// <summary>
    /// Called repeatedly while held; each call advances indiceBlendShape by one and wraps to 0, so
    /// consecutive frames deform consecutive shapes. A finger moved up from where it pressed
    /// expands the clay, moved down shrinks it.
    /// </summary>
    public void Premuto(Tocco tocco) //Stile vaso
    {
        // Holds when the scale is above 3x and at most 4x the start.
        if (colliders[indiceCollider].localScale.x > (scalaColliderIniziale * 3) && colliders[indiceCollider].localScale.x <= (scalaColliderIniziale * 4))

            tipoTocco = TipoTocco.Fermo;

        else
        if (tocco.direzioneDaInizioTocco.y > 0 && blendShapes[indiceBlendShape] < maxDeformazione)
        {
            tipoTocco = TipoTocco.Expand;

            // Both the up and the down branch grow the collider by the same factor; only the sign
            // of the blend shape change differs between them.
            colliders[indiceCollider].localScale = new Vector3(colliders[indiceCollider].localScale.x * (1 + modificatoreSuGiu * Time.deltaTime), colliders[indiceCollider].localScale.y, colliders[indiceCollider].localScale.z * (1 + modificatoreSuGiu * Time.deltaTime));

            vaso.position = new Vector3(
                vaso.transform.position.x,
                vaso.transform.position.y* (1 + modificatoreSuGiu / 5 * Time.deltaTime),
                vaso.transform.position.z
            );

            vaso.localScale = new Vector3(
                vaso.localScale.x* (1 - modificatoreSuGiu / 5 * Time.deltaTime),
                vaso.localScale.y* (1 - modificatoreSuGiu / 5 * Time.deltaTime),
                vaso.localScale.z* (1 - modificatoreSuGiu / 5 * Time.deltaTime)
            );

            // Only the current shape changes this frame; its branch condition stops further growth
            // once it reaches maxDeformazione.
            blendShapes[indiceBlendShape] += modificatoreShrink * Time.deltaTime;

            // Cycles through the shapes: with 4 shapes the index goes 0, 1, 2, 3, 0.
            indiceBlendShape = indiceBlendShape < (blendShapeCount - 1) ? indiceBlendShape + 1 : 0;
        }
        else

        if (tocco.direzioneDaInizioTocco.y < 0 && blendShapes[indiceBlendShape] > 0f)
        {
            tipoTocco = TipoTocco.Shrink;

            colliders[indiceCollider].localScale = new Vector3(colliders[indiceCollider].localScale.x * (1 + modificatoreSuGiu * Time.deltaTime), colliders[indiceCollider].localScale.y, colliders[indiceCollider].localScale.z * (1 + modificatoreSuGiu * Time.deltaTime));

            vaso.position = new Vector3(
                vaso.transform.position.x,
                vaso.transform.position.y * (1 + modificatoreSuGiu / 5 * Time.deltaTime),
                vaso.transform.position.z
            );

            vaso.localScale = new Vector3(
                vaso.localScale.x * (1 - modificatoreSuGiu / 5 * Time.deltaTime),
                vaso.localScale.y * (1 - modificatoreSuGiu / 5 * Time.deltaTime),
                vaso.localScale.z * (1 - modificatoreSuGiu / 5 * Time.deltaTime)
            );

            // Can dip below zero for one frame; ClampaVaso in the next Update brings it back to 0.
            blendShapes[indiceBlendShape] -= modificatoreShrink * Time.deltaTime;

            indiceBlendShape = indiceBlendShape < (blendShapeCount - 1) ? indiceBlendShape + 1 : 0;
        }

        // Runs even when no branch applied, for instance with no vertical movement, so it also
        // shows the decay that Update has applied to the array.
        for (int i = 0; i < blendShapeCount; i++)

            mesh.SetBlendShapeWeight(i, blendShapes[i]);
    }

    
    private void ClampaVaso()
    {
        // Bounds every weight to the range from 0 to maxDeformazione.
        for (int i = 0; i < blendShapeCount; i++)
        {
            if (blendShapes[i] > maxDeformazione)

                blendShapes[i] = maxDeformazione;

            if (blendShapes[i] < 0)

                blendShapes[i] = 0;
        }

        // Only the current collider is clamped, by its x scale; the y it gets comes from
        // colliders[0].
        if (colliders[indiceCollider].localScale.x < scalaColliderIniziale)

            colliders[indiceCollider].localScale = new Vector3(scalaColliderIniziale, colliders[0].localScale.y, scalaColliderIniziale);

        else

        if (colliders[indiceCollider].localScale.x > scalaColliderIniziale * 4)

            colliders[indiceCollider].localScale = new Vector3(scalaColliderIniziale * 4, colliders[0].localScale.y, scalaColliderIniziale * 4);
    }

    /// <summary>
    /// Fermo lets Update relax the vase; Expand and Shrink, set by Premuto, stop that relaxation
    /// until Premuto sets Fermo again.
    /// </summary>
    public enum TipoTocco
    {
        Fermo = 0,
        Shrink = 1,
        Expand = 2
    }
}
