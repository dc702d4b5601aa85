/*
 * Gives the current UTC time through one static property for callers.
 */
using System;

namespace CalveNor.Shared.Core
{
    internal static class TimeManager
    {
        internal static DateTime utcNow => DateTime.UtcNow;
    }
}
