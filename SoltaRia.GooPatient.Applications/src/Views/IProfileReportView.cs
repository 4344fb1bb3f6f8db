using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Full profile health report.
    /// </summary>
    public interface IProfileReportView : IReportView
    {
    }
}
