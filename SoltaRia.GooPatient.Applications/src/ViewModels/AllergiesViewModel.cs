/*
 * Shows a sequence of Allergie entities in an IAllergiesView, with all list behaviour inherited
 * from DataListViewModel; the constructor only hands the view and items to the base.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using System.Collections.Generic;
    using System.Waf.Applications;

    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;

    public class AllergiesViewModel : DataListViewModel<IAllergiesView,Allergie>
    {
        public AllergiesViewModel(IAllergiesView view, IEnumerable<Allergie> allergies)
            : base(view, allergies)
        {
        }
    }
}
