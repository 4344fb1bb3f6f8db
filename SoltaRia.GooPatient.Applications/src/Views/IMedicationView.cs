using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one medication.
    /// </summary>
    public interface IMedicationView : IWindow
    {
    }
}
