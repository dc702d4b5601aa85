/// <summary>
/// Two values; casting to int gives RightToLeft = 0 and LeftToRight = 1.
/// </summary>
public enum FlipMode {
    RightToLeft,
    LeftToRight
}
