/*
 * Exports the Insurance dialog as IInsuranceView; with NonShared, every import gets a fresh window
 * that DialogWindow centres on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IInsuranceView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class InsuranceView : DialogWindow, IInsuranceView
    {
        public InsuranceView()
        {
            InitializeComponent();
        }
    }
}
