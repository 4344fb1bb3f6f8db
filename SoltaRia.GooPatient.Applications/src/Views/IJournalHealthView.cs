/*
 * View contract that extends the framework's IView with a single SaveState operation.
 */
using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    public interface IJournalHealthView:IView
    {
        void SaveState ();
    }
}
