/// <summary>
/// Casting to int gives X = 0, Y = 1, Z = 2; nessuno (no axis) is 3.
/// </summary>
public enum Asse {
    X, Y ,Z, nessuno
}
