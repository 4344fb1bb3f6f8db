using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one emergency.
    /// </summary>
    public interface IEmergencyView : IWindow
    {
    }
}
