/*
 * Window view contract: focus the first control, show as a dialog under an untyped owner, close.
 */
using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    public interface IWindow : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
