/// <summary>
/// Three values; casting to int gives Tonalita = 0, Saturazione = 1, Valore = 2.
/// </summary>
public enum ComponenteColore {
    Tonalita, Saturazione, Valore
}
