/*
 * Dialog view model for editing one Condition. Name writes straight through to the entity, and OK
 * is enabled only while the name is non-empty, so every name change re-evaluates the OK command.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;

    public class ConditionViewModel : WindowViewModel<IConditionView>
    {
        public ConditionViewModel(IConditionView view, Condition condition)
            : base(view)
        {
            Condition = condition;
        }

        public Condition Condition { get; set; }

        public string Name
        {
            get { return Condition.Name; }
            set
            {
                Condition.Name = value;
                RaisePropertyChanged("Name");
                Ok.RaiseCanExecuteChanged();
            }
        }

        public override bool CanOk()
        {
            return !string.IsNullOrEmpty(Condition.Name);
        }
    }
}
