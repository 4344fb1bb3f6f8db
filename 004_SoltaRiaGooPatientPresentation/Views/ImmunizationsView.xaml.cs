using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IImmunizationsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ImmunizationsView : UserControl, IImmunizationsView
    {
        public ImmunizationsView()
        {
            InitializeComponent();
        }

        private ImmunizationsViewModel ViewModel => DataContext as ImmunizationsViewModel;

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
