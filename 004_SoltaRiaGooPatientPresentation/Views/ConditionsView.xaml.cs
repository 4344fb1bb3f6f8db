using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IConditionsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ConditionsView : UserControl, IConditionsView
    {
        public ConditionsView()
        {
            InitializeComponent();
        }

        private ConditionsViewModel ViewModel => DataContext as ConditionsViewModel;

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
