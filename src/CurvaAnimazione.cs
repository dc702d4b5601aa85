using UnityEngine;

/// <summary>
/// Every builder returns null, so callers receive no AnimationCurve from any of them.
/// </summary>
public static class CurvaAnimazione {
    public static AnimationCurve Lineare() {
        return null;
    }
    public static AnimationCurve LineareInversa() {
        return null;
    }
    public static AnimationCurve Smooth() {
        return null;
    }
    public static AnimationCurve Esponenziale() {
        return null;
    }
    public static AnimationCurve Logaritmica() {
        return null;
    }
    public static AnimationCurve LogaritmicaInversa() {
        return null;
    }
    public static AnimationCurve BackOut() {
        return null;
    }
		public static AnimationCurve BackIn() {
        return null;
    }
    public static AnimationCurve Pulse() {
        return null;
    }
		
    /// <summary>
    /// Meant to pick a builder by enum value; it returns null for every value.
    /// </summary>
    public static AnimationCurve TipoCurva(TipoCurvaAnimazione tipoCurva) {
	    return null;
    }
}
/// <summary>
/// Values match the builder method names one to one.
/// </summary>
public enum TipoCurvaAnimazione { Lineare, LineareInversa, Smooth, Esponenziale, Logaritmica, LogaritmicaInversa, BackOut, BackIn, Pulse }
