/*
 * Exports the Medications list, a DataListView, as IMedicationsView; with NonShared, every import
 * gets its own instance.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IMedicationsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MedicationsView : DataListView, IMedicationsView
    {
        public MedicationsView()
        {
            InitializeComponent();
        }
    }
}
