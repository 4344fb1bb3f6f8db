/*
 * Dialog for picking one of the journal's profile tags, or creating a new one, to insert into a
 * journal record. The profile's tags are loaded once in the constructor. They are shown through a
 * lazily built, name-sorted collection view, filtered by the typed Name and the selected category,
 * and changing either refreshes the view. AddTag saves the typed name as a new tag through the
 * shell's journal controller and selects it. OK is enabled only once a tag is selected and closes
 * the dialog with a true result.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Data;
    using System.Waf.Applications;
    using SoltaRia.GooPatient.Applications.Controllers;
    using SoltaRia.GooPatient.Applications.Helpers;
    using SoltaRia.GooPatient.Applications.Services;
    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;

    public class InsertTagViewModel : WindowViewModel<IInsertTagView>
    {
        private readonly Journal journal;

        private CollectionViewSource cvs;
        private IEnumerable<Tag> tags;
        private int selectedCategory;
        private Tag selectedTag;
        private string name;
        private DelegateCommand addTag;

        public InsertTagViewModel(IInsertTagView view, Journal journal)
            : base(view)
        {
            this.journal = journal;
            this.tags = ModuleController.Container.GetExportedValue<IEntityService>().GetProfileTags(journal.ProfileId);

            AddTag = new DelegateCommand(AddTagMethod, CanAddTag);
        }

        public CollectionViewSource CVS
        {
            get
            {
                // The view is built on first access. TagsView below reads CVS again, which returns
                // the instance just assigned instead of recursing, and the notification tells
                // bindings that the filtered view now exists.
                if (cvs == null)
                {
                    cvs = new CollectionViewSource { Source = Tags };
                    cvs.SortDescriptions.Clear();
                    cvs.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
                    TagsView.Filter = Filter;
                    RaisePropertyChanged("TagsView");
                }

                return cvs;
            }
            set { cvs = value; }
        }

        public System.ComponentModel.ICollectionView TagsView
        {
            get { return CVS.View; }
        }

        public IEnumerable<Tag> Tags
        {
            get { return tags; }
        }


        public int SelectedCategory
        {
            get { return selectedCategory; }
            set
            {
                selectedCategory = value;
                RaisePropertyChanged("SelectedCategory");
                // Refresh reruns Filter over all tags, so the list follows the new category.
                TagsView.Refresh();
            }
        }

        public Tag SelectedTag
        {
            get { return selectedTag; }
            set
            {
                selectedTag = value;
                RaisePropertyChanged("SelectedTag");
                Ok.RaiseCanExecuteChanged();
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
                AddTag.RaiseCanExecuteChanged();
                TagsView.Refresh();
            }
        }

        public DelegateCommand AddTag
        {
            get { return addTag; }
            set
            {
                addTag = value;
                RaisePropertyChanged("AddTag");
            }
        }

        private void AddTagMethod()
        {
            JournalHealthController journalHealthController = ModuleController.Container.GetExportedValue<ShellViewModel>().JournalHealthController;

            if (journalHealthController != null)
            {
                Tag tag = journalHealthController.SaveTag(Name);
                // Clearing Name resets the name filter and disables AddTag again before the new
                // tag is selected, which enables OK.
                Name = string.Empty;
                SelectedTag = tag;
            }
        }

        private bool CanAddTag()
        {
            // A name starting with # is refused; for example "#flu" cannot be added, while "flu"
            // can.
            return !string.IsNullOrEmpty(Name) && !Name.StartsWith("#");
        }

        // Overiden to set this Dialog Result to true 
        public override void OkHandler()
        {
            this.DialogResult = true;
            ViewCore.Close();
        }

        public override bool CanOk()
        {
            return SelectedTag != null;
        }

        private bool Filter(object tag)
        {
            Tag t = tag as Tag;
            bool nameMatches = true;

            // An empty Name, or a tag without a name, counts as a name match. Otherwise the match
            // is a case-insensitive prefix, so Name "he" keeps "Headache".
            if (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(t.Name))
                nameMatches = t.Name.ToLower().StartsWith(Name.ToLower());

            // Category 0 means no category filter. Any other value must equal the tag's nullable
            // Category, so tags without a category are hidden; category 2, for example, keeps only
            // tags whose Category is 2.
            if (SelectedCategory == 0)
                return nameMatches;

            if (t.Category == SelectedCategory && t.Category.HasValue)
                return nameMatches;

            return false;
        }
    }
}
