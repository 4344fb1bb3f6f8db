/*
 * Exports the Emergency dialog as IEmergencyView; with NonShared, every import gets a fresh window
 * that DialogWindow centres on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IEmergencyView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EmergencyView : DialogWindow, IEmergencyView
    {
        public EmergencyView()
        {
            InitializeComponent();
        }
    }
}
