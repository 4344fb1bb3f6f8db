using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Password dialog; its OK command takes the password box as parameter.
    /// </summary>
    public interface IPasswordView : IWindow
    {
    }
}
