/*
 * List view model for insurances; all list behavior comes from DataListViewModel, given the view
 * and the insurance sequence.
 */
using System.Collections.Generic;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class InsurancesViewModel : DataListViewModel<IInsurancesView, Insurance>
    {
        public InsurancesViewModel(IInsurancesView view, IEnumerable<Insurance> insurances)
            : base(view, insurances)
        {
        }
    }
}
