using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Print preview dialog; it hosts a report view and prints it.
    /// </summary>
    public interface IPrintView : IWindow
    {
    }
}
