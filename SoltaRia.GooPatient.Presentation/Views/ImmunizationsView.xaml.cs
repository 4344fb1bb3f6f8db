/*
 * Exports the Immunizations list, a DataListView, as IImmunizationsView; with NonShared, every
 * import gets its own, separate instance.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IImmunizationsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ImmunizationsView : DataListView, IImmunizationsView
    {
        public ImmunizationsView()
        {
            InitializeComponent();
        }
    }
}
