using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that offers the purchase.
    /// </summary>
    public interface IBuyNowView : IWindow
    {
    }
}
