/*
 * Extension helpers: a null-or-empty string test and a plain long-to-int cast.
 */
namespace CalveNor.Shared.Core
{
    internal static class ValueExtensions
    {
        internal static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        internal static int ToInt32(this long value) => (int)value;
    }
}
