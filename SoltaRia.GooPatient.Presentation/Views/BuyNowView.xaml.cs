/*
 * Exports the BuyNow dialog as IBuyNowView; with NonShared, every import gets a fresh, fixed-size
 * window centred on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IBuyNowView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BuyNowView : DialogWindow, IBuyNowView
    {
        public BuyNowView()
        {
            InitializeComponent();
        }
    }
}
