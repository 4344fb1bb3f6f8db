/*
 * Dialog view model for editing one Procedure. Name writes straight through to the entity, and OK
 * is enabled only while the name is non-empty, so every name change re-evaluates the OK command.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;

    public class ProcedureViewModel : WindowViewModel<IProcedureView>
    {
        public ProcedureViewModel(IProcedureView view, Procedure procedure)
            : base(view)
        {
            Procedure = procedure;
        }

        public Procedure Procedure { get; set; }

        public string Name
        {
            get { return Procedure.Name; }
            set
            {
                Procedure.Name = value;
                RaisePropertyChanged("Name");
                Ok.RaiseCanExecuteChanged();
            }
        }

        public override bool CanOk()
        {
            return !string.IsNullOrEmpty(Procedure.Name);
        }
    }
}
