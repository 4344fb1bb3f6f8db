/*
 * Binds a procedures list view to a sequence of Procedure items. Selection and the commands come
 * from DataListViewModel.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
	public class ProceduresViewModel : DataListViewModel<IProceduresView,Procedure >
    {
        public ProceduresViewModel(IProceduresView view, IEnumerable<Procedure> procedures)
            : base(view, procedures)
        {
        }
    }
}
