/*
 * Exported list view model showing a sequence of Condition entities in an IConditionsView; all of
 * its behaviour is inherited from DataListViewModel.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;

    [Export]
    public class ConditionsViewModel : DataListViewModel<IConditionsView,Condition>
    {
        public ConditionsViewModel(IConditionsView view, IEnumerable<Condition> conditions)
            : base(view, conditions)
        {
        }
    }
}
