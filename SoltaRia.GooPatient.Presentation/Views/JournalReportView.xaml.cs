using System.ComponentModel.Composition;
using System.Windows.Controls;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Hosted by PrintView; its DataContext, the PrintViewModel, is inherited from there.
    /// </summary>
    [Export(typeof(IJournalReportView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class JournalReportView : UserControl, IJournalReportView
    {
        public JournalReportView()
        {
            InitializeComponent();
        }
    }
}
