/*
 * Binds a medications list view to a sequence of Medication items. Selection and the commands come
 * from DataListViewModel.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
	public class MedicationsViewModel : DataListViewModel<IMedicationsView,Medication >
    {
        public MedicationsViewModel(IMedicationsView view, IEnumerable<Medication> medications)
            : base(view, medications)
        {
        }
    }
}
