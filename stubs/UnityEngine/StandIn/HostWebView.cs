// The host's side of the web view stand-in (stubs/WebView): what a test may read of it.
using System.Collections.Generic;

namespace StandIn
{
    public static partial class Host
    {
        /// Every address a WebViewObject was told to load since the last Reset, in order.
        public static IReadOnlyList<string> WebViewUrls => WebViewObject.loadedUrls;
    }
}
