/*
 * Exports the Medication dialog as IMedicationView; with NonShared, every import gets a fresh
 * window that DialogWindow centres on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IMedicationView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MedicationView : DialogWindow, IMedicationView
    {
        public MedicationView()
        {
            InitializeComponent();
        }
    }
}
