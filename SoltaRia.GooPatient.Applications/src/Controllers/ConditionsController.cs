/*
 * Builds the conditions list screen for one profile and wires its add, edit and delete commands.
 * Initialize must run before ConditionsView is read: it creates the list view model over
 * profile.Conditions, attaches the three commands and listens for SelectedItem changes so that
 * their enabled state is re-evaluated. Add and edit open a modal condition dialog whose owner is
 * the object given to the constructor. Delete removes the selected conditions from the profile and
 * from the entity service's store.
 */
using System;
using System.Linq;
using System.Waf.Applications;

using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Domain;
using System.ComponentModel;
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Applications.Controllers
{
    [Export]
    public class ConditionsController : Controller
    {
        /// <summary>
        /// Add and delete change this profile's Conditions collection directly.
        /// </summary>
        private readonly Profile profile;

        private ConditionsViewModel conditionsViewModel;

        /// <summary>
        /// Used as the owner of every modal condition dialog.
        /// </summary>
        private readonly object owner;

        public ConditionsController(Profile profile,object owner)
        {
           this.owner = owner;
           this.profile = profile;
        }

        public void Initialize()
        {
            // Views come from the composition container, and the list view model keeps a reference
            // to profile.Conditions itself.
            conditionsViewModel = new ConditionsViewModel(ModuleController.Container.GetExportedValue<IConditionsView>(), profile.Conditions);
            conditionsViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            conditionsViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            conditionsViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);

            // Only SelectedItem changes are acted on, in ConditionsViewModelPropertyChanged.
            AddWeakEventListener(conditionsViewModel, ConditionsViewModelPropertyChanged);
            ConditionsView = conditionsViewModel.View;
        }

        public object ConditionsView { get; set; }

        private void AddMethod()
        {
            var condition = new Condition();
            condition.TryValidate();
            // An edit session is opened, and the condition joins the profile only if the dialog
            // returns true.
            condition.BeginEdit();
            var conditionViewModel = new ConditionViewModel(ModuleController.Container.GetExportedValue<IConditionView>(), condition);
            // Blocks until the dialog closes and returns true only after its OK handler has run.
            if (conditionViewModel.ShowDialog(this.owner))
            {
                condition.EndEdit();
                profile.Conditions.Add(condition);  

            }
        }

        private bool CanAdd()
        {
            return true;
        }

        private void EditMethod()
        {
            // Repeats the CanEdit check for calls made when nothing is selected.
            if (conditionsViewModel.SelectedItem == null)
                return;
            var condition = conditionsViewModel.SelectedItem;
            condition.BeginEdit();
            var conditionViewModel = new ConditionViewModel(ModuleController.Container.GetExportedValue<IConditionView>(), condition);
            if (conditionViewModel.ShowDialog(this.owner))
            {
                // On OK, the edit session ends and the changes are accepted. On cancel, both the
                // edit and the tracked changes are rolled back.
                condition.EndEdit();
                condition.AcceptChanges();
                condition.Refresh();
                
            }
            else
            {
                condition.CancelEdit();
                condition.RejectChanges();
               
            }
        }

        private bool CanEdit()
        {
            return conditionsViewModel.SelectedItem != null;
        }

        private void DeleteMethod()
        {
            // ToArray takes a snapshot of the selection, so removals cannot change the sequence
            // while it is being looped over.
            foreach (var condition in conditionsViewModel.SelectedItems.ToArray())
            {
                profile.Conditions.Remove(condition);
                // Matches by ConditionId, not by reference. Removal from the entity service is
                // attempted only when a stored match exists.
                var storedCondition=ModuleController.Container.GetExportedValue<IEntityService>().Conditions.FirstOrDefault(c => c.ConditionId.Equals(condition.ConditionId));
                if (storedCondition != null)
                    ModuleController.Container.GetExportedValue<IEntityService>().Conditions.Remove(condition);
                
            }
            
        }

        private bool CanDelete()
        {
            // Enabled from the single SelectedItem, even though the loop deletes every item in
            // SelectedItems.
            return conditionsViewModel.SelectedItem != null;
        }

        private void ConditionsViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to SelectedItems do not reach here, so only a new SelectedItem refreshes the
            // commands.
            if (e.PropertyName == "SelectedItem")
                UpdateCommands();
           
        }

        private void UpdateCommands()
        {
            // Makes bound controls query CanAdd, CanEdit and CanDelete again.
            conditionsViewModel.Add.RaiseCanExecuteChanged();
            conditionsViewModel.Edit.RaiseCanExecuteChanged();
            conditionsViewModel.Delete.RaiseCanExecuteChanged();
           
        }
    }
}
