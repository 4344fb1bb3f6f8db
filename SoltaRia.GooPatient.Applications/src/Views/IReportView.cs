using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// A printable report hosted by the print view.
    /// </summary>
    public interface IReportView : IView
    {
    }
}
