/*
 * Runs the health journal screen for one profile. Initialize builds the journal view model, binds
 * each command to a handler and its enable check, and listens for selection changes so the button
 * states stay current. Journal records and tags are edited in modal dialogs: the entity enters
 * edit mode first, then on OK it is committed and saved through IEntityController, and on cancel
 * its changes are rejected. Saving a record turns each tag word in its text into a Tag for this
 * profile, creating the tag if needed, rewrites the word as "#" plus the tag id, and keeps
 * attached files in step with the shared entity service. Initialize must run before any command or
 * handler, since they all use the view model it creates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace SoltaRia.GooPatient.Applications.Controllers
{

    public class JournalHealthController : System.Waf.Applications.Controller
    {
        /// <summary>
        /// The profile whose journals and tags are shown; every tag lookup in this class filters on
        /// its ProfileId.
        /// </summary>
        private readonly Domain.Profile profile;
        /// <summary>
        /// Passed as the owner window to each dialog and question box this controller opens.
        /// </summary>
        private readonly object owner;
        private JournalHealthViewModel journalHealthViewModel;

        public JournalHealthController(Domain.Profile profile, object owner)
        {
            this.owner = owner;
            this.profile = profile;
        }

        public void Initialize()
        {



            // The view is resolved from the container and wrapped together with the profile.
            journalHealthViewModel = new JournalHealthViewModel(ModuleController.Container.GetExportedValue<IJournalHealthView>(), this.profile);

            // CanEdit and CanDelete read SelectedItem, and UpdateCommands re-queries them whenever
            // SelectedItem changes.
            journalHealthViewModel.Add = new DelegateCommand(AddMethod, CanAdd);
            journalHealthViewModel.Edit = new DelegateCommand(EditMethod, CanEdit);
            journalHealthViewModel.Delete = new DelegateCommand(DeleteMethod, CanDelete);

            journalHealthViewModel.CloseProfile = new DelegateCommand(CloseProfileMethod);

            journalHealthViewModel.AddTag = new DelegateCommand(AddTagMethod);
            journalHealthViewModel.EditTag = new DelegateCommand(EditTagMethod, CanEditTag);
            journalHealthViewModel.DeleteTag = new DelegateCommand(DeleteTagMethod, CanDeleteTag);

            journalHealthViewModel.Print = new DelegateCommand(PrintMethod, CanPrint);
            journalHealthViewModel.ResetTagFilter = new DelegateCommand(ResetTagFilterMethod, CanResetTagFilter);
            journalHealthViewModel.DeleteProfile = new DelegateCommand(DeleteProfileMethod, CanDeleteProfile);

            // A weak listener, so the view model's PropertyChanged subscription does not hold a
            // strong reference to this controller.
            AddWeakEventListener(journalHealthViewModel, JournalHealthViewModelPropertyChanged);

            // Exposes the built view so the host can place it in its layout.
            this.JournalHealthView = journalHealthViewModel.View;
        }

        /// <summary>
        /// Gets or sets the main panel View.
        /// </summary>
        public object JournalHealthView { get; set; }


        public object JournalHealth { get; set; }

        private void DeleteProfileMethod()
        {
            // ShowQuestion returns a nullable bool; only an explicit true deletes, and false or
            // null leaves the profile untouched.
            bool? res = ModuleController.Container.GetExportedValue<IMessageService>().ShowQuestion(this.owner, string.Format(Resources.Strings.DeleteProfileMessage, profile.ProfileName));
            if (res == true)
            {
                var profileController = ModuleController.Container.GetExportedValue<ProfileController>();
                profileController.DeleteProfile(this.profile);
                // Closes the shell's profile after deleting it, which also saves again.
                CloseProfileMethod();
            }
        }

        private bool CanDeleteProfile()
        {
            return this.profile != null;
        }

        private void CloseProfileMethod()
        {
            // Closes the profile in the shell first, then saves any pending entity changes.
            ModuleController.Container.GetExportedValue<ShellViewModel>().CloseProfileMethod();
            ModuleController.Container.GetExportedValue<IEntityController>().Save();
        }

        private void EditTagMethod(object tag)
        {
            Tag editable = null;

            // A deferred query that runs again each time it is enumerated, both in FirstOrDefault
            // below and inside the tag dialog.
            IEnumerable<Tag> tags = from t in ModuleController.Container.GetExportedValue<IEntityService>().Tags
                        where t.ProfileId.Equals(profile.ProfileId)
                        select t;

            Guid tagId;
            // A parameter that is null or does not parse as a Guid falls back to the selected tag;
            // a Guid with no matching tag in this profile leaves editable null.
            if (tag != null && Guid.TryParse(tag.ToString(), out tagId))
                editable = tags.FirstOrDefault(t => t.TagId.Equals(tagId)); // get tag from tag name clicked in text journal
            else
                editable = journalHealthViewModel.SelectedTag; // get tag from tag list or tags view in journal

            if (editable == null)
                return;

            // Edit mode starts before the dialog opens, so Cancel can restore the tag's earlier
            // values.
            editable.BeginEdit();

            TagViewModel tagViewModel = new TagViewModel(ModuleController.Container.GetExportedValue<ITagView>(), editable, tags);

            if (tagViewModel.ShowDialog(owner))
            {
                editable.EndEdit();
                editable.AcceptChanges();
                ModuleController.Container.GetExportedValue<IEntityController>().Save();

                // Refreshes the tag and every journal linked to it, so their displays show the
                // edited tag.
                editable.Refresh();
                foreach (Journal item in editable.Journals)
                {
                    item.Refresh();
                }

                journalHealthViewModel.RefreshTagsView();
            }
            else
            {
                editable.CancelEdit();
                editable.RejectChanges();
            }
        }

        private bool CanEditTag(object tag)
        {
            return true;
        }

        private void DeleteTagMethod()
        {
            // CanDeleteTag keeps SelectedTag non-null here; a tag still linked to any journal is
            // not removed, and a warning is shown instead.
            if (!journalHealthViewModel.SelectedTag.Journals.Any()) // tag is not in use
            {
                ModuleController.Container.GetExportedValue<IEntityService>().Tags.Remove(journalHealthViewModel.SelectedTag);
                ModuleController.Container.GetExportedValue<IEntityController>().Save();
            }
            else
                ModuleController.Container.GetExportedValue<IMessageService>().ShowWarning(owner, Resources.Strings.TagInUse);
        }

        private bool CanDeleteTag()
        {
            return this.journalHealthViewModel.SelectedTag != null;
        }

        private void AddTagMethod()
        {
            // The new tag is validated up front and put in edit mode before the dialog edits it.
            Tag tag = new Tag();
            tag.TryValidate();
            tag.BeginEdit();

            TagViewModel tagViewModel = new TagViewModel(ModuleController.Container.GetExportedValue<ITagView>(), tag,
                ModuleController.Container.GetExportedValue<IEntityService>().Tags.Where(t => t.ProfileId.Equals(profile.ProfileId)));

            if (tagViewModel.ShowDialog(owner))
            {
                // ProfileId is set and the tag is added only on OK; a cancelled tag is never added
                // to the service, so it is simply dropped.
                tag.ProfileId = profile.ProfileId;
                tag.EndEdit();
                ModuleController.Container.GetExportedValue<IEntityService>().Tags.Add(tag);
                ModuleController.Container.GetExportedValue<IEntityController>().Save();
            }
        }

        private void AddMethod()
        {
            Journal journal = new Journal();
            journal.ProfileId = profile.ProfileId;
            journal.TryValidate();

            journal.BeginEdit();

            // When a tag filter is active, the new record's text starts with that tag's HashName,
            // so the record begins tagged.
            if (journalHealthViewModel.SelectedTag != null)
            {
                journal.Text = journalHealthViewModel.SelectedTag.HashName;
            }


            JournalRecordViewModel journalViewModel = new JournalRecordViewModel(ModuleController.Container.GetExportedValue<IJournalRecordView>(),
                journal);

            if (journalViewModel.ShowDialog(owner))
            {
                journal.EndEdit();

                // The shared JournalHealth list may be null; the journal is added to it only when
                // no entry with the same JournalId is already there, which avoids duplicates.
                ObservableCollection<Journal> journals = ModuleController.Container.GetExportedValue<IEntityService>().JournalHealth;
                if (journals != null)
                    if (!journals.Any(j => j.JournalId.Equals(journal.JournalId)))
                        journals.Add(journal);
                profile.Journals.Add(journal);
                // Rewrites the text and tags, syncs files and saves; see SaveJournalRecord.
                SaveJournalRecord(journal, journalViewModel);
                journalHealthViewModel.RefreshView();

            }

        }

        private bool CanAdd()
        {
            return true;
        }

        private void EditMethod()
        {
            Journal editable = null;
            try
            {
                // Edit does nothing without a selection, even though CanEdit should already
                // disable it.
                if (journalHealthViewModel.SelectedItem == null)
                    return;

                editable = journalHealthViewModel.SelectedItem;
                editable.BeginEdit();
                
                JournalRecordViewModel journalRecordViewModel = new JournalRecordViewModel(ModuleController.Container.GetExportedValue<IJournalRecordView>(), editable);

                if (journalRecordViewModel.ShowDialog(owner))
                {
                    // The record is saved before EndEdit commits the edit state, and the tag list
                    // and journal list are refreshed after it.
                    SaveJournalRecord(editable, journalRecordViewModel);
                    editable.EndEdit();
                    editable.Refresh();
                    journalHealthViewModel.TagsView.Refresh();
                    journalHealthViewModel.RefreshView();
                }
                else
                {
                    editable.CancelEdit();
                    // Rejecting the object graph also reverts the related tags and files, not only
                    // the journal itself.
                    editable.RejectObjectGraphChanges();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the edit dialog or save cancels the edit, as Cancel does, and
                // shows the error as a warning instead of ending the application.
                if (editable != null)
                {
                    editable.CancelEdit();
                    editable.RejectObjectGraphChanges();
                }
                // The warning is shown with no owner window.
                ModuleController.Container.GetExportedValue<IMessageService>().ShowWarning(null, ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the journal's tags and text from the dialog's Text, stamps each linked tag's
        /// Date with the current time and accepts it, then diffs files. Files only in the dialog
        /// are added to the journal, and to the service when no entry with that FileId exists.
        /// Files only on the journal are removed from it and from the service. Finally it accepts
        /// all changes in the graph and saves.
        /// </summary>
        private void SaveJournalRecord(Domain.Journal editable, JournalRecordViewModel vm)
        {
            this.SaveTags(editable, vm.Text);

            foreach (Tag tag in editable.Tags)
            {
                tag.Date = DateTime.Now;
                tag.AcceptChanges();
            }
            // update files
            // if new file added to editable add to context
            var addFiles = vm.Files.Except(editable.Files);
            // Except reads editable.Files into a set before yielding any item, so adding to that
            // collection inside this loop does not disturb the enumeration.
            foreach (Domain.File addFile in addFiles)
            {
                addFile.AcceptChanges();
                editable.Files.Add(addFile);
                if(ModuleController.Container.GetExportedValue<IEntityService>().Files.FirstOrDefault(f => f.FileId.Equals(addFile.FileId))==null)
                    ModuleController.Container.GetExportedValue<IEntityService>().Files.Add(addFile);
            }
            // if the journal file doesn't have a file in the view then remove from owner journal.
            var delFiles = editable.Files.Except(vm.Files);
            // ToList takes a snapshot because the loop removes from editable.Files, the collection
            // the lazy Except is reading.
            foreach (Domain.File delFile in delFiles.ToList())
            {
                editable.Files.Remove(delFile);
                if (ModuleController.Container.GetExportedValue<IEntityService>().Files.FirstOrDefault(f => f.FileId.Equals(delFile.FileId)) != null)
                    ModuleController.Container.GetExportedValue<IEntityService>().Files.Remove(delFile);
            }

            // Accepting graph changes marks the journal and its related objects unchanged before
            // they are saved.
            editable.AcceptObjectGraphChanges();

            ModuleController.Container.GetExportedValue<IEntityController>().Save();

        }

        private void DeleteMethod()
        {
            bool? res = ModuleController.Container.GetExportedValue<IMessageService>().ShowQuestion(owner, Resources.Strings.DeleteRecordMessage);

            if (res == true)
            {
                // ToArray takes a snapshot of the selection, since removing journals can change
                // SelectedItems while the loop runs.
                foreach (Journal journal in journalHealthViewModel.SelectedItems.ToArray())
                {
                    profile.Journals.Remove(journal);

                    Journal storedJournal = ModuleController.Container.GetExportedValue<IEntityService>().JournalHealth.FirstOrDefault(c => c.JournalId.Equals(journal.JournalId));

                    if (storedJournal != null)
                        ModuleController.Container.GetExportedValue<IEntityService>().JournalHealth.Remove(journal);
                }
                // Saves once, after all the selected journals have been removed.
                ModuleController.Container.GetExportedValue<IEntityController>().Save();
            }
        }


        private bool CanDelete()
        {
            return this.journalHealthViewModel.SelectedItem != null;
        }

        private bool CanEdit()
        {
            return this.journalHealthViewModel.SelectedItem != null;
        }

        #region Tag Methods

        /// <summary>
        /// Clears the journal's tags, then resolves each tag word to a Tag and swaps its text for
        /// the id. Example: text "Felt #tired" whose word "tired" resolves to a tag with id G
        /// becomes "Felt #G", and that tag is added to journal.Tags. Each replacement runs on the
        /// text left by the one before it.
        /// </summary>
        private void SaveTags(Journal journal, string newtext)
        {
            journal.Tags.Clear();

            // Assigned new text to string builder for reformatting

            StringBuilder sb = new StringBuilder(newtext);

            // Get Tags from text.

            string[] tags = Journal.GetTagsWords(newtext);

            // Save tags and replace all references with ID

            foreach (string tagText in tags)
            {
                Tag tag = SaveTag(tagText);
                if (tag != null)
                {
                    journal.Tags.Add(tag);
                    // Replaces every occurrence of "#word" that does not go on into a longer word,
                    // so a shorter tag that is a prefix of a longer one leaves the longer one alone.
                    sb = new StringBuilder(System.Text.RegularExpressions.Regex.Replace(sb.ToString(), "#" + System.Text.RegularExpressions.Regex.Escape(tagText) + @"(?!\w)", "#" + tag.TagId.ToString()));
                }
            }

            journal.Text = sb.ToString();

        }

        public Tag SaveTag(string word)
        {
           // -1 means no category, so the new tag keeps its default Category.
           return SaveTag(word, -1);
        }

        /// <summary>
        /// Cleans the word, then returns this profile's tag with that name, ignoring case, or
        /// creates and saves a new one. Example: "sore throat!" becomes "sore_throat" after spaces
        /// turn into underscores and every character that is not a letter, digit or underscore is
        /// dropped. A matching "Sore_Throat" tag already in the profile is reused rather than
        /// duplicated.
        /// </summary>
        public Tag SaveTag(string word, short category)
        {
            string tagname = word;

            // Replace Spaces with underscore and truncate and remove other char

            tagname = tagname.Replace(" ", "_").ValidateString(50);
            char[] chararray = tagname.ToCharArray();
            chararray = Array.FindAll(chararray, (c => (char.IsLetterOrDigit(c)
                                    || c == '_')));
            tagname = new string(chararray); 

            // get existing tag if exists

            Tag tag = (from t in ModuleController.Container.GetExportedValue<IEntityService>().Tags
                       where t.ProfileId.Equals(profile.ProfileId) && string.Compare(t.Name, tagname, StringComparison.OrdinalIgnoreCase) == 0
                       select t).FirstOrDefault();
            // An existing tag is returned as it is; its category is not changed even when one is
            // passed.
            if (tag != null)
            {
                return tag;
            }

            // Otherwise return new tag

            tag = new Tag();

            // Only a non-negative category is applied.
            if (category > -1)
            tag.Category = category;
            tag.ProfileId = profile.ProfileId;
            tag.Name = tagname.ValidateString(50);
            ModuleController.Container.GetExportedValue<IEntityService>().Tags.Add(tag);
            // Each new tag is saved at once, so one journal save with several new tags triggers
            // several saves.
            ModuleController.Container.GetExportedValue<IEntityController>().Save();

            return tag;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Changing SelectedItem re-queries Add, Edit and Delete; changing SelectedTag re-queries
        /// ResetTagFilter only.
        /// </summary>
        private void JournalHealthViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Update button states.
            if (e.PropertyName == "SelectedItem")
                UpdateCommands();
            else if (e.PropertyName == "SelectedTag")
                journalHealthViewModel.ResetTagFilter.RaiseCanExecuteChanged();

        }
        private void ResetTagFilterMethod()
        {
            // Clearing SelectedTag removes the filter, and its property change disables this
            // command again through the handler above.
            journalHealthViewModel.SelectedTag = null;
        }

        private bool CanResetTagFilter()
        {
            // False when the view model is not yet built or no tag filter is set.
            return (journalHealthViewModel != null && journalHealthViewModel.SelectedTag != null);
        }

        /// <summary>
        /// Add is re-queried too, although CanAdd always returns true.
        /// </summary>
        private void UpdateCommands()
        {
            // Update button states.
            journalHealthViewModel.Add.RaiseCanExecuteChanged();
            journalHealthViewModel.Edit.RaiseCanExecuteChanged();
            journalHealthViewModel.Delete.RaiseCanExecuteChanged();
        }

        private void PrintMethod()
        {
            IPrintView printView = ModuleController.Container.GetExportedValue<IPrintView>();
            IJournalReportView journalReportView = ModuleController.Container.GetExportedValue<IJournalReportView>();

            PrintViewModel printviewModel = new PrintViewModel(printView, journalReportView, profile);

            // Prints the journals as JournalsView currently presents them; Cast is lazy, so the
            // view's items are read when the print view model enumerates them.
            printviewModel.Journals = journalHealthViewModel.JournalsView.Cast<Journal>();

            // The active tag filter goes with the journals; it is null when no filter is set.
            printviewModel.Tag = this.journalHealthViewModel.SelectedTag;

            printviewModel.ShowDialog(this.owner);
        }

        private bool CanPrint()
        {
            return true;
        }
        #endregion
    }
}
