using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IEmergencysView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EmergencysView : UserControl, IEmergencysView
    {
        public EmergencysView()
        {
            InitializeComponent();
        }

        private EmergencysViewModel ViewModel => DataContext as EmergencysViewModel;

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataListView.SyncSelectedItems(ViewModel?.SelectedItems, e);
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataListView.ExecuteOnRow(ViewModel?.Edit, grid, e);
        }
    }
}
