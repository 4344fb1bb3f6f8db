// Replaces System.Waf.Presentation.Services.MessageService of the WPF Application Framework
// (WAF): IMessageService shown as WPF message boxes over the owner window.
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;

namespace System.Waf.Presentation.Services
{
    [Export(typeof(IMessageService))]
    public class MessageService : IMessageService
    {
        public void ShowMessage(object owner, string message)
        {
            Show(owner, message, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public void ShowWarning(object owner, string message)
        {
            Show(owner, message, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public void ShowError(object owner, string message)
        {
            Show(owner, message, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public bool? ShowQuestion(object owner, string message)
        {
            switch (Show(owner, message, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes: return true;
                case MessageBoxResult.No: return false;
                default: return null;
            }
        }

        public bool ShowYesNoQuestion(object owner, string message)
        {
            return Show(owner, message, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        private static MessageBoxResult Show(object owner, string message, MessageBoxButton button, MessageBoxImage image)
        {
            var window = owner as Window;
            return window != null
                ? MessageBox.Show(window, message, ApplicationInfo.ProductName, button, image)
                : MessageBox.Show(message, ApplicationInfo.ProductName, button, image);
        }
    }
}
