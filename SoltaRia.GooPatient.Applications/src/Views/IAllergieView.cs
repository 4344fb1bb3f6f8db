using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one allergie.
    /// </summary>
    public interface IAllergieView : IWindow
    {
    }
}
