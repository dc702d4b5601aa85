/*
 * One shared instance holds the current build flavour, starting at Normale.
 */
namespace CalveNor.Shared.Core
{
    internal class BuildFlavorManager
    {
        internal static BuildFlavorManager instance { get; } = new BuildFlavorManager();

        internal TipoBuild currentFlavor = TipoBuild.Normale;
    }
}
