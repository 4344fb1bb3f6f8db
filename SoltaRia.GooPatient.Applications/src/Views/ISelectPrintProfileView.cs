using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that chooses the profile report layout.
    /// </summary>
    public interface ISelectPrintProfileView : IWindow
    {
    }
}
