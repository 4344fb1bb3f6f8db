/*
 * Exports the Procedures list, a DataListView, as IProceduresView; with NonShared, every import
 * gets its own instance.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IProceduresView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProceduresView : DataListView, IProceduresView
    {
        public ProceduresView()
        {
            InitializeComponent();
        }
    }
}
