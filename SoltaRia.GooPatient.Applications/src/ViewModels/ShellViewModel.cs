/*
 * Coordinates the main window. The constructor restores the saved window bounds from Settings and
 * builds the four profile commands, and ViewClosed writes the bounds back. SelectedProfile drives
 * the profile commands: every change re-queries their CanExecute predicates. Edit, delete and load
 * each pass VerifyProfile first, and they resolve controllers and services from
 * ModuleController.Container at the moment of use. Loading sets JournalHealthView, and clearing it
 * returns the window to the start screen through IsStartVisible.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows.Input;

using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.Properties;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Resources;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
	[Export]
	public class ShellViewModel : ViewModel<IShellView>
	{
		private readonly IMessageService messageService;
		private readonly IShellService shellService;
		private readonly DelegateCommand aboutCommand;
		private ICommand saveCommand;
		private ICommand exitCommand;
		private string databasePath;
        private DelegateCommand createProfile;
        private DelegateCommand editProfile;
        private DelegateCommand deleteProfile;
        private DelegateCommand loadProfile;
        private ObservableCollection<Profile> profiles;
        private Profile selectedProfile;
        private string busyMessage;
		private bool isBusy;

		/// <summary>
		/// MEF supplies all four services; presentationService is only read for the virtual screen
		/// size here and is not kept.
		/// </summary>
		[ImportingConstructor]
		public ShellViewModel(IShellView view, IMessageService messageService, IPresentationService presentationService, IShellService shellService)
			: base(view)
		{
			this.messageService = messageService;
			this.shellService = shellService;

			aboutCommand = new DelegateCommand(ShowAboutMessage);

			// Closing goes through ViewClosing to this model's own Closing event, and Closed
			// stores the layout.
			view.Closing += ViewClosing;
			view.Closed += ViewClosed;

			// Restore layout
			if (Settings.Default.Left >= 0 && Settings.Default.Top >= 0 && Settings.Default.Width > 0 && Settings.Default.Height > 0 &&
				Settings.Default.Left + Settings.Default.Width <= presentationService.VirtualScreenWidth &&
				Settings.Default.Top + Settings.Default.Height <= presentationService.VirtualScreenHeight)
			{
				// Reached only when the whole saved rectangle lies inside the virtual screen. For
				// example, Left 1500 plus Width 600 on a 1920-wide screen gives 2100, so all four
				// bounds are ignored and the view keeps its own size and position.
				ViewCore.Left = Settings.Default.Left;
				ViewCore.Top = Settings.Default.Top;
				ViewCore.Height = Settings.Default.Height;
				ViewCore.Width = Settings.Default.Width;
			}
			// Applied even when the bounds were rejected, so a maximized window stays maximized.
			ViewCore.IsMaximized = Settings.Default.IsMaximized;

            // Commands are created after the layout restore; SelectedProfile must not be set
            // before this, because UpdateProfileCommands would dereference null commands.
            CreateProfile = new DelegateCommand(CreateProfileMethod, CanCreateProfile);
            // Create is always enabled, while Edit, Delete and Load need a selected profile.
            EditProfile= new DelegateCommand(EditProfileMethod, CanEditProfile); 
            DeleteProfile= new DelegateCommand(DeleteProfileMethod, CanDeleteProfile);
            LoadProfile = new DelegateCommand(LoadProfileMethod, CanLoadProfile);

           
		}
        /// <summary>
        /// Replacing the collection notifies bindings but leaves SelectedProfile unchanged.
        /// </summary>
        public ObservableCollection<Profile> Profiles
        {
            get { return profiles; }
            set
            {
                profiles = value;
                RaisePropertyChanged("Profiles");
            }
        }

        public Profile SelectedProfile
        {
            get { return selectedProfile; }
            set
            {
                selectedProfile = value;
                RaisePropertyChanged("SelectedProfile");
                // Every profile command depends on whether a profile is selected.
                UpdateProfileCommands();
            
            }
        }

        /// <summary>
        /// Called only from the SelectedProfile setter. Setting SelectedProfile to null disables
        /// Edit, Delete and Load on the next query, while Create stays enabled.
        /// </summary>
        private void UpdateProfileCommands()
        {
            this.CreateProfile.RaiseCanExecuteChanged();
            this.EditProfile.RaiseCanExecuteChanged();
            this.DeleteProfile.RaiseCanExecuteChanged();
            this.LoadProfile.RaiseCanExecuteChanged();
        }

        private void CreateProfileMethod()
        {
            // A controller is resolved from the container on every call rather than held in a
            // field.
            ProfileController profileController =
            ModuleController.Container.GetExportedValue<ProfileController>();
            profileController.CreateProfile();
        }

        private bool CanCreateProfile()
        {
            return true;
        }

        private void EditProfileMethod()
        {
            if (VerifyProfile())
            {
                ProfileController profileController = ModuleController.Container.GetExportedValue<ProfileController>();
                // View is passed so the edit can use the shell as its owner.
                profileController.EditProfile(SelectedProfile, this.View);
            }
        }

        private bool CanEditProfile()
        {
            return SelectedProfile != null;
        }

        private void DeleteProfileMethod()
        {
            // The question is asked before the password check, so a protected profile is still
            // named before verification.
            var result = ModuleController.Container.GetExportedValue<IMessageService>().ShowQuestion((View), string.Format(Strings.DeleteProfileMessage, SelectedProfile.ProfileName));
            // A null result, such as a dismissed dialog, counts as no.
            if (result.HasValue && result.Value && VerifyProfile())
            {
                ProfileController profileController = ModuleController.Container.GetExportedValue<ProfileController>();
                // Runs only after a yes answer and a passed password check; this method does not
                // itself change Profiles or SelectedProfile.
                profileController.DeleteProfile(SelectedProfile);    

            }
           
        }

        private bool CanDeleteProfile()
        {
            return SelectedProfile != null;
        }

        /// <summary>
        /// Publicly settable, and it keeps the last loaded controller even after CloseProfileMethod
        /// clears the view.
        /// </summary>
        public JournalHealthController JournalHealthController { set; get; }

        private void LoadProfileMethod()
        {
            if (VerifyProfile())
            {
                // A new controller is built on every load; the previous one is simply replaced.
                JournalHealthController = new JournalHealthController(SelectedProfile,View);
                // Initialize runs before JournalHealthView is read from the controller.
                JournalHealthController.Initialize();
                // Setting this hides the start screen through IsStartVisible.
                JournalHealthView = JournalHealthController.JournalHealthView;
            }
            
        }

        private bool CanLoadProfile()
        {
            return SelectedProfile != null;
        }

        /// <summary>
        /// Leaves JournalHealthController as it is; only the displayed view is cleared.
        /// </summary>
        public void CloseProfileMethod()
        {
            // Clears the journal view, which makes IsStartVisible true again.
            JournalHealthView = null;
        }

        /// <summary>
        /// Profiles with a null or empty password pass without a prompt; otherwise the result of
        /// the password dialog decides.
        /// </summary>
        private bool VerifyProfile()
        {

            // With no selection this also returns true, which is why callers rely on the
            // CanExecute guards. A password of "" passes without a prompt, while any non-empty
            // password opens the dialog.
            if ((SelectedProfile != null) && (!string.IsNullOrEmpty(SelectedProfile.Password)))
            {
                PasswordViewModel passwordViewModel =
                     new PasswordViewModel(ModuleController.Container.GetExportedValue<IPasswordView>(), SelectedProfile);
                // The dialog gets the shell view as owner, and its bool result is returned
                // unchanged.
                if (passwordViewModel.ShowDialog(View))
                {
                   return true;
                }
                else
                    return false;
            }
           return true;
        }
       

		/// <summary>
		/// Product name and version joined by one space; ShowAboutMessage shows this same text.
		/// </summary>
		public string Title { get { return string.Format("{0} {1}", ApplicationInfo.ProductName, ApplicationInfo.Version); } }
		
        public IShellService ShellService { get { return shellService; } }
		
        /// <summary>
        /// Unlike the command setters, BusyMessage and IsBusy notify on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public string BusyMessage
		{
			get { return busyMessage; }
			set
			{
				busyMessage = value;
				RaisePropertyChanged("BusyMessage");
			}
		}
		
        public bool IsBusy
		{
			get { return isBusy; }
			set
			{
				isBusy = value;
				RaisePropertyChanged("IsBusy");
			}
		}

        public DelegateCommand CreateProfile
        {
            get { return createProfile; }
            set
            {
                // Notifies only when a different command instance is assigned; EditProfile,
                // DeleteProfile and LoadProfile follow the same pattern.
                if (createProfile != value)
                {
                    createProfile = value;
                   
                    RaisePropertyChanged("CreateProfile");
                }
            }
        }

        public DelegateCommand EditProfile
        {
            get { return editProfile; }
            set
            {
                if (editProfile != value)
                {
                    editProfile = value;

                    RaisePropertyChanged("EditProfile");
                }
            }
        }

        public DelegateCommand DeleteProfile
        {
            get { return deleteProfile; }
            set
            {
                if (deleteProfile != value)
                {
                    deleteProfile = value;

                    RaisePropertyChanged("DeleteProfile");
                }
            }
        }

        public DelegateCommand LoadProfile
        {
            get { return loadProfile; }
            set
            {
                if (loadProfile != value)
                {
                    loadProfile = value;

                    RaisePropertyChanged("LoadProfile");
                }
            }
        }

		public ICommand AboutCommand { get { return aboutCommand; } }

		/// <summary>
		/// This class never assigns SaveCommand or ExitCommand, so each stays null until set
		/// through its public setter.
		/// </summary>
		public ICommand SaveCommand
		{
			get { return saveCommand; }
			set
			{
				if (saveCommand != value)
				{
					saveCommand = value;
					RaisePropertyChanged("SaveCommand");
				}
			}
		}

		public ICommand ExitCommand
		{
			get { return exitCommand; }
			set
			{
				if (exitCommand != value)
				{
					exitCommand = value;
					RaisePropertyChanged("ExitCommand");
				}
			}
		}

		/// <summary>
		/// Starts true, and the setter notifies only on a real change.
		/// </summary>
		private bool isValid = true;

		public bool IsValid
		{
			get { return isValid; }
			set
			{
				if (isValid != value)
				{
					isValid = value;
					RaisePropertyChanged("IsValid");
				}
			}
		}

		/// <summary>
		/// Held and announced here only; no code in this class reads the path.
		/// </summary>
		public string DatabasePath
		{
			get { return databasePath; }
			set
			{
				if (databasePath != value)
				{
					databasePath = value;
					RaisePropertyChanged("DatabasePath");
				}
			}
		}

		public event CancelEventHandler Closing;

		private object journalHealthView;

		/// <summary>
		/// Assigning the same value still raises both notifications.
		/// </summary>
		public object JournalHealthView
		{
			get { return journalHealthView; }
			set
			{
				journalHealthView = value;
				RaisePropertyChanged("JournalHealthView");
                // IsStartVisible is derived from this property, so it needs its own notification.
                RaisePropertyChanged("IsStartVisible");
			}
		}

        public bool IsStartVisible
        {
            get { return JournalHealthView == null; }
            // The setter is empty so that a two-way binding does not fail; the value always comes
            // from JournalHealthView.
            set { }
        }
        public void Show()
        {
            ViewCore.Show();
        }
		public void Close()
		{
			ViewCore.Close();
		}

		/// <summary>
		/// The view's own CancelEventArgs is passed through, so a handler that sets Cancel stops
		/// the window from closing.
		/// </summary>
		protected virtual void OnClosing(CancelEventArgs e)
		{
			if (Closing != null)
				Closing(this, e);
		}

		private void ViewClosing(object sender, CancelEventArgs e)
		{
			OnClosing(e);
		}

		/// <summary>
		/// Runs on Closed rather than Closing, so a close that gets cancelled stores nothing.
		/// </summary>
		private void ViewClosed(object sender, EventArgs e)
		{
			// Store layout
			Settings.Default.Left = ViewCore.Left;
			Settings.Default.Top = ViewCore.Top;
			Settings.Default.Height = ViewCore.Height;
			Settings.Default.Width = ViewCore.Width;
			// Stored alongside the bounds; on the next start the constructor applies it whether or
			// not the bounds were accepted.
			Settings.Default.IsMaximized = ViewCore.IsMaximized;
		}

		private void ShowAboutMessage()
		{
			// The shell view is the owner of the message.
			messageService.ShowMessage(View, Title);
		}
	}
}
