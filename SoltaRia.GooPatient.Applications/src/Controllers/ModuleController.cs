/*
 * Runs the application's top-level lifecycle as the exported IModuleController. The constructor
 * stores the composition container in the static Container, which other controllers and view
 * models use to look up services. It also sets up cultures and hands the shell view to the shell
 * service. Initialize starts the entity controller and wires the exit command, Run shows the
 * shell, and Shutdown shuts the entity controller down and saves the user settings. Closing the
 * shell first saves pending entity changes or asks the user about them.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Configuration;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using SoltaRia.GooPatient.Applications.Helpers;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Resources;

namespace SoltaRia.GooPatient.Applications.Controllers
{
    [Export(typeof(IModuleController))]
    public class ModuleController:Controller, IModuleController
    {
        public static bool IsFree
        {
            get { return true; }
        }

        public static bool IsCheckAdvFileExist;

        public static bool IsAdversting;

        /// <summary>
        /// This is null until the constructor runs, so static lookups through it need this
        /// controller to have been composed first.
        /// </summary>
        public static CompositionContainer Container { get; private set; }

        private readonly IMessageService messageService;
        private readonly IEntityController entityController;
        private readonly ProfileController profileController;
        private readonly IShellService shellService;
        private readonly ShellViewModel shellViewModel;
        private readonly DelegateCommand exitCommand;

        [ImportingConstructor]
        public ModuleController(CompositionContainer container,IMessageService messageService, IPresentationService presentationService, IEntityController entityController, ProfileController profileController, ShellService shellService, ShellViewModel shellViewModel)
        {
            Container = container;
            presentationService.InitializeCultures();

            this.messageService = messageService;
            this.entityController = entityController;
            this.profileController = profileController;
            this.shellService = shellService;
            this.shellViewModel = shellViewModel;
            shellService.ShellView = shellViewModel.View;

            this.shellViewModel.Closing += ShellViewModelClosing;          

            exitCommand = new DelegateCommand(Close);
            // Changing the SelectedLanguage setting only shows a restart message here.
            Properties.Settings.Default.SettingChanging += Default_SettingChanging;
        }


        private void Default_SettingChanging(object sender, SettingChangingEventArgs e)
        {
            if (e.SettingName== "SelectedLanguage")
            {
                messageService.ShowMessage(Strings.RestartProgramMessage);
            }
        }

        public void Initialize()
        {
            entityController.Initialize();
            shellViewModel.ExitCommand = exitCommand;
        }

        public void Run()
        {
            shellViewModel.Show();
        }

        public void Shutdown()
        {
            entityController.Shutdown();
            try
            {
                // Exceptions raised while saving the settings are caught and ignored, so shutdown
                // still completes.
                Properties.Settings.Default.Save();
            }
            catch (System.Exception)
            {

            }
           
        }

        void ShellViewModelClosing(object sender, CancelEventArgs e)
        {
            // Journal view state is saved on every close attempt, before the change check and even
            // if the close is later cancelled.
            var journal = shellViewModel.JournalHealthView as IJournalHealthView;
            if (journal != null)
                   journal.SaveState();     
            if (entityController.HasChanges)
            {
                // With changes that can be saved, a failed Save cancels the close. With changes
                // that cannot be saved, the user decides, and answering No cancels the close so
                // the changes stay.
                if (entityController.CanSave())
                {
                    if (!entityController.Save())
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    e.Cancel = !messageService.ShowYesNoQuestion(shellService.ShellView, Strings.LoseChangesQuestion);
                }
            }

        }

        private void Close()
        {
            shellViewModel.Close();
        }
    }
}
