/*
 * Dialog view model for writing one journal record: its text with tags, and its attached files.
 * The constructor turns the journal's stored text into display text using the entity service's
 * tags. It also builds a name-sorted view of the profile's tags filtered by TagFilter and copies
 * the journal's files into a separate Files collection. Commands open the tag picker and insert
 * the chosen tag's hash name into the view, attach a file picked in an open dialog or a webcam
 * picture saved under My Pictures, and remove or open the selected file. Text and Files are
 * working copies; nothing here writes them back to the journal.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.IO;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;

    using SoltaRia.GooPatient.Applications.Controllers;
    using SoltaRia.GooPatient.Applications.Helpers;
    using SoltaRia.GooPatient.Applications.Services;
    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;
    using System.Diagnostics;
    using File = SoltaRia.GooPatient.Domain.File;

    public class JournalRecordViewModel : WindowViewModel<IJournalRecordView>
    {
        private string tagFilter;
        private Tag selectedTag;
        private readonly CollectionViewSource cvs;
        private string text;
        private File selectedFile;
        private ICommand insertTag;
        private ICommand attachFile;
        private DelegateCommand deleteFile;
        private DelegateCommand openFile;
        private ICommand captureImage;

        public JournalRecordViewModel(IJournalRecordView view,Journal journal)
            : base(view)
        {
            Journal = journal;

            InsertTag = new DelegateCommand(InsertTagMethod, CanInsertTag);
            AttachFile = new DelegateCommand(AttachFileMethod, CanAttachFile);
            DeleteFile = new DelegateCommand(DeleteFileMethod, CanDeleteFile);
            CaptureImage = new DelegateCommand(CaptureImageMethod, CanCaptureImage);
            OpenFile = new DelegateCommand(OpenFileMethod, CanOpenFile);

            // Text starts from what Journal.GetRealText makes of the stored text using the
            // service's full Tags list, while the tag view below uses only the profile's tags.
            text = Journal.GetRealText(journal.Text, ModuleController.Container.GetExportedValue<IEntityService>().Tags);

            cvs = new CollectionViewSource { Source = ModuleController.Container.GetExportedValue<IEntityService>().GetProfileTags(journal.ProfileId) };
            cvs.SortDescriptions.Clear();
            cvs.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
            // The filter is set after the sort, so the view is filtered from the start; with
            // TagFilter still null, TagsFilter hides every tag until something is typed.
            TagsView.Filter = TagsFilter;

            // Files is a copy, so attaching or deleting files here leaves journal.Files as it was.
            Files = new ObservableCollection<File>(journal.Files);
        }

        public ObservableCollection<File> Files { get; set; }

        public string TagFilter
        {
            get { return tagFilter; }
            set
            {
                tagFilter = value;
                RaisePropertyChanged("TagFilter");

                // For an empty value the view is not refreshed and SelectedTag is kept, so the
                // list goes on showing the matches of the previous filter.
                if (TagsView != null && !string.IsNullOrEmpty(value))
                {
                    // Refresh runs first, so the search covers the list as filtered by the new
                    // value.
                    TagsView.Refresh();
                    // Picks the first match in the view's sorted order; typing "ba" over "Back
                    // pain" and "Bad sleep" selects "Back pain", and the result is null when
                    // nothing matches.
                    SelectedTag = TagsView.Cast<Tag>().FirstOrDefault(t => t.Name.ToLower().StartsWith(value.ToLower()));
                }
            }
        }

        public Tag SelectedTag
        {
            get { return selectedTag; }
            set
            {
                selectedTag = value;
                RaisePropertyChanged("SelectedTag");
            }
        }

        public bool TagsFilter(object tag)
        {
            Tag t = tag as Tag;

            // Case-insensitive prefix match; an empty filter or an item that is not a Tag matches
            // nothing.
            return (!string.IsNullOrEmpty(TagFilter) && t != null && t.Name.ToLower().StartsWith(TagFilter.ToLower()));
        }

        public ICollectionView TagsView
        {
            get { return cvs.View; }
        }

        public Journal Journal { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                RaisePropertyChanged("Text");
            }
        }

        public File SelectedFile
        {
            get { return selectedFile; }
            set
            {
                selectedFile = value;
                RaisePropertyChanged("SelectedFile");
                // Delete and Open depend only on a file being selected, so both are re-evaluated
                // on every selection change.
                DeleteFile.RaiseCanExecuteChanged();
                OpenFile.RaiseCanExecuteChanged();
            }
        }

        public ICommand InsertTag
        {
            get { return insertTag; }
            set
            {
                insertTag = value;
                RaisePropertyChanged("InsertTag");
            }
        }

        public ICommand AttachFile
        {
            get { return attachFile; }
            set
            {
                attachFile = value;
                RaisePropertyChanged("AttachFile");
            }
        }

        public DelegateCommand DeleteFile
        {
            get { return deleteFile; }
            set
            {
                deleteFile = value;
                RaisePropertyChanged("DeleteFile");
            }
        }

        public DelegateCommand OpenFile
        {
            get { return openFile; }
            set
            {
                openFile = value;
                RaisePropertyChanged("OpenFile");
            }
        }

        public ICommand CaptureImage
        {
            get { return captureImage; }
            set
            {
                captureImage = value;
                RaisePropertyChanged("CaptureImage");
            }
        }

        private void InsertTagMethod()
        {
            InsertTagViewModel viewModel = new InsertTagViewModel(ModuleController.Container.GetExportedValue<IInsertTagView>(), this.Journal);

            // The tag is inserted only when the dialog is confirmed and a tag was chosen;
            // InsertTagViewModel's CanOk already requires a selection.
            if (viewModel.ShowDialog(ViewCore) && viewModel.SelectedTag != null)
            {
                ViewCore.InsertTag(viewModel.SelectedTag.HashName);
            }
        }

        private bool CanInsertTag()
        {
            return true;
        }

        private void AttachFileMethod()
        {
            try
            {
                List<FileType> fileTypes = new List<FileType>();
                // A single filter entry, so any file can be chosen.
                fileTypes.Add(new FileType("All Files", ".*"));

                FileDialogResult result = ModuleController.Container.GetExportedValue<IFileDialogService>().ShowOpenFileDialog(View, fileTypes);

                if (result.IsValid)
                {
                    AddFile(result.FileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the dialog or in adding the file is shown as a warning instead of
                // propagating out of the command.
                ModuleController.Container.GetExportedValue<IMessageService>().ShowWarning(View, ex.Message);
            }
        }

        private void AddFile(string filepath)
        {
            // Only Path is set on the new File, which goes into the working Files list, not into
            // the journal.
            File f = new File();
            f.Path = filepath;
            Files.Add(f);
        }

        private bool CanAttachFile()
        {
            return true;
        }

        private void DeleteFileMethod()
        {
            // Removes the file from the working list only; with no selection, CanDeleteFile keeps
            // the command disabled.
            Files.Remove(SelectedFile);
        }

        private bool CanDeleteFile()
        {
            return SelectedFile != null;
        }

        private void OpenFileMethod()
        {
            try
            {
                // The path is passed to Process.Start; a missing file or a failed start is caught
                // and reported as an error.
                Process.Start(SelectedFile.Path);
            }
            catch (Exception ex)
            {
                ModuleController.Container.GetExportedValue<IMessageService>().ShowError(View, ex.Message);
            }
        }

        private bool CanOpenFile()
        {
            return SelectedFile != null;
        }

        private void CaptureImageMethod()
        {
            WebCameraViewModel viewModel = new WebCameraViewModel(ModuleController.Container.GetExportedValue<IWebCameraView>());

            if (viewModel.ShowDialog(View))
            {
                // A new GUID gives each capture its own file name in the user's pictures folder.
                string pictureLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), Guid.NewGuid().ToString() + ".jpg");

                // The picture is attached only if the camera produced an image, the save succeeded
                // and the file exists afterwards; otherwise the capture is dropped without a
                // message.
                if(viewModel.Image != null && ImageHelper.SaveImageToDisk(viewModel.Image, pictureLocation,".jpg"))
                {
                    if (!string.IsNullOrEmpty(pictureLocation) && System.IO.File.Exists(pictureLocation))
                    { 
                        AddFile(pictureLocation);
                    }
                }
            }
        }

        private bool CanCaptureImage()
        {
            return true;
        }
    }
}
