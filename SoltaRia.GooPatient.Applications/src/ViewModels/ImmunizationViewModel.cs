/*
 * Backs the immunization dialog: Name reads and writes straight through to the wrapped
 * Immunization, and each change re-queries Ok.
 */
using System;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class ImmunizationViewModel : WindowViewModel<IImmunizationView>
    {
        public ImmunizationViewModel(IImmunizationView view, Immunization immunization)
            : base(view)
        {
            Immunization = immunization;
        }

        public Immunization Immunization { get; set; }

        public string Name
        {
            get { return Immunization.Name; }
            set
            {
                Immunization.Name = value;
                RaisePropertyChanged("Name");
                Ok.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Ok stays disabled while the name is null or empty.
        /// </summary>
        public override bool CanOk()
        {
            return !String.IsNullOrEmpty(Immunization.Name);
        }
    }
}
