/*
 * Creates, edits, deletes and prints profiles. The controller is a non-shared MEF export, so each
 * container request gets a new instance, with its services injected by the importing constructor.
 * Profile must be set before Initialize, which builds the profile view model and one child
 * controller per profile section. Each child controller gets the profile and the profile view as
 * its dialog owner, and Initialize puts each section's view onto the view model. CreateProfile and
 * EditProfile set Profile and call Initialize themselves, while DeleteProfile needs neither.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace SoltaRia.GooPatient.Applications.Controllers
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ProfileController : Controller
    {
        private readonly IShellService shellService;
        private readonly IEntityService entityService;
        private readonly ShellViewModel shellViewModel;
        private readonly IEntityController entityController;
        private ProfileViewModel profileViewModel;


        [ImportingConstructor]
        public ProfileController(ShellViewModel shellViewModel, IShellService shellService, 
            IEntityService entityService, IEntityController entityController)
        {
            this.shellService = shellService;
            this.entityService = entityService;
            this.shellViewModel = shellViewModel;
            this.entityController = entityController;
        }

        public Profile Profile { get; set; }

        public void Initialize()
        {
            // Validates the profile before the dialog shows it; Profile must not be null here.
            Profile.TryValidate();

            profileViewModel = new ProfileViewModel(ModuleController.Container.GetExportedValue<IProfileView>(), this.Profile);

            profileViewModel.PrintProfile = new DelegateCommand(PrintProfileMethod, CanPrintProfile);

            InitConditionsController();
            InitMedicationsController();
            InitProceduresController();
            InitImmunizationsController();
            InitAllergiesController();
            InitInsurancesController();
            InitEmergencysController();
        }

        private void InitConditionsController()
        {
            // Each section's controller is built, initialised, and then its view is handed to the
            // profile view model; the same pattern repeats for every section below.
            var conditionsController = new ConditionsController(Profile, this.profileViewModel.View);
            conditionsController.Initialize();
            profileViewModel.ConditionsView = conditionsController.ConditionsView;
        }

        private void InitMedicationsController()
        {
            var medicationsController = new MedicationsController(Profile, this.profileViewModel.View);
            medicationsController.Initialize();
            profileViewModel.MedicationsView = medicationsController.MedicationsView;
        }

        private void InitProceduresController()
        {
            var proceduresController = new ProceduresController(Profile, this.profileViewModel.View);
            proceduresController.Initialize();
            profileViewModel.ProceduresView = proceduresController.ProceduresView;
        }

        private void InitImmunizationsController()
        {
            var immunizationsController = new ImmunizationsController(Profile, this.profileViewModel.View);
            immunizationsController.Initialize();
            profileViewModel.ImmunizationsView = immunizationsController.ImmunizationsView;
        }

        private void InitAllergiesController()
        {
            var allergiesController = new AllergiesController(Profile, this.profileViewModel.View);
            allergiesController.Initialize();
            profileViewModel.AllergiesView = allergiesController.AllergiesView;
        }

        private void InitInsurancesController()
        {
            var insurancesController = new InsurancesController(Profile, this.profileViewModel.View);
            insurancesController.Initialize();
            profileViewModel.InsurencesView = insurancesController.InsurancesView;
        }

        private void InitEmergencysController()
        {
            var emergencysController = new EmergencysController(Profile, this.profileViewModel.View);
            emergencysController.Initialize();
            profileViewModel.EmergencysView = emergencysController.EmergencysView;
        }

        public void CreateProfile()
        {
            // With any profile already stored, the purchase dialog is shown and no profile is
            // created.
            if (entityService.Profiles.Count > 0)
            {
                BuyNowViewModel buyVm = new BuyNowViewModel(ModuleController.Container.GetExportedValue<IBuyNowView>());
                buyVm.ShowDialog(this.shellService.ShellView);
            }
            else // only one profile 
            {
                Profile = new Profile();
                Profile.Salt = "Not Set";
                Initialize();
                // The new profile is added and saved only on OK; on cancel it is dropped.
                if (profileViewModel.ShowDialog(shellService.ShellView))
                {
                    entityService.Profiles.Add(Profile);
                    entityController.Save();
                }
            }
        }

        public void EditProfile(Profile profile, object owner)
        {
            Profile = profile;
            Initialize();

            // Edit mode starts after Initialize and before the dialog opens, so Cancel can restore
            // the profile.
            Profile.BeginEdit();
            if (profileViewModel.ShowDialog(owner))
            {
                Profile.EndEdit();
                entityController.Save();
                Profile.Refresh();
            }
            else
            {
                // Cancel reverts the edit state, the profile's own tracked changes and those of
                // its related objects.
                Profile.CancelEdit();
                Profile.RejectChanges();
                Profile.RejectObjectGraphChanges();
            }
        }

        /// <summary>
        /// Removes and saves at once, with no confirmation here; JournalHealthController asks the
        /// user before calling this.
        /// </summary>
        public void DeleteProfile(Profile profile)
        {

                entityService.Profiles.Remove(profile);
                entityController.Save();
            
        }

        #region Private Methods
        private void PrintProfileMethod()
        {
            var selectPrintViewModel = new SelectPrintProfileViewModel(ModuleController.Container.GetExportedValue<ISelectPrintProfileView>());

            // The report prints only after the selection dialog returns OK.
            if (selectPrintViewModel.ShowDialog(this.profileViewModel.View))
            {
                IReportView reportView;

                // The IsCardReport setting chooses between the card report view and the full
                // profile report view.
                if (Properties.Settings.Default.IsCardReport)
                    reportView = ModuleController.Container.GetExportedValue<ICardReportView>();
                else
                    reportView = ModuleController.Container.GetExportedValue<IProfileReportView>();

                PrintViewModel printViewModel = new PrintViewModel(ModuleController.Container.GetExportedValue<IPrintView>(), reportView, Profile);
                printViewModel.ShowDialog(this.profileViewModel.View);
            }
        }
        private bool CanPrintProfile()
        {
            return true;
        }
         #endregion

    }
}
