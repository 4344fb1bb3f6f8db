/*
 * Lets the user add, edit and delete a profile's medications. Initialize builds the list view
 * model over profile.Medications, wires its three commands and exposes the view through
 * MedicationsView. Add and Edit each open a modal medication dialog owned by the object given to
 * the constructor, then commit or roll back the entity's edit depending on the dialog result.
 * Delete removes the selected items from the profile and from the entity service's list.
 * Initialize must run before any command or selection change, because the handlers read the view
 * model it creates.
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

    [Export]
    public class MedicationsController : Controller
    {
        private readonly Profile profile;
        private MedicationsViewModel medicationsViewModel;
        private readonly object owner;

        public MedicationsController(Profile profile, object owner)
        {
            this.owner = owner;
            this.profile = profile;
        }

        public void Initialize()
        {
            medicationsViewModel = new MedicationsViewModel(ModuleController.Container.GetExportedValue<IMedicationsView>(), profile.Medications);
            medicationsViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            medicationsViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            medicationsViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);
            // The listener is weak, so the view model's PropertyChanged alone does not keep this
            // controller alive; only SelectedItem changes re-evaluate the commands.
            AddWeakEventListener(medicationsViewModel, MedicationsViewModelPropertyChanged);

            MedicationsView = medicationsViewModel.View;
        }

        public object MedicationsView { get; set; }

        private void AddMethod()
        {
            // The new medication is validated and put into edit mode before the dialog binds to
            // it. It joins profile.Medications only when the dialog is confirmed, so a cancelled
            // add leaves the profile's list unchanged.
            Medication medication = new Medication();
            medication.TryValidate();
            medication.BeginEdit();

            MedicationViewModel viewModel = new MedicationViewModel(ModuleController.Container.GetExportedValue<IMedicationView>(), medication);

            if (viewModel.ShowDialog(this.owner))
            {
               
                medication.EndEdit();
                profile.Medications.Add(medication);
            }
        }

        private bool CanAdd()
        {
            return true;
        }

        private void EditMethod()
        {
            // Returns early when nothing is selected, although CanEdit already disables the
            // command then.
            if (medicationsViewModel.SelectedItem == null) return;

            Medication medication = medicationsViewModel.SelectedItem;

            medication.BeginEdit();

            MedicationViewModel viewModel = new MedicationViewModel(ModuleController.Container.GetExportedValue<IMedicationView>(), medication);

            // On OK the edit is ended and AcceptChanges makes the context re-check which
            // properties really differ. On Cancel, CancelEdit restores the values and
            // RejectChanges clears the changed state wherever they match the stored ones.
            if (viewModel.ShowDialog(this.owner))
            {
                medication.EndEdit();
                medication.AcceptChanges();
                medication.Refresh();
            }
            else
            {
                medication.CancelEdit();
                medication.RejectChanges();
            }
          
        }

        private bool CanEdit()
        {
             return medicationsViewModel.SelectedItem != null;
        }

        private void DeleteMethod()
        {
            // ToArray takes a snapshot first, so the loop walks a fixed list even if removing
            // items alters the selection.
            foreach (Medication medication in medicationsViewModel.SelectedItems.ToArray())
            {
                profile.Medications.Remove(medication);

                // The medication leaves the entity service's list only when an entry with the same
                // MedicationId is there; the lookup matches by id, but Remove is given this
                // medication object itself.
                if (ModuleController.Container.GetExportedValue<IEntityService>().Medications.FirstOrDefault(c => c.MedicationId.Equals(medication.MedicationId)) != null)
                    ModuleController.Container.GetExportedValue<IEntityService>().Medications.Remove(medication);
            }
        }

        /// <summary>
        /// Enabled by SelectedItem, while DeleteMethod acts on every item in SelectedItems.
        /// </summary>
        private bool CanDelete()
        {
            return medicationsViewModel.SelectedItem != null;
        }

        private void MedicationsViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                UpdateCommands();
            }
        }

        private void UpdateCommands()
        {
            // Add is re-raised as well, even though CanAdd always returns true.
            medicationsViewModel.Add.RaiseCanExecuteChanged();
            medicationsViewModel.Edit.RaiseCanExecuteChanged();
            medicationsViewModel.Delete.RaiseCanExecuteChanged();
        }
    }
}
