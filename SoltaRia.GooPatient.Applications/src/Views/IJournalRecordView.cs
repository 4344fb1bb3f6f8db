/*
 * Journal record window contract; as an IWindow it also has focus, dialog and close members.
 */
using System;using System.Waf.Applications;using System.Runtime.CompilerServices;

namespace SoltaRia.GooPatient.Applications.Views
{
    public interface IJournalRecordView:IWindow
    {

        void InsertTag (string tagtext);
    }
}
