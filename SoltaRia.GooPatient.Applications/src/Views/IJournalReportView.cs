using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Report of the journal records.
    /// </summary>
    public interface IJournalReportView : IReportView
    {
    }
}
