/*
 * Drives the journal screen of one profile, showing its journals through a sorted, filterable
 * collection view and the shared tag list through a second view limited to this profile's tags.
 * Setting SelectedTag or SearchText records which criterion is active and refreshes the journal
 * view, whose Filter callback then applies only that criterion. SelectedCategory narrows the tag
 * view, and IsNameSort switches its sort order. The constructor wires the tag-filter, open-file
 * and edit-profile commands. Unless ModuleController reports the check already done, it also
 * starts a background probe of a remote file that sets the shared advertising flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.Properties;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Resources;
using System.Windows;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class JournalHealthViewModel : DataListViewModel<IJournalHealthView, Journal>
    {
        /// <summary>
        /// The profile whose Journals feed the base list and whose ProfileId limits the tag view.
        /// </summary>
        private readonly Profile profile;
        private DelegateCommand deleteProfile, editProfile;
        private CollectionViewSource cvs, cvsTags;
        /// <summary>
        /// Tag collection from the entity service, covering every profile; TagsFilter keeps only
        /// this profile's tags.
        /// </summary>
        private readonly IEnumerable<Tag> tags;
        /// <summary>
        /// Category chosen for the tag view; 0 and -1 both mean no category restriction.
        /// </summary>
        private int selectedCategory;

        public JournalHealthViewModel(IJournalHealthView view, Profile profile)
            : base(view, profile.Journals)
        {
            this.profile = profile;
            tags = ModuleController.Container.GetExportedValue<IEntityService>().Tags;
            SetTagFilter = new DelegateCommand(SetTagFilterMethod, CanSetTagFilter);
            OpenFile = new DelegateCommand(OpenFileMethod, CanOpenFile);

            EditProfile = new DelegateCommand(EditProfileMethod, CanEditProfile);

            // The check flag lives on ModuleController, so any view model built after it is set
            // skips the network request.
            if (!ModuleController.IsCheckAdvFileExist)
                IsAdvFileExist();

        }

        public bool IsAdversting
        {
            get { return ModuleController.IsAdversting; }
            set
            {
                ModuleController.IsAdversting = value;
                RaisePropertyChanged("IsAdversting");
            }
        }
        /// <summary>
        /// Queues the request on a thread-pool thread and returns at once. A successful response
        /// turns the advertising flag on and raises change notification. Any exception, such as a
        /// failed connection or an error status from GetResponse, turns it off without
        /// notification. The checked flag is set right after queueing, before the request finishes.
        /// </summary>
        public void IsAdvFileExist()
        {
            ThreadPool.QueueUserWorkItem(c =>
            {
                try
                {
                    var rq = WebRequest.Create(new Uri("http://ads.example/adv.xml")) as HttpWebRequest;
                    // The response is only opened and disposed and its content is never read, so
                    // reaching the server is all that counts.
                    using (var rs = (HttpWebResponse)rq.GetResponse())
                    {
                        ModuleController.IsAdversting = true;
                        RaisePropertyChanged("IsAdversting");
                    }
                }
                catch (Exception)
                {
                    ModuleController.IsAdversting = false;
                }
            });
            ModuleController.IsCheckAdvFileExist = true;
        }

        public DelegateCommand EditProfile
        {
            get { return this.editProfile; }
            set
            {
                if (this.editProfile != value)
                {
                    this.editProfile = value;
                    RaisePropertyChanged("EditProfile");
                }
            }
        }
        public DelegateCommand DeleteProfile
        {
            get { return this.deleteProfile; }
            set
            {
                if (this.deleteProfile != value)
                {
                    this.deleteProfile = value;
                    RaisePropertyChanged("DeleteProfile");
                }
            }
        }
        private void EditProfileMethod()
        {
            ProfileController pc = ModuleController.Container.GetExportedValue<ProfileController>();
            pc.EditProfile(profile, ModuleController.Container.GetExportedValue<ShellViewModel>().View);
        }
        /// <summary>
        /// Editing is enabled whenever a profile is held.
        /// </summary>
        private bool CanEditProfile()
        {
            return profile != null;

        }
        /// <summary>
        /// The argument's string form must parse as a Guid; anything else leaves SelectedTag
        /// unchanged. A valid Guid that matches no tag yields null, which clears the tag filter so
        /// all journals show.
        /// </summary>
        private void SetTagFilterMethod(object tagId)
        {
            Guid result;
            if (Guid.TryParse(tagId.ToString(), out result))
            {
                SelectedTag = tags.FirstOrDefault(t => t.TagId.Equals(result));
            }
        }

        public Profile Profile
        {
            get { return this.profile; }
        }

        private bool CanSetTagFilter(object tagId)
        {
            return true;
        }

        #region JournalView        
        /// <summary>
        /// Created on first access and sorted by Start, newest first. cvs is assigned before
        /// JournalsView is read, because JournalsView reads CVS again; if cvs were still null, that
        /// read would keep building new sources without end.
        /// </summary>
        public CollectionViewSource CVS
        {
            get
            {
                if (cvs == null)
                {
                    cvs = new CollectionViewSource();
                    cvs.Source = Items;
                    cvs.SortDescriptions.Clear();
                    cvs.SortDescriptions.Add(new SortDescription("Start", ListSortDirection.Descending));
                    // Hooks Filter into the view so every Refresh checks each journal against the
                    // active criterion again.
                    JournalsView.Filter = Filter;
                    RaisePropertyChanged("JournalsView");

                }

                return cvs;
            }
            set { cvs = value; }
        }
        public ICollectionView JournalsView
        {
            get { return CVS.View; }
        }

        #endregion

        /// <summary>
        /// Resolved from the container on every read, so the binding gets whatever ITagsView
        /// instance the container exports.
        /// </summary>
        public IView PaneContent
        {
            get { return ModuleController.Container.GetExportedValue<ITagsView>(); }
        }

        #region TagsView        

        internal void RefreshView()
        {
            if (CVS != null && CVS.View != null)
                CVS.View.Refresh();

        }

        /// <summary>
        /// Stored as a plain double on the profile. The getter always builds a pixel GridLength,
        /// and the setter keeps only the numeric part and ignores the unit.
        /// </summary>
        public GridLength ColumnTagWidth
        {
            get { return new GridLength(Profile.GridSplitterWidth); }
            set { Profile.GridSplitterWidth = value.Value; }
        }

        public bool IsNameSort
        {
            get { return Profile.IsNameSort; }
            set
            {
                Profile.IsNameSort = value;
                SetTagsSort();
                RaisePropertyChanged("IsNameSort");
            }
        }

        /// <summary>
        /// Name sort runs A to Z and date sort runs newest first. It works on cvsTags directly, so
        /// cvsTags must already exist, as it does once CVSTags has been read.
        /// </summary>
        private void SetTagsSort()
        {
            cvsTags.View.SortDescriptions.Clear();
            cvsTags.View.SortDescriptions.Add(new SortDescription(IsNameSort ? "Name" : "Date", IsNameSort ? ListSortDirection.Ascending : ListSortDirection.Descending));
        }

        /// <summary>
        /// Built lazily over the shared tags. The sort is set before the filter so the first view
        /// already has both, and new tags trigger a refresh through ViewCollectionChanged.
        /// </summary>
        public CollectionViewSource CVSTags
        {
            get
            {
                if (cvsTags == null)
                {
                    cvsTags = new CollectionViewSource();
                    cvsTags.Source = tags;
                    SetTagsSort();
                    cvsTags.View.Filter = TagsFilter;
                    cvsTags.View.CollectionChanged += ViewCollectionChanged;
                   
                }

                return cvsTags;
            }
        }

        /// <summary>
        /// With SelectedCategory 3, only this profile's tags whose Category is 3 pass. With 0 or
        /// -1, every tag of this profile passes. Objects that are not Tag are dropped.
        /// </summary>
        private bool TagsFilter(object obj)
        {
            var tag = obj as Tag;
            if (tag != null)
            {
                if (SelectedCategory == 0 || SelectedCategory == -1)
                    return tag.ProfileId.Equals(profile.ProfileId);
                
                else
                    return tag.ProfileId.Equals(profile.ProfileId) && (tag.Category == SelectedCategory);
            }
            return false;

        }

        /// <summary>
        /// On additions the view is refreshed so the new tag goes through TagsFilter and the sort
        /// again.
        /// </summary>
        private void ViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
                cvsTags.View.Refresh();
        }
        public ICollectionView TagsView
        {
            get { return CVSTags.View; }
        }

        internal void RefreshTagsView()
        {
            if (CVSTags != null && CVSTags.View != null)
                CVSTags.View.Refresh();

        }

        /// <summary>
        /// Setting it also raises SelectedCategoryText and refreshes the tag view, which makes the
        /// CVSTags getter create the view if needed.
        /// </summary>
        public int SelectedCategory
        {
            get { return this.selectedCategory; }
            set
            {
                this.selectedCategory = value;
                RaisePropertyChanged("SelectedCategory");
                RaisePropertyChanged("SelectedCategoryText");
                CVSTags.View.Refresh();
            }
        }

        /// <summary>
        /// Maps category numbers 0 to 8 to localized labels; -1 and any other value give an empty
        /// string. The empty setter means writes from a two-way binding have no effect.
        /// </summary>
        public string SelectedCategoryText
        {
            get
            {
                switch (SelectedCategory)
                {
                    case 0: return Strings.AllRecords;
                    case 1: return Strings.Problems;
                    case 2: return Strings.Symptoms;
                    case 3: return Strings.Triggers;
                    case 4: return Strings.Medications;
                    case 5: return Strings.Procedures;
                    case 6: return Strings.Analyses;
                    case 7: return Strings.Trackers;
                    case 8: return Strings.Doctors;
                    default:
                        return string.Empty;
                }
            }
            set { }
        }
        #endregion

        #region Toolbar Commands

        private ICommand closeProfile, addTag, print, openFile;
        private DelegateCommand editTag, deleteTag, setTagFilter, resetTagFilter;

        public ICommand CloseProfile
        {
            get { return closeProfile; }
            set
            {
                closeProfile = value;
                RaisePropertyChanged("CloseProfile");
            }
        }
        public ICommand AddTag
        {
            get { return addTag; }
            set
            {
                addTag = value;
                RaisePropertyChanged("AddTag");
            }
        }

        public ICommand Print
        {
            get { return print; }
            set
            {
                print = value;
                RaisePropertyChanged("Print");
            }
        }
        public ICommand OpenFile
        {
            get { return openFile; }
            set
            {
                openFile = value;
                RaisePropertyChanged("OpenFile");
            }
        }

        /// <summary>
        /// The argument's string form goes to Process.Start, which opens it with the shell's
        /// associated program. Any exception is shown as a warning over this view instead of
        /// propagating.
        /// </summary>
        private void OpenFileMethod(object path)
        {
            try
            {
                Process.Start(path.ToString());
            }
            catch (Exception ex)
            {
                ModuleController.Container.GetExportedValue<IMessageService>().ShowWarning(View, ex.Message);
            }
        }

        /// <summary>
        /// Enabled for a null or empty argument and for an existing file; a non-empty path to a
        /// missing file disables it.
        /// </summary>
        private bool CanOpenFile(object path)
        {
            return path == null || string.IsNullOrEmpty(path.ToString()) || System.IO.File.Exists(path.ToString());
        }

        public DelegateCommand EditTag
        {
            get { return editTag; }
            set
            {
                editTag = value;
                RaisePropertyChanged("EditTag");
            }
        }
        public DelegateCommand DeleteTag
        {
            get { return deleteTag; }
            set
            {
                deleteTag = value;
                RaisePropertyChanged("DeleteTag");
            }
        }
        public DelegateCommand SetTagFilter
        {
            get { return this.setTagFilter; }
            set
            {
                this.setTagFilter = value;
                RaisePropertyChanged("SetTagFilter");
            }
        }
        public DelegateCommand ResetTagFilter
        {
            get { return this.resetTagFilter; }
            set
            {
                this.resetTagFilter = value;
                RaisePropertyChanged("ResetTagFilter");
            }
        }

        #endregion

        #region Filter

        private Tag selectedTag;
        private string searchText;
        /// <summary>
        /// The single criterion Filter applies. Each change of SelectedTag or SearchText overwrites
        /// it, so setting one criterion stops the other from filtering.
        /// </summary>
        private FilterMode mode;

        public Tag SelectedTag
        {
            get { return selectedTag; }
            set
            {
                selectedTag = value;
                RaisePropertyChanged("SelectedTag");
                ApplyFilter(FilterMode.Tag);
            }
        }
        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                RaisePropertyChanged("SearchText");
                ApplyFilter(FilterMode.Search);
            }
        }
        /// <summary>
        /// Records the mode before refreshing, since Refresh calls Filter for each item and Filter
        /// reads mode. It then re-queries EditTag and DeleteTag, which must have been assigned by
        /// then.
        /// </summary>
        private void ApplyFilter(FilterMode filtermode)
        {
            mode = filtermode;
            CVS.View.Refresh();
            UpdateCommands();
        }
        public bool Filter(object journal)
        {
            var currJournal = journal as Journal;
            if (currJournal != null)
            {
                switch (mode)
                {
                    case FilterMode.Tag:
                        // With no selected tag every journal passes; otherwise only journals whose
                        // Tags contain it.
                        return SelectedTag != null ? currJournal.Tags.Contains(SelectedTag) : true;
                    case FilterMode.Search:
                        // Searches of one or two characters do not filter: "ab" lets every journal
                        // pass, while "abc" starts matching.
                        if (!string.IsNullOrEmpty(SearchText) && SearchText.Length < 3)
                            return true;
                        // Each journal receives the current search text before matching, so it is
                        // set even when the text is empty.
                        currJournal.SearchText = SearchText;
                        // Case-insensitive substring match on TextTag after ToLower on both sides;
                        // a journal with an empty TextTag fails any non-empty search. For example,
                        // "asth" matches TextTag "Asthma".
                        return string.IsNullOrEmpty(SearchText) ? true :
                            (!string.IsNullOrEmpty(currJournal.TextTag) && currJournal.TextTag.ToLower().Contains(SearchText.ToLower()));
                }
            }
            // Objects that are not Journal, and any mode other than Tag or Search, are excluded.
            return false;
        }

        private void UpdateCommands()
        {
            EditTag.RaiseCanExecuteChanged();
            DeleteTag.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
