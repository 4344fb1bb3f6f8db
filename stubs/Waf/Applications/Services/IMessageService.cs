// Replaces System.Waf.Applications.Services.IMessageService of the WPF Application Framework
// (WAF): messages and questions shown over an owner window.
namespace System.Waf.Applications.Services
{
    public interface IMessageService
    {
        void ShowMessage(object owner, string message);
        void ShowWarning(object owner, string message);
        void ShowError(object owner, string message);
        /// <summary>Yes is true, no is false, cancel is null.</summary>
        bool? ShowQuestion(object owner, string message);
        bool ShowYesNoQuestion(object owner, string message);
    }

    public static class MessageServiceExtensions
    {
        public static void ShowMessage(this IMessageService service, string message)
        {
            service.ShowMessage(null, message);
        }
    }
}
