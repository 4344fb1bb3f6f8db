using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one procedure.
    /// </summary>
    public interface IProcedureView : IWindow
    {
    }
}
