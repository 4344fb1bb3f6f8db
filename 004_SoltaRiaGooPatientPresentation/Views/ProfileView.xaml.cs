using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
            // ProfileViewModel's seven tab views are plain properties, set by ProfileController
            // after the view model became this DataContext: read them again once shown.
            Loaded += (s, e) =>
            {
                foreach (TabItem tab in tabs.Items)
                {
                    BindingOperations.GetBindingExpression(tab, ContentProperty)?.UpdateTarget();
                }
            };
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
