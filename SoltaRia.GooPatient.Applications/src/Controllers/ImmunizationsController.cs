/*
 * Runs the immunization list screen for one profile. Initialize resolves the list view, wraps
 * profile.Immunizations in a list view model, attaches Add, Edit and Delete commands backed by the
 * private methods, and stores the resulting view in ImmunizationsView. Add and Edit show a
 * single-immunization dialog with owner as its owner. Delete removes the selected immunizations
 * from the profile and from the entity service. The commands re-query whether they can run each
 * time the view model reports a new SelectedItem, through a weak event listener.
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
    public class ImmunizationsController : Controller
    {
        #region Fields

        private readonly Profile profile;
        /// <summary>
        /// Stays null until Initialize is called.
        /// </summary>
        public object ImmunizationsView { get; set; }
        private ImmunizationsViewModel immunizationsViewModel;
        private readonly object owner;

        #endregion

        /// <summary>
        /// Only stores profile and owner; nothing is resolved until Initialize runs. owner is
        /// passed to every dialog's ShowDialog.
        /// </summary>
        public ImmunizationsController(Profile profile, object owner)
        {
            this.owner = owner;
            this.profile = profile;
        }


        #region Methods

        public void Initialize()
        {
            var immunizationsView = ModuleController.Container.GetExportedValue<IImmunizationsView>();
            // Create ViewModel for the View.
            immunizationsViewModel = new ImmunizationsViewModel(immunizationsView, profile.Immunizations);

            // Action for the view model
            immunizationsViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            immunizationsViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            immunizationsViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);

            // Register PropertyChanged to fire update commands
            AddWeakEventListener(immunizationsViewModel, ImmunizationsViewModelPropertyChanged);

            ImmunizationsView = immunizationsViewModel.View;

        }

        #region Add
        private void AddMethod()
        {
            var immunization = new Immunization();
            immunization.TryValidate();
            immunization.BeginEdit();

            var immunizationView = ModuleController.Container.GetExportedValue<IImmunizationView>();
            var immunizationViewModel = new ImmunizationViewModel(immunizationView, immunization);
            // On cancel nothing else happens, because the new immunization was never put into
            // profile.Immunizations.
            if (immunizationViewModel.ShowDialog(owner))
            {
                immunization.EndEdit();
                profile.Immunizations.Add(immunization);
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
            // This guard protects direct calls; through the command, CanEdit already blocks the
            // empty case.
            if (immunizationsViewModel.SelectedItem == null)
                return;

            var immunization = immunizationsViewModel.SelectedItem;

            immunization.BeginEdit();

            var immunizationView = ModuleController.Container.GetExportedValue<IImmunizationView>();
            var immunizationViewModel = new ImmunizationViewModel(immunizationView, immunization);
            // The selected immunization is edited in place. Accepting calls EndEdit, AcceptChanges
            // and Refresh; cancelling calls CancelEdit and RejectChanges.
            if (immunizationViewModel.ShowDialog(owner))
            {
                    immunization.EndEdit();
                    immunization.AcceptChanges();
                    immunization.Refresh();
            }
            else
            {
                immunization.CancelEdit();
                immunization.RejectChanges();
            }
        }

        private bool CanEdit()
        {
            return immunizationsViewModel.SelectedItem != null;
        }
        #endregion

        #region Delete
        private void DeleteMethod()
        {
            // The selection is copied before the loop, because removing from the bound collection
            // can change SelectedItems during iteration.
            foreach (var immunization in immunizationsViewModel.SelectedItems.ToArray())
            {
                profile.Immunizations.Remove(immunization);
                // The lookup compares ImmunizationsId values, so the service removal runs only
                // when the service holds a matching entity.
                var entity = ModuleController.Container.GetExportedValue<IEntityService>().Immunizations.FirstOrDefault(c => c.ImmunizationsId.Equals(immunization.ImmunizationsId));
                if (entity != null)
                {
                    ModuleController.Container.GetExportedValue<IEntityService>().Immunizations.Remove(immunization); //Delete In DB
                }
            }
        }
        private bool CanDelete()
        {
            return immunizationsViewModel.SelectedItem != null;
        }
        #endregion

        private void ImmunizationsViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, because no CanExecute check here depends on
            // anything but SelectedItem.
            if (e.PropertyName == "SelectedItem")
                UpdateCommands();
        }

        private void UpdateCommands()
        {
            immunizationsViewModel.Add.RaiseCanExecuteChanged();
            immunizationsViewModel.Edit.RaiseCanExecuteChanged();
            immunizationsViewModel.Delete.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
