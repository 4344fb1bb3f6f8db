using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IProceduresView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProceduresView : UserControl, IProceduresView
    {
        public ProceduresView()
        {
            InitializeComponent();
        }

        private ProceduresViewModel ViewModel => DataContext as ProceduresViewModel;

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
