/// <summary>
/// Two values; casting to int gives Dimensione2D = 0 and Dimensione3D = 1.
/// </summary>
public enum Dimensioni {
    Dimensione2D,
    Dimensione3D
}
