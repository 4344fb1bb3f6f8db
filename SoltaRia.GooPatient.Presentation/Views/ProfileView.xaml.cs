using System.ComponentModel.Composition;
using System.Windows;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IProfileView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProfileView : DialogWindow, IProfileView
    {
        public ProfileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tells ProfileViewModel's OK that the password was edited (it reads the box's Tag).
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            passwordBox.Tag = true;
        }
    }
}
