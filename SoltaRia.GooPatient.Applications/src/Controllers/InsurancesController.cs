/*
 * Manages one profile's insurance list: Initialize builds the list view model over
 * profile.Insurances, attaches add, edit and delete commands and exposes the view for a host to
 * place. Edit dialogs work on the insurance itself inside BeginEdit and EndEdit, so cancelling
 * restores the snapshot taken before the dialog. Views and the entity service come from
 * ModuleController.Container, and Initialize must run before any command is used.
 */
namespace SoltaRia.GooPatient.Applications.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;

    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    
    using SoltaRia.GooPatient.Applications.ViewModels;
    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;
    using SoltaRia.GooPatient.Applications.Services;

    public class InsurancesController : Controller
    {
        private readonly Profile profile;
        private InsurancesViewModel insurancesViewModel;
        /// <summary>
        /// Passed to each dialog's ShowDialog as its owner.
        /// </summary>
        private readonly object owner;

        public InsurancesController(Profile profile, object owner)
        {
            this.owner = owner;
            this.profile = profile;
        }

        public void Initialize()
        {
            insurancesViewModel = new InsurancesViewModel(ModuleController.Container.GetExportedValue<IInsurancesView>(), profile.Insurances);
            insurancesViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            insurancesViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            insurancesViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);
            // Selection changes re-evaluate all three commands.
            AddWeakEventListener(insurancesViewModel, InsurancesViewModelPropertyChanged);

            InsurancesView = insurancesViewModel.View;
        }

        public object InsurancesView { get; set; }

        private void AddMethod()
        {
            Insurance insurance = new Insurance();
            insurance.TryValidate();
            insurance.BeginEdit();

            InsuranceViewModel viewModel = new InsuranceViewModel(ModuleController.Container.GetExportedValue<IInsuranceView>(), insurance);

            // A new insurance reaches the profile only on OK; on cancel it is dropped, so it needs
            // no CancelEdit.
            if (viewModel.ShowDialog(this.owner))
            {

                insurance.EndEdit();
                profile.Insurances.Add(insurance);
            }
        }

        private bool CanAdd()
        {
            return true;
        }

        private void EditMethod()
        {
            if (insurancesViewModel.SelectedItem == null) return;

            Insurance insurance = insurancesViewModel.SelectedItem;

            // The dialog edits the live entity; the snapshot taken here lets CancelEdit put back
            // its values and list members.
            insurance.BeginEdit();

            InsuranceViewModel viewModel = new InsuranceViewModel(ModuleController.Container.GetExportedValue<IInsuranceView>(), insurance);

            if (viewModel.ShowDialog(this.owner))
            {
                insurance.EndEdit();
                insurance.AcceptChanges();
                // Refresh raises change notifications for every property, so the list shows the
                // edited values.
                insurance.Refresh();
            }
            else
            {
                insurance.CancelEdit();
                insurance.RejectChanges();
            }

        }

        private bool CanEdit()
        {
            return insurancesViewModel.SelectedItem != null;
        }

        private void DeleteMethod()
        {
            // The selection is copied first, since removing items from the profile can change
            // SelectedItems during the loop.
            foreach (Insurance insurance in insurancesViewModel.SelectedItems.ToArray())
            {
                profile.Insurances.Remove(insurance);

                // An insurance not yet in the entity service's set, such as one added since the
                // last save, is removed only from the profile.
                if (ModuleController.Container.GetExportedValue<IEntityService>().Insurances.FirstOrDefault(c => c.InsuranceId.Equals(insurance.InsuranceId)) != null)
                    ModuleController.Container.GetExportedValue<IEntityService>().Insurances.Remove(insurance);
            }
        }

        private bool CanDelete()
        {
            // Enabled when at least one insurance is selected; every selected one is then deleted.
            return insurancesViewModel.SelectedItem != null;
        }

        private void InsurancesViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                UpdateCommands();
            }
        }

        private void UpdateCommands()
        {
            insurancesViewModel.Add.RaiseCanExecuteChanged();
            insurancesViewModel.Edit.RaiseCanExecuteChanged();
            insurancesViewModel.Delete.RaiseCanExecuteChanged();
        }
    }
}
