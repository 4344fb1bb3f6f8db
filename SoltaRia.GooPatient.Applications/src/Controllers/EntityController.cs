/*
 * Opens or creates the local database and saves its changes for the shell. Initialize must run
 * first: it makes the data folder, runs the embedded schema script when the file did not exist
 * yet, hands the context to the entity service and wires the shell's save command. The save
 * command is enabled only while the shell reports valid input and the context has no validation
 * errors. A failed save shows the errors, and Shutdown disposes the context.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Resources;

namespace SoltaRia.GooPatient.Applications.Controllers
{
    /// <summary>
    /// Opens the database file, makes it from the Domain's schema script the first time, and
    /// saves the context's changes.
    /// </summary>
    [Export(typeof(IEntityController))]
    internal class EntityController : Controller, IEntityController
    {
        /// <summary>
        /// Lives in a folder named after the product under the user's local application data.
        /// </summary>
        private const string DatabaseFileName = "GooPatient.db";
        /// <summary>
        /// Must match the embedded resource's full name in the Domain assembly; it is read only
        /// when the database file is first created.
        /// </summary>
        private const string SchemaResourceName = "SoltaRia.GooPatient.Domain.Schema.sql";

        private readonly IEntityService entityService;
        private readonly IMessageService messageService;
        private readonly IShellService shellService;
        private readonly ShellViewModel shellViewModel;
        private readonly DelegateCommand saveCommand;
        /// <summary>
        /// Null until Initialize runs; HasChanges and Shutdown allow for that, while CanSave and
        /// Save need Initialize to have run.
        /// </summary>
        private GooPatientContext entities;

        [ImportingConstructor]
        public EntityController(IEntityService entityService, IMessageService messageService, IShellService shellService, ShellViewModel shellViewModel)
        {
            this.entityService = entityService;
            this.messageService = messageService;
            this.shellService = shellService;
            this.shellViewModel = shellViewModel;
            saveCommand = new DelegateCommand(() => Save(), CanSave);
        }

        public bool HasChanges => entities != null && entities.HasChanges;

        public void Initialize()
        {
            string dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationInfo.ProductName);
            Directory.CreateDirectory(dataDirectory);
            string databasePath = Path.Combine(dataDirectory, DatabaseFileName);
            // Checked before the context runs any command, because running one makes the file
            // exist and the schema would then never be applied.
            bool isNew = !System.IO.File.Exists(databasePath);

            entities = new GooPatientContext(databasePath);
            if (isNew)
            {
                using (var schema = new StreamReader(typeof(GooPatientContext).Assembly.GetManifestResourceStream(SchemaResourceName)))
                {
                    entities.Database.ExecuteSqlCommand(schema.ReadToEnd());
                }
            }
            // Must precede the shell wiring, since Profiles below is read through the entity
            // service's context.
            entityService.Entities = entities;

            shellViewModel.DatabasePath = databasePath;
            shellViewModel.SaveCommand = saveCommand;
            shellViewModel.Profiles = entityService.Profiles;
            // A weak listener, so the shell view model does not keep this controller alive.
            AddWeakEventListener(shellViewModel, ShellViewModelPropertyChanged);
        }

        /// <summary>
        /// False while a view reports invalid input or the pending changes fail validation.
        /// </summary>
        public bool CanSave()
        {
            return shellViewModel.IsValid && !entities.GetValidationErrors().Any();
        }

        /// <summary>
        /// Writes the pending changes; a validation or update failure is shown, and nothing is
        /// written.
        /// </summary>
        public bool Save()
        {
            try
            {
                entities.SaveChanges();
                return true;
            }
            catch (DbEntityValidationException e)
            {
                // One line per invalid entity; GetObjectType turns a proxy type into its entity
                // type, so a profile without a name shows as "Profile is not valid: ProfileName is
                // mandatory".
                messageService.ShowError(shellService.ShellView, string.Join(Environment.NewLine, e.EntityValidationErrors.Select(r =>
                    string.Format(CultureInfo.CurrentCulture, Strings.EntityInvalid, ObjectContext.GetObjectType(r.Entry.Entity.GetType()).Name,
                        string.Join(" ", r.ValidationErrors.Select(v => v.ErrorMessage))))));
            }
            catch (DbUpdateException e)
            {
                // The innermost exception carries the database's own message.
                messageService.ShowError(shellService.ShellView, e.GetBaseException().Message);
            }
            // The changes stay pending in the context, so they can be corrected and saved again.
            return false;
        }

        public void Shutdown()
        {
            entities?.Dispose();
        }

        private void ShellViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsValid is relayed here; context validation errors are picked up whenever the
            // command queries CanSave again.
            if (e.PropertyName == "IsValid")
                saveCommand.RaiseCanExecuteChanged();
        }
    }
}
