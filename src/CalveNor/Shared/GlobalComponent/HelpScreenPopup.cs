using CalveNor.Shared.Views;

namespace CalveNor.Shared.GlobalComponent
{
    /// <summary>
    /// The help screen's popup; IsThereOpen is true from its opening until its close has finished.
    /// </summary>
    internal class HelpScreenPopup : PopupView
    {
        internal static bool IsThereOpen { get; private set; }

        internal override void OnOpen()
        {
            base.OnOpen();
            IsThereOpen = true;
        }

        internal override void OnCloseFinished()
        {
            base.OnCloseFinished();
            IsThereOpen = false;
        }
    }
}
