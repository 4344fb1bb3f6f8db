/*
 * Manages the procedure list of one profile. Initialize creates the list view model over
 * profile.Procedures, attaches the Add, Edit and Delete commands and publishes the view as
 * ProceduresView, so it has to run first. Adding and editing show a modal procedure dialog over
 * owner inside an edit session on the entity. Deleting takes the selected procedures out of the
 * profile and, when they are present, out of the entity service's Procedures.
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
    public class ProceduresController:Controller
    {
        private readonly Domain.Profile profile;
        private ProceduresViewModel proceduresViewModel;
        /// <summary>
        /// Owner window for the modal procedure dialogs.
        /// </summary>
        private readonly object owner;

        public ProceduresController(Domain.Profile profile, object owner)
        {
            this.owner = owner;
            this.profile = profile;
        }

        public void Initialize()
        {
            proceduresViewModel = new ProceduresViewModel(ModuleController.Container.GetExportedValue<IProceduresView>(), profile.Procedures);

            proceduresViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            proceduresViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            proceduresViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);

            // Property changes arrive through a weak listener and re-evaluate the commands
            // whenever the selection moves.
            AddWeakEventListener(proceduresViewModel, ProceduresViewModelPropertyChanged);
            ProceduresView = proceduresViewModel.View;
        }

        public object ProceduresView { get; set; }

        private void AddMethod()
        {
            var procedure = new Domain.Procedure();
            // The blank procedure is validated before the dialog opens, and an edit session starts
            // on it.
            procedure.TryValidate();
            procedure.BeginEdit();
            var procedureViewModel = new ProcedureViewModel(ModuleController.Container.GetExportedValue<IProcedureView>(), procedure);
            // Only an OK result ends the edit and attaches the procedure to the profile; on cancel
            // the new object is not added anywhere.
            if (procedureViewModel.ShowDialog(owner))
            {
                procedure.EndEdit();
                profile.Procedures.Add(procedure);
            }
        }

        private bool CanAdd()
        {
            return true;
        }

        private void EditMethod()
        {
            // Returning early keeps Edit harmless when it is invoked with nothing selected.
            if (proceduresViewModel.SelectedItem == null) return;
            var procedure = proceduresViewModel.SelectedItem;
            procedure.BeginEdit();
            var procedureViewModel = new ProcedureViewModel(ModuleController.Container.GetExportedValue<IProcedureView>(), procedure);
            // Either branch closes the BeginEdit. An accepted procedure is also refreshed, so the
            // list shows its new values.
            if (procedureViewModel.ShowDialog(owner))
            {
                procedure.EndEdit();
                procedure.AcceptChanges();
                procedure.Refresh();
            }
            else
            {
                procedure.CancelEdit();
                procedure.RejectChanges();
            }
        }

        private bool CanEdit()
        {
            return proceduresViewModel.SelectedItem != null;
        }

        private void DeleteMethod()
        {
            // The selection is copied first, because each Remove from the listed collection can
            // change SelectedItems in the middle of the loop.
            foreach(var item in proceduresViewModel.SelectedItems.ToArray())
            {
                profile.Procedures.Remove(item);
                var procedures = ModuleController.Container.GetExportedValue<IEntityService>().Procedures;
                // Matching is by ProcedureId. A procedure with no matching entry in the service is
                // removed from the profile only.
                if (procedures.FirstOrDefault(c =>c.ProcedureId.Equals(item.ProcedureId)) != null)
                    ModuleController.Container.GetExportedValue<IEntityService>().Procedures.Remove(item);
            }
 
        }

        private bool CanDelete()
        {
            return proceduresViewModel.SelectedItem != null;
        }

        private void ProceduresViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                UpdateCommands();
            }
        }

        private void UpdateCommands()
        {
            // All three commands are refreshed, although only Edit and Delete depend on the
            // selection.
            proceduresViewModel.Add.RaiseCanExecuteChanged();
            proceduresViewModel.Edit.RaiseCanExecuteChanged();
            proceduresViewModel.Delete.RaiseCanExecuteChanged();
        }
    }
}
