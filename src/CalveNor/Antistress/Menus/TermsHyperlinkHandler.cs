/*
 * Handles clicked hyperlink IDs: only "this_file_path" does anything, navigating to
 * NavigationDestination.None, and every other ID is ignored.
 */
using CalveNor.Shared.Views;
using UnityEngine;

namespace CalveNor.Antistress.Menus
{
    internal class TermsHyperlinkHandler : AbstractHyperlinkHandler
    {
        internal override void OnLinkIDClick(string linkID)
        {
            switch (linkID)
            {
                case "this_file_path":
                    NavigationManager.Go(NavigationDestination.None);
                    break;
            }
        }
    }
}
