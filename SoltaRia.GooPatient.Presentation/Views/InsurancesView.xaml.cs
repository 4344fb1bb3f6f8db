/*
 * Exports the Insurances list, a DataListView, as IInsurancesView; with NonShared, every import
 * gets its own instance.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IInsurancesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class InsurancesView : DataListView, IInsurancesView
    {
        public InsurancesView()
        {
            InitializeComponent();
        }
    }
}
