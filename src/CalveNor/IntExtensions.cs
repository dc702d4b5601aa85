namespace CalveNor
{
    internal static class IntExtensions
    {
        /// <summary>
        /// The number with at least two digits, e.g. 3 gives "03".
        /// </summary>
        internal static string TwoCharacterNumberString(this int value) => value.ToString("00");
    }
}
