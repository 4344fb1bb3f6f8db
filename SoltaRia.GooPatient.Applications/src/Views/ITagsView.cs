using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Tags pane of the journal, laying out the profile's tags.
    /// </summary>
    public interface ITagsView : IView
    {
    }
}
