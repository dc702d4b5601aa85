using UnityEngine;

/// <summary>
/// Values 0 to 3 are planar and Back and Front add depth.
/// </summary>
public enum Direzione {
    //@note: Due dimensioni
    Up,
    Down,
    Left,
    Right,
    //@note: Tre Dimensioni
    Back,
    Front,
    //@note: Pop-it
    Neutro
}

/// <summary>
/// Compass order clockwise from Nord, so index times 45 gives degrees, e.g. Est = 2 gives 90.
/// </summary>
public enum Direzione2D {
    Nord,
    NordEst,
    Est,
    SudEst,
    Sud,
    SudOvest,
    Ovest,
    NordOvest,
}
