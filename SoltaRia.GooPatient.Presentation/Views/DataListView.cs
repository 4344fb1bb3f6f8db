/*
 * Finds the view model's members by name through reflection, so any DataContext with a matching
 * SelectedItems list or Edit command works; without them, both handlers do nothing.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Base of the seven list views: the grid's selection is copied into the view model's
    /// SelectedItems, and a double-click on a row runs Edit.
    /// </summary>
    public class DataListView : UserControl
    {
        private object ViewModelMember(string name)
        {
            return DataContext?.GetType().GetProperty(name)?.GetValue(DataContext);
        }

        protected void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItems = ViewModelMember("SelectedItems") as IList;
            // SelectionChanged bubbles up from selectors inside cells, so only the grid's own
            // changes are copied.
            if (selectedItems == null || !(e.OriginalSource is DataGrid)) return;
            foreach (var item in e.RemovedItems) selectedItems.Remove(item);
            foreach (var item in e.AddedItems)
            {
                // Contains keeps an item from being listed twice.
                if (!selectedItems.Contains(item)) selectedItems.Add(item);
            }
        }

        protected void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var edit = ViewModelMember("Edit") as ICommand;
            // Only a click inside a DataGridRow counts; headers, scroll bars and empty space do
            // not run Edit.
            if (edit != null && ItemsControl.ContainerFromElement((DataGrid)sender, e.OriginalSource as DependencyObject) is DataGridRow
                && edit.CanExecute(null))
            {
                edit.Execute(null);
            }
        }
    }
}
