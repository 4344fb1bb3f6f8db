using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// One profile's journal: the records, their files and the tags pane.
    /// </summary>
    [Export(typeof(IJournalHealthView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class JournalHealthView : UserControl, IJournalHealthView
    {
        public JournalHealthView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes the tags column's width back to the profile before the view goes away.
        /// </summary>
        public void SaveState()
        {
            var widthBinding = BindingOperations.GetBindingExpression(tagsColumn, ColumnDefinition.WidthProperty);
            if (widthBinding != null) widthBinding.UpdateSource();
        }

        /// <summary>
        /// The view model's SelectedItems follows the grid's multi-selection.
        /// </summary>
        private void JournalsGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewModel = DataContext as JournalHealthViewModel;
            if (viewModel == null || e.OriginalSource != journalsGrid) return;

            viewModel.SelectedItems.Clear();
            foreach (Journal journal in journalsGrid.SelectedItems.OfType<Journal>())
                viewModel.SelectedItems.Add(journal);
        }
    }
}
