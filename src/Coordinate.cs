/// <summary>
/// Two values; casting to int gives Local = 0 and World = 1.
/// </summary>
public enum Coordinate {
    Local, World
}
