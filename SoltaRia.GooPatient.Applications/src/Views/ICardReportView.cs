using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Profile report in card layout.
    /// </summary>
    public interface ICardReportView : IReportView
    {
    }
}
