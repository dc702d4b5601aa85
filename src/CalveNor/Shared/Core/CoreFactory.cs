using CalveNor.Shared.Models;

namespace CalveNor.Shared.Core
{
    /// <summary>
    /// Gives the shared container of singletons.
    /// </summary>
    internal static class CoreFactory
    {
        internal static Container Common => Container.instance;
    }
}
