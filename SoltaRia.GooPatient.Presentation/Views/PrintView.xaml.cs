/*
 * Prints the hosted report through the system print dialog.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Hosts the report view (PrintViewModel.Report), which inherits this DataContext, and prints it.
    /// </summary>
    [Export(typeof(IPrintView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PrintView : DialogWindow, IPrintView
    {
        public PrintView()
        {
            InitializeComponent();
        }

        private void OnPrint(object sender, RoutedEventArgs e)
        {
            // When the report's Content is not a Visual, for example null, the host control itself
            // is printed instead.
            var visual = report.Content as Visual ?? report;
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                // The window title becomes the print job's description.
                dialog.PrintVisual(visual, Title);
            }
        }
    }
}
