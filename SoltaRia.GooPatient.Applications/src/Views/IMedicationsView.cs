using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// List of the profile's medications.
    /// </summary>
    public interface IMedicationsView : IView
    {
    }
}
