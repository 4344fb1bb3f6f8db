using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IInsurancesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class InsurancesView : UserControl, IInsurancesView
    {
        public InsurancesView()
        {
            InitializeComponent();
        }

        private InsurancesViewModel ViewModel => DataContext as InsurancesViewModel;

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
