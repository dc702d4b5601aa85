/*
 * Gives the app's version string, as Unity's Application.version reports it.
 */
using UnityEngine;

namespace CalveNor.Shared.Core
{
    internal static class VersionUtils
    {
        internal static string GetApplicationVersion => Application.version;
    }
}
