/*
 * Wraps one Allergie entity for an editing window. Edits to Name go straight to the entity, and OK
 * is enabled only while that name is non-empty.
 */
using System.Waf.Applications;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Applications.Views;


namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class AllergieViewModel : WindowViewModel<IAllergieView>
    {
        public AllergieViewModel(IAllergieView view, Allergie allergie)
            : base(view)
        {
            this.Allergie = allergie;
        }

        public Allergie Allergie { get; set; }

        public string Name
        {
            get { return Allergie.Name; }
            set
            {
                Allergie.Name = value;
                RaisePropertyChanged("Name");
                // Re-queries CanOk so the OK button turns on or off as soon as the name changes.
                Ok.RaiseCanExecuteChanged();
            }
        }

        public override bool CanOk()
        {
            return !string.IsNullOrEmpty(Allergie.Name);
        }

    }
}
