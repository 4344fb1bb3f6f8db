using System.ComponentModel.Composition;
using System.Windows;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Asks for a profile's password.
    /// </summary>
    [Export(typeof(IPasswordView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PasswordView : DialogWindow, IPasswordView
    {
        public PasswordView()
        {
            InitializeComponent();
        }

        public override void FocusFirstControl()
        {
            passwordBox.Focus();
        }

        /// <summary>
        /// OK is enabled only while the box holds a password, which no binding can tell.
        /// </summary>
        private void PasswordBoxPasswordChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as PasswordViewModel;
            if (viewModel != null) viewModel.Ok.RaiseCanExecuteChanged();
        }
    }
}
