using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one immunization.
    /// </summary>
    public interface IImmunizationView : IWindow
    {
    }
}
