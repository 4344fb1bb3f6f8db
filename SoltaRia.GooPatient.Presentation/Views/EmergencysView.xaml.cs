/*
 * Exports the Emergencys list, a DataListView, as IEmergencysView; with NonShared, every import
 * gets its own instance.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IEmergencysView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EmergencysView : DataListView, IEmergencysView
    {
        public EmergencysView()
        {
            InitializeComponent();
        }
    }
}
