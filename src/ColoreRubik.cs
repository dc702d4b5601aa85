/// <summary>
/// Six values; casting to int gives Giallo = 0 up to Arancione = 5.
/// </summary>
public enum ColoreRubik {
    Giallo, Bianco, Rosso, Blu, Verde, Arancione
}
