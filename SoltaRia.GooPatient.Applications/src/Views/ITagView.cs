using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that edits one tag.
    /// </summary>
    public interface ITagView : IWindow
    {
    }
}
