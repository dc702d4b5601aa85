// Stand-in for the namespace of the web view package (xwebview) that MenuWebView imports under CALVENOR_WEBVIEW; it calls nothing of it, so the namespace holds one empty type, without which it would not be seen.
namespace xwebview
{
    internal static class Namespace
    {
    }
}
