/*
 * Drives the allergy list of one profile. Initialize builds the list view model over
 * profile.Allergies, wires its Add, Edit and Delete commands to the methods below and publishes
 * the view as AllergiesView, so it must run before the view or any command is used. Add and Edit
 * open a modal allergy dialog over owner and, depending on the dialog result, commit or roll back
 * the entity's edit session. Delete removes the selected allergies from the profile and from the
 * shared entity service.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications.Controllers
{
    public class AllergiesController:Controller
    {
        private readonly Domain.Profile profile;
        private AllergiesViewModel allergiesViewModel;
        /// <summary>
        /// Window passed to ShowDialog so each allergy dialog opens modally over it.
        /// </summary>
        private readonly object owner;

        public AllergiesController(Domain.Profile profile, object owner)
        {
            this.owner = owner;
            this.profile = profile;
        }

        public void Initialize()
        {
            allergiesViewModel = new AllergiesViewModel(ModuleController.Container.GetExportedValue<IAllergiesView>(), profile.Allergies);

            allergiesViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            allergiesViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            allergiesViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);

            // A weak listener delivers the view model's property changes, and selection changes
            // re-evaluate the command states.
            AddWeakEventListener(allergiesViewModel, AllergiesViewModelPropertyChanged);
            AllergiesView = allergiesViewModel.View;
        }

        public object AllergiesView { get; set; }

        private void AddMethod()
        {
            var allergie = new Domain.Allergie();
            // The new, empty allergy is validated and put into an edit session before the dialog
            // opens.
            allergie.TryValidate();
            allergie.BeginEdit();
            var allergieViewModel = new AllergieViewModel(ModuleController.Container.GetExportedValue<IAllergieView>(), allergie);
            // A cancelled dialog simply drops the new allergy; it reaches profile.Allergies only
            // on OK.
            if (allergieViewModel.ShowDialog(owner))
            {
                allergie.EndEdit();
                profile.Allergies.Add(allergie);
            }
        }

        private bool CanAdd()
        {
            return true;
        }

        private void EditMethod()
        {
            // Edit does nothing when nothing is selected, which CanEdit also guards.
            if (allergiesViewModel.SelectedItem == null) return;
            var allergie = allergiesViewModel.SelectedItem;
            allergie.BeginEdit();
            var allergieViewModel = new AllergieViewModel(ModuleController.Container.GetExportedValue<IAllergieView>(), allergie);
            // OK ends the edit, accepts the changes and refreshes the allergy so the list shows
            // the new values; cancelling cancels the edit and rejects the changes, restoring the
            // previous values.
            if (allergieViewModel.ShowDialog(owner))
            {
                allergie.EndEdit();
                allergie.AcceptChanges();
                allergie.Refresh();
            }
            else
            {
                allergie.CancelEdit();
                allergie.RejectChanges();
            }
        }

        private bool CanEdit()
        {
            return allergiesViewModel.SelectedItem != null;
        }

        private void DeleteMethod()
        {
            // ToArray snapshots the selection, because removing items from the listed collection
            // can change SelectedItems while the loop runs.
            foreach(var item in allergiesViewModel.SelectedItems.ToArray())
            {
                profile.Allergies.Remove(item);
                var allergies = ModuleController.Container.GetExportedValue<IEntityService>().Allergies;
                // The allergy is removed from the entity service only when an entry with the same
                // AllergieId is found there; otherwise it leaves the profile only.
                if (allergies.FirstOrDefault(c => c.AllergieId.Equals(item.AllergieId)) != null)
                    ModuleController.Container.GetExportedValue<IEntityService>().Allergies.Remove(item);
            }
        }

        private bool CanDelete()
        {
            return allergiesViewModel.SelectedItem != null;
        }

        private void AllergiesViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedItem changes matter, because CanEdit and CanDelete depend on it and
            // CanAdd always returns true.
            if (e.PropertyName == "SelectedItem")
            {
                UpdateCommands();
            }
        }

        private void UpdateCommands()
        {
            allergiesViewModel.Add.RaiseCanExecuteChanged();
            allergiesViewModel.Edit.RaiseCanExecuteChanged();
            allergiesViewModel.Delete.RaiseCanExecuteChanged();
        }
    }
}
