/*
 * A DataGrid that marks mouse-down events as handled, so they stop bubbling past it, and creates
 * ADataGridRow containers for its items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SoltaRia.Controls
{
    public class ADataGrid : DataGrid
    {
        public ADataGrid()
        {
            // The true argument makes the handler run even when a child has already handled the
            // event.
            this.AddHandler( MouseDownEvent, new MouseButtonEventHandler( ADataGrid_MouseDown ), true );
        }

        private void ADataGrid_MouseDown( object sender, MouseButtonEventArgs e )
        {
            e.Handled = true;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ADataGridRow();
        }
    }
}
