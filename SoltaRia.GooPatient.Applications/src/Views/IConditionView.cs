using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one condition.
    /// </summary>
    public interface IConditionView : IWindow
    {
    }
}
