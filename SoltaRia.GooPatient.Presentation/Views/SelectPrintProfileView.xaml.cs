/*
 * Exports the dialog for choosing the profile to print as ISelectPrintProfileView; with NonShared,
 * every import gets a fresh window.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(ISelectPrintProfileView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectPrintProfileView : DialogWindow, ISelectPrintProfileView
    {
        public SelectPrintProfileView()
        {
            InitializeComponent();
        }
    }
}
