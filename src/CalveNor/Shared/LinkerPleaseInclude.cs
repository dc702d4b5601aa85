using System.Net;

namespace CalveNor.Shared
{
    /// <summary>
    /// This is just a wrapper class around the linker prevention references of CalveNor.Shared classes that are
    /// required by the app but are not referenced directly: they cannot be used directly from the game
    /// code because the game assemblies have to be AOT precompiled.
    /// </summary>
    public class LinkerPleaseInclude
    {
        /// <summary>
        /// The static constructor references these WebClient event results so the linker keeps
        /// them. No request is started, so the handlers never run.
        /// </summary>
        static LinkerPleaseInclude()
        {
            object _;
            new WebClient().UploadValuesCompleted += (sender, eventArgs) => _ = eventArgs.Result;
            new WebClient().OpenReadCompleted += (sender, eventArgs) => _ = eventArgs.Result;
        }
    }
}
