/*
 * A DataGridRow that overrides left-button down, left-button up and general mouse-down with empty
 * bodies, so the base DataGridRow handling of these presses never runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace SoltaRia.Controls
{
    public class ADataGridRow : DataGridRow
    {
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
        }
    }
}
