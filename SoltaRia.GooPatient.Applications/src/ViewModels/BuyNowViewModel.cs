/*
 * Dialog view model that only hands its view to WindowViewModel and adds no properties or commands
 * of its own.
 */
using SoltaRia.GooPatient.Applications.Views;
using System.ComponentModel.Composition;
using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class BuyNowViewModel : WindowViewModel<IBuyNowView>
    {
        public BuyNowViewModel(IBuyNowView view)
            : base(view)
        {
        }
    }
}
