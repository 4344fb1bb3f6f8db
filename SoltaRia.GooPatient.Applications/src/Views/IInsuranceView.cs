using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one insurance.
    /// </summary>
    public interface IInsuranceView : IWindow
    {
    }
}
