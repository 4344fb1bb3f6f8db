using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that picks a tag to insert into a journal record.
    /// </summary>
    public interface IInsertTagView : IWindow
    {
    }
}
