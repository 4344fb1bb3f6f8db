/*
 * Binds an immunizations list view to a sequence of Immunization records, passing both straight to
 * the DataListViewModel base with no behaviour of its own.
 */
using System.Collections.Generic;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class ImmunizationsViewModel : DataListViewModel<IImmunizationsView, Immunization>
    {
        public ImmunizationsViewModel(IImmunizationsView view, IEnumerable<Immunization> immunizations)
            : base(view, immunizations)
        {
        }
    }
}
