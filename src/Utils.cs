/// <summary>
/// Another game's helpers, reached by the toys it lent.
/// </summary>
public static class Utils
{
    public static class Maths
    {
        /// <summary>
        /// Maps value from the range from1..to1 onto from2..to2, unclamped: Remap(0.5, 0, 1, 10, 20) is 15.
        /// </summary>
        public static double Remap(double value, double from1, double to1, double from2, double to2)
        {
            return from2 + (value - from1) * (to2 - from2) / (to1 - from1);
        }
    }
}
