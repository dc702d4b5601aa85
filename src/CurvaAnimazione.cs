using UnityEngine;

/// <summary>
/// Builders of the game's standard easing curves, each running over time 0 to 1.
/// </summary>
public static class CurvaAnimazione {
    public static AnimationCurve Lineare() {
        return AnimationCurve.Linear(0, 0, 1, 1);
    }
    public static AnimationCurve LineareInversa() {
        return AnimationCurve.Linear(0, 1, 1, 0);
    }
    public static AnimationCurve Smooth() {
        return AnimationCurve.EaseInOut(0, 0, 1, 1);
    }
    /// <summary>Starts flat and ends steep.</summary>
    public static AnimationCurve Esponenziale() {
        return new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 2));
    }
    /// <summary>Starts steep and ends flat.</summary>
    public static AnimationCurve Logaritmica() {
        return new AnimationCurve(new Keyframe(0, 0, 2, 2), new Keyframe(1, 1, 0, 0));
    }
    public static AnimationCurve LogaritmicaInversa() {
        return new AnimationCurve(new Keyframe(0, 1, -2, -2), new Keyframe(1, 0, 0, 0));
    }
    /// <summary>Overshoots to 1.1 at 0.7 and settles back on 1.</summary>
    public static AnimationCurve BackOut() {
        return new AnimationCurve(new Keyframe(0, 0, 3, 3), new Keyframe(0.7f, 1.1f, 0, 0), new Keyframe(1, 1, 0, 0));
    }
    /// <summary>Pulls back to -0.1 at 0.3 before rising to 1.</summary>
    public static AnimationCurve BackIn() {
        return new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.3f, -0.1f, 0, 0), new Keyframe(1, 1, 3, 3));
    }
    /// <summary>Rises to 1 at the middle and falls back to 0.</summary>
    public static AnimationCurve Pulse() {
        return new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
    }
		
    /// <summary>
    /// Picks the builder named like the enum value.
    /// </summary>
    public static AnimationCurve TipoCurva(TipoCurvaAnimazione tipoCurva) {
	    switch (tipoCurva) {
		    case TipoCurvaAnimazione.LineareInversa: return LineareInversa();
		    case TipoCurvaAnimazione.Smooth: return Smooth();
		    case TipoCurvaAnimazione.Esponenziale: return Esponenziale();
		    case TipoCurvaAnimazione.Logaritmica: return Logaritmica();
		    case TipoCurvaAnimazione.LogaritmicaInversa: return LogaritmicaInversa();
		    case TipoCurvaAnimazione.BackOut: return BackOut();
		    case TipoCurvaAnimazione.BackIn: return BackIn();
		    case TipoCurvaAnimazione.Pulse: return Pulse();
		    default: return Lineare();
	    }
    }
}
/// <summary>
/// Values match the builder method names one to one.
/// </summary>
public enum TipoCurvaAnimazione { Lineare, LineareInversa, Smooth, Esponenziale, Logaritmica, LogaritmicaInversa, BackOut, BackIn, Pulse }
