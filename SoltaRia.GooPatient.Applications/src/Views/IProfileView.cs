/*
 * Repeats IWindow's three members but derives from IView directly, so it cannot be assigned to
 * IWindow.
 */
using System;using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.Views
{
    public interface IProfileView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
