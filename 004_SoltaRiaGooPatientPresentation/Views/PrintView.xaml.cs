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
            // PrintViewModel's Journals and Tag are plain properties, set after the view model
            // became this DataContext: read the report's bindings again once shown.
            Loaded += (s, e) =>
            {
                var viewModel = DataContext;
                DataContext = null;
                DataContext = viewModel;
            };
        }

        private void OnPrint(object sender, RoutedEventArgs e)
        {
            var visual = report.Content as Visual ?? report;
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintVisual(visual, Title);
            }
        }
    }
}
