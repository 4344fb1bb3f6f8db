/*
 * Edits one Emergency entry in a window. Name reads and writes straight through to the wrapped
 * Emergency, and the Ok command is enabled only while that name is non-empty.
 */
using System;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Resources;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class EmergencyViewModel : WindowViewModel<IEmergencyView>
    {
        public Emergency Emergency { get;  set; }

        public EmergencyViewModel(IEmergencyView view, Emergency emergency) : base(view)
        {
            Emergency = emergency;
        }

        public string Name
        {
            get { return Emergency.Name; }
            // Raising CanExecuteChanged makes Ok re-check CanOk after each edit of the name.
            set { Emergency.Name = value; RaisePropertyChanged("Name"); Ok.RaiseCanExecuteChanged(); }
        }

        public override bool CanOk()
        {
            return !String.IsNullOrEmpty(Emergency.Name); 
        }
    }
}
