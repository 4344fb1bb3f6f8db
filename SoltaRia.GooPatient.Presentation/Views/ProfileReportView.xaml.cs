using System.ComponentModel.Composition;
using System.Windows.Controls;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Hosted by PrintView; its DataContext, the PrintViewModel, is inherited from there.
    /// </summary>
    [Export(typeof(IProfileReportView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProfileReportView : UserControl, IProfileReportView
    {
        public ProfileReportView()
        {
            InitializeComponent();
        }
    }
}
