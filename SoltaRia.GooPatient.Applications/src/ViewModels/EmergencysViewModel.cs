/*
 * Lists a profile's emergency entries by handing the view and the entries to the DataListViewModel
 * base, adding nothing else.
 */
using System.Collections.Generic;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class EmergencysViewModel : DataListViewModel<IEmergencysView, Emergency>
    {
        public EmergencysViewModel(IEmergencysView view, IEnumerable<Emergency> emergencys)
            : base(view, emergencys)
        {
        }
    }
}
