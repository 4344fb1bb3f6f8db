/*
 * Exports the Allergie dialog as IAllergieView; with NonShared, every import gets a fresh window
 * that DialogWindow centres on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IAllergieView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AllergieView : DialogWindow, IAllergieView
    {
        public AllergieView()
        {
            InitializeComponent();
        }
    }
}
