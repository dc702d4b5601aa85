/// <summary>
/// Eight values; casting to int gives Nero = 0 up to Petrolio = 7.
/// </summary>
public enum ColoreCavetto {
    Nero, Blu, Rosso, Verde, Bianco, Giallo, Viola, Petrolio
}
