/*
 * Dialog view model for one Insurance record. Type writes straight through to the entity and
 * re-evaluates OK, which stays disabled while Type is null or empty. The entity is edited in
 * place, and nothing here reverts it when the dialog is cancelled.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using System.Waf.Applications;

    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;

    public class InsuranceViewModel : WindowViewModel<IInsuranceView>
    {
        public InsuranceViewModel(IInsuranceView view, Insurance insurance)
            : base(view)
        {
            Insurance = insurance;
        }

        public Insurance Insurance { get; set; }

        public string Type
        {
            get { return Insurance.Type; }
            set
            {
                Insurance.Type = value;
                RaisePropertyChanged("Type");
                Ok.RaiseCanExecuteChanged();
            }
        }

        public override bool CanOk()
        {
            return !string.IsNullOrEmpty(Insurance.Type);
        }

    }
}
