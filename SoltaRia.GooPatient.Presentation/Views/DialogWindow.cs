using System.Windows;
using System.Windows.Input;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Base of the modal views (IWindow): opens over the given owner and focuses its first input
    /// when shown. Close() is Window's. A Cancel button with IsCancel closes it with no code.
    /// </summary>
    public class DialogWindow : Window
    {
        public DialogWindow()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Loaded += (s, e) => FocusFirstControl();
        }

        public virtual void FocusFirstControl()
        {
            MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }
    }
}
