/*
 * Dialog view model for editing one Medication. Name reads and writes the medication directly, and
 * each write re-queries the Ok command, so the dialog can be confirmed only while the name is not
 * empty.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class MedicationViewModel : WindowViewModel<IMedicationView>
    {
        public MedicationViewModel(IMedicationView view, Medication medication)
            : base(view)
        {
            this.Medication = medication;
        }

        public Medication Medication { get; set; }

        public string Name
        {
            get { return this.Medication.Name; }
            set
            {
                this.Medication.Name = value;
                RaisePropertyChanged("Name");
                Ok.RaiseCanExecuteChanged();
            }
        }

        public override bool CanOk()
        {
            // A null or empty name disables Ok, but a name made only of spaces still passes.
            return !string.IsNullOrEmpty(this.Medication.Name);
        }
    }
}
