/*
 * Models a cubic Bezier curve whose four points are either set directly or read from four
 * Transforms. Aggiorna copies the Transforms' world positions into the point fields when
 * usaTransform is on. GetPosizione evaluates only those fields. Disegna samples the curve into a
 * LineRenderer, and when usaTransform is on it reads the Transforms itself in the frame of the
 * renderer's parent. The direction constructor builds a flight arc from the origin and records its
 * length and flat end offset.
 */
using UnityEngine;
using System;

[Serializable]
public class CurvaBezier {
    [Tooltip("Se attivato, le coordinate sono relative ai Transform assegnati, altrimenti alle coordinate locali\n\n(Imposta su true se devi creare le curve dendinamicamente all'interno dello script)")]
        public bool usaTransform;
    /// <summary>
    /// When usaTransform is on, Aggiorna overwrites these with the Transforms' world positions, so
    /// values typed here are replaced on its next call.
    /// </summary>
    [Space, EnableIf(ConditionName = "usaTransform", Negated = true)] public Vector3 puntoIniziale;
    [EnableIf(ConditionName = "usaTransform", Negated = true)] public Vector3 manigliaIniziale;
    [EnableIf(ConditionName = "usaTransform", Negated = true)] public Vector3 manigliaFinale;
    [EnableIf(ConditionName = "usaTransform", Negated = true)] public Vector3 puntoFinale;

    /// <summary>
    /// Read only when usaTransform is on, and then all four must be assigned before Aggiorna or
    /// Disegna runs, since each is dereferenced directly.
    /// </summary>
    [EnableIf(ConditionName = "usaTransform")] public Transform puntoInizialeTransform;
    [EnableIf(ConditionName = "usaTransform")] public Transform manigliaInizialeTransform;
    [EnableIf(ConditionName = "usaTransform")] public Transform manigliaFinaleTransform;
    [EnableIf(ConditionName = "usaTransform")] public Transform puntoFinaleTransform;

    /// <summary>
    /// Of a curve built from a direction: its length, and its end seen from above the table, relative
    /// to its start: x across the table, y along it toward the north (world z).
    /// </summary>
    [HideInInspector] public float lunghezza;
    [HideInInspector] public Vector2 destinazione;

    /// <summary>
    /// The four points, start to end.
    /// </summary>
    public System.Collections.Generic.List<Vector3> Vettori => new System.Collections.Generic.List<Vector3> { puntoIniziale, manigliaIniziale, manigliaFinale, puntoFinale };

    /// <summary>
    /// Leaves all four points, lunghezza and destinazione at zero.
    /// </summary>
    public CurvaBezier() { }

    /// <summary>
    /// A ball's flight from the origin, lunghezza along direzione across the table (world y is up),
    /// leaving along maniglia: both handles are raised by altezzaArco and the end is lowered by
    /// caduta, so the ball arcs up and comes down that far below the height it was struck at.
    /// </summary>
    public CurvaBezier(Vector3 maniglia, Vector3 direzione, float lunghezza, float altezzaArco = 0f, float caduta = 0f) {
        // Example: direzione (3, 5, 4) with lunghezza 10 drops y to give (3, 0, 4), normalizes it
        // to (0.6, 0, 0.8), so fine is (6, 0, 8) and destinazione is (6, 8); puntoIniziale is
        // never set, so the curve starts at the origin.
        this.lunghezza = lunghezza;
        Vector3 fine = new Vector3(direzione.x, 0f, direzione.z).normalized * lunghezza;
        destinazione = new Vector2(fine.x, fine.z);
        puntoFinale = fine + Vector3.down * caduta;
        manigliaIniziale = maniglia + Vector3.up * altezzaArco;
        manigliaFinale = fine + Vector3.up * altezzaArco;
    }

    /// <summary>
    /// Bernstein form, where percentuale 0 gives puntoIniziale and 1 gives puntoFinale; at 0.5 the
    /// weights are 0.125, 0.375, 0.375 and 0.125; values outside 0 to 1 are not clamped and
    /// extrapolate past the ends.
    /// </summary>
    public Vector3 GetPosizione(float percentuale) {
        float inversa = 1.0f - percentuale;
        return (puntoIniziale * (inversa * inversa * inversa)) + (manigliaIniziale * (3.0f * inversa * inversa * percentuale)) + (manigliaFinale * (3.0f * inversa * percentuale * percentuale)) + (puntoFinale * (percentuale * percentuale * percentuale));
    }

    /// <summary>
    /// Only stores the references; they take effect once usaTransform is on and Aggiorna or Disegna
    /// runs.
    /// </summary>
    public void AssegnaTransform(Transform puntoIniziale, Transform manigliaIniziale, Transform manigliaFinale, Transform puntoFinale) {
        this.puntoInizialeTransform = puntoIniziale;
        this.manigliaInizialeTransform = manigliaIniziale;
        this.manigliaFinaleTransform = manigliaFinale;
        this.puntoFinaleTransform = puntoFinale;
    }

    /// <summary>
    /// GetPosizione reads only the fields, so with Transforms this must run first for it to follow
    /// them.
    /// </summary>
    public void Aggiorna() {
        if(usaTransform) {
            puntoIniziale = puntoInizialeTransform.position;
            manigliaIniziale = manigliaInizialeTransform.position;
            manigliaFinale = manigliaFinaleTransform.position;
            puntoFinale = puntoFinaleTransform.position;
        }
    }

    public void Disegna(LineRenderer lineRenderer, int risoluzione = 30) {
        // Clamping keeps the step below finite and positive; zero would otherwise divide by zero.
        risoluzione = Mathf.Clamp(risoluzione, 1, 1000);
        Vector3 puntoIniziale = this.puntoIniziale;
        Vector3 manigliaIniziale = this.manigliaIniziale;
        Vector3 manigliaFinale = this.manigliaFinale;
        Vector3 puntoFinale = this.puntoFinale;

        // Converts into the parent's local space, or keeps world positions when there is no
        // parent; the fields themselves are left untouched.
        if(usaTransform) {
            Transform parent = lineRenderer.transform.parent;
            puntoIniziale = parent == null ? puntoInizialeTransform.position : parent.InverseTransformPoint(puntoInizialeTransform.position);
            manigliaIniziale = parent == null ? manigliaInizialeTransform.position : parent.InverseTransformPoint(manigliaInizialeTransform.position);
            manigliaFinale = parent == null ? manigliaFinaleTransform.position : parent.InverseTransformPoint(manigliaFinaleTransform.position);
            puntoFinale = parent == null ? puntoFinaleTransform.position : parent.InverseTransformPoint(puntoFinaleTransform.position);
        }

        // With risoluzione 30 there are 31 points spaced 1/30 apart; the last loop pass reaches
        // percentuale 1, landing on puntoFinale.
        float incremento = 1f / (float)risoluzione;
        lineRenderer.positionCount = risoluzione + 1;
        lineRenderer.SetPosition(0, puntoIniziale);

        Vector3 posizione;
        for(int i = 1; i <= risoluzione; i++) {
            float percentuale = (float)i * incremento;

            float inversa = 1.0f - percentuale;
            posizione = (puntoIniziale * (inversa * inversa * inversa)) + (manigliaIniziale * (3.0f * inversa * inversa * percentuale)) + (manigliaFinale * (3.0f * inversa * percentuale * percentuale)) + (puntoFinale * (percentuale * percentuale * percentuale));

            lineRenderer.SetPosition(i, posizione);
        }
    }
    public void Disegna(int risoluzione = 30, Color? colore = null) {
    }
}
