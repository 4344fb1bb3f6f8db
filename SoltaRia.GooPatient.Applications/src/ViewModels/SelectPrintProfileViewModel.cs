/*
 * Dialog view model with one choice, IsProfileHealthReport, which is stored as the inverse of the
 * IsCardReport application setting.
 */
using SoltaRia.GooPatient.Applications.Views;
using System.ComponentModel.Composition;
using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class SelectPrintProfileViewModel : WindowViewModel<ISelectPrintProfileView>
    {
        public SelectPrintProfileViewModel(ISelectPrintProfileView view)
            : base(view)
        {
        }

        public bool IsProfileHealthReport
        {
            get { return !Properties.Settings.Default.IsCardReport; }
            // Setting true stores false in IsCardReport, and the reverse. The setting is changed
            // in memory only, because nothing here saves it.
            set { Properties.Settings.Default.IsCardReport = !value; }
        }
    }
}
