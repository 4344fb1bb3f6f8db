/*
 * Exports the Immunization dialog as IImmunizationView; with NonShared, every import gets a fresh
 * window that DialogWindow centres on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IImmunizationView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ImmunizationView : DialogWindow, IImmunizationView
    {
        public ImmunizationView()
        {
            InitializeComponent();
        }
    }
}
