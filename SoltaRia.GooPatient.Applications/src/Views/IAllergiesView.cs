using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// List of the profile's allergies.
    /// </summary>
    public interface IAllergiesView : IView
    {
    }
}
