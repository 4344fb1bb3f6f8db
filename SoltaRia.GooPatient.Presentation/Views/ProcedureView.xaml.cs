/*
 * Exports the Procedure dialog as IProcedureView; with NonShared, every import gets a fresh window
 * that DialogWindow centres on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IProcedureView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProcedureView : DialogWindow, IProcedureView
    {
        public ProcedureView()
        {
            InitializeComponent();
        }
    }
}
