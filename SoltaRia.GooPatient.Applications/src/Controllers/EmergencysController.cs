/*
 * Runs the emergency list screen for one profile. Initialize builds a list view model over
 * profile.Emergencys, wires its Add, Edit and Delete commands to this controller and exposes the
 * resulting view through EmergencysView. Add and Edit open a single-emergency dialog owned by
 * owner. Delete takes every selected item out of the profile collection and out of the entity
 * service. A weak PropertyChanged listener on the list view model makes the commands re-check
 * whether they can run whenever the selection changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using System.Waf.Applications;
using SoltaRia.GooPatient.Applications.ViewModels;

using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Applications.Services;

namespace SoltaRia.GooPatient.Applications.Controllers
{
    public class EmergencysController : Controller
    {
        #region Fields

        private readonly Profile profile;
        /// <summary>
        /// Null until Initialize has run; after that it holds the view taken from the list view
        /// model.
        /// </summary>
        public object EmergencysView { get; set; }
        private EmergencysViewModel emergencysViewModel;
        private readonly object owner;

        #endregion
        public EmergencysController(Profile profile, object owner)
        {
            this.owner = owner;
            this.profile = profile;
        }


        #region Methods

        public void Initialize()
        {
            var emergencysView = ModuleController.Container.GetExportedValue<IEmergencysView>();
            // Create ViewModel for the View.
            emergencysViewModel = new EmergencysViewModel(emergencysView, profile.Emergencys);

            // Action for the view model
            emergencysViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            emergencysViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            emergencysViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);

            // Register PropertyChanged to fire update commands
            AddWeakEventListener(emergencysViewModel, EmergencysViewModelPropertyChanged);

            EmergencysView = emergencysViewModel.View;

        }

        #region Add
        private void AddMethod()
        {
            var emergency = new Emergency();
            emergency.TryValidate();
            emergency.BeginEdit();

            var emergencyView = ModuleController.Container.GetExportedValue<IEmergencyView>();
            var emergencyViewModel = new EmergencyViewModel(emergencyView, emergency);
            // If the dialog is cancelled, the new entity is dropped, because it was never added to
            // profile.Emergencys.
            if (emergencyViewModel.ShowDialog(owner))
            {

                emergency.EndEdit();
                //Save
                profile.Emergencys.Add(emergency);
            }


        }

        private bool CanAdd()
        {
            return true;
        }
        #endregion

        #region Edit
        private void EditMethod()
        {
            // CanEdit already disables the command when nothing is selected, so this return only
            // covers a direct call.
            if (emergencysViewModel.SelectedItem == null)
                return;

            var emergency = emergencysViewModel.SelectedItem;

            emergency.BeginEdit();

            var emergencyView = ModuleController.Container.GetExportedValue<IEmergencyView>();
            var emergencyViewModel = new EmergencyViewModel(emergencyView, emergency);
            // The dialog edits the selected entity itself rather than a copy. Its changes are
            // therefore either committed with EndEdit and AcceptChanges or passed to the
            // CancelEdit and RejectChanges pair below.
            if (emergencyViewModel.ShowDialog(owner))
            {
                emergency.EndEdit();
                emergency.AcceptChanges();
                emergency.Refresh();
            }
            else
            {
                emergency.CancelEdit();
                emergency.RejectChanges();
            }
        }

        private bool CanEdit()
        {
            return emergencysViewModel.SelectedItem != null;
        }
        #endregion

        #region Delete
        private void DeleteMethod()
        {
            // ToArray takes a snapshot of the selection first, because removing items from the
            // list behind SelectedItems can change the selection while the loop runs.
            foreach (var emergency in emergencysViewModel.SelectedItems.ToArray())
            {
                profile.Emergencys.Remove(emergency);
                // The match is by EmergencyId, so the service removal happens only when the
                // service also holds an entity with that id.
                var entity = ModuleController.Container.GetExportedValue<IEntityService>().Emergencys.FirstOrDefault(c => c.EmergencyId.Equals(emergency.EmergencyId));
                if (entity != null)
                {
                    ModuleController.Container.GetExportedValue<IEntityService>().Emergencys.Remove(emergency); //Delete In DB
                }
            }
        }
        private bool CanDelete()
        {
            return emergencysViewModel.SelectedItem != null;
        }
        #endregion

        private void EmergencysViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedItem changes trigger a refresh, because CanEdit and CanDelete read
            // nothing else and CanAdd is constant.
            if (e.PropertyName == "SelectedItem")
                UpdateCommands();
        }

        private void UpdateCommands()
        {
            emergencysViewModel.Add.RaiseCanExecuteChanged();
            emergencysViewModel.Edit.RaiseCanExecuteChanged();
            emergencysViewModel.Delete.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
