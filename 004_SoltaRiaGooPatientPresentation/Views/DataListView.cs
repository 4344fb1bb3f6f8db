using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// What the seven list views share: the grid's selection copied into the view model's
    /// SelectedItems, and a double-click on a row running Edit.
    /// </summary>
    internal static class DataListView
    {
        public static void SyncSelectedItems(IList selectedItems, SelectionChangedEventArgs e)
        {
            if (selectedItems == null || !(e.OriginalSource is DataGrid)) return;
            foreach (var item in e.RemovedItems) selectedItems.Remove(item);
            foreach (var item in e.AddedItems)
            {
                if (!selectedItems.Contains(item)) selectedItems.Add(item);
            }
        }

        public static void ExecuteOnRow(ICommand command, DataGrid grid, MouseButtonEventArgs e)
        {
            if (command != null && ItemsControl.ContainerFromElement(grid, e.OriginalSource as DependencyObject) is DataGridRow
                && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
