namespace SoltaRia.GooPatient.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Data.EntityClient;
    using System.Data.Metadata.Edm;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Waf.Foundation;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class GooPatientContainer : ObjectContext
    {
        public const string ConnectionString = "name=GooPatientContainer";
        public const string ContainerName = "GooPatientContainer";

        #region Constructors
    
        /// <summary>
        /// Initializes a new GooPatientContainer object using the connection string found in the 'GooPatientContainer' section of the application configuration file.
        /// </summary>
        public GooPatientContainer() : base("name=GooPatientContainer", "GooPatientContainer")
        {
            this.Initialize();
        }

        /// <summary>
        /// Initialize a new GooPatientContainer object.
        /// </summary>
        public GooPatientContainer(string connectionString) : base(connectionString, "GooPatientContainer")
        {
            this.Initialize();
        }

        /// <summary>
        /// Initialize a new GooPatientContainer object.
        /// </summary>
        public GooPatientContainer(EntityConnection connection) : base(connection, "GooPatientContainer")
        {
            this.Initialize();
        }
    
        /// <summary>
        /// Registers a provider for EntityObject so that TypeDescriptor and DataAnnotations
        /// validation also read attributes from metadata classes named by MetadataTypeAttribute.
        /// </summary>
        static GooPatientContainer()
        {
            TypeDescriptor.AddProviderTransparent(
                    new AssociatedMetadataTypeTypeDescriptionProvider(typeof(EntityObject)),
                    typeof(EntityObject));
        }
    
        private void Initialize()
        {
            // Proxies are turned off because entities track their own changes. A dynamic proxy
            // subclass could break the reflection lookups on the runtime type.
            ContextOptions.ProxyCreationEnabled = false;
            ObjectMaterialized += this.HandleObjectMaterialized;
            SavingChanges += this.SavingChangesHandler;
        }
    
        /// <summary>
        /// Initialize changeTracker after an entity has been materialized from database.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">EventArgs</param>
        private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            var item = e.Entity as IObjectWithChangeTracker;
            if (item != null)  // initialize original values (via ReferenceKeyValues) when all the key values have been initialized
            {
                // MarkAsUnchanged can turn tracking on, so the caller's setting is saved here and
                // put back afterward, even if the call throws.
                var changeTrackingEnabled = item.ChangeTracker.ChangeTrackingEnabled;
                try
                {
                    item.MarkAsUnchanged(); // MarkAsUnchanged marks only current object not its object graph.
                }
                finally
                {
                    item.ChangeTracker.ChangeTrackingEnabled = changeTrackingEnabled;
                }
                // next we are going to set original values for reference keys
                this.StoreReferenceKeyValues(item);
            }
        }
    
        #endregion
            
        #region ObjectSet Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Condition> Conditions
        {
            // Each ObjectSet is created on first access and then cached for the lifetime of this
            // context.
            get { return _conditions  ?? (_conditions = CreateObjectSet<Condition>("Conditions")); }
        }
        private ObjectSet<Condition>  _conditions;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Profile> Profiles
        {
            get { return _profiles  ?? (_profiles = CreateObjectSet<Profile>("Profiles")); }
        }
        private ObjectSet<Profile>  _profiles;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Medication> Medications
        {
            get { return _medications  ?? (_medications = CreateObjectSet<Medication>("Medications")); }
        }
        private ObjectSet<Medication>  _medications;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Procedure> Procedures
        {
            get { return _procedures  ?? (_procedures = CreateObjectSet<Procedure>("Procedures")); }
        }
        private ObjectSet<Procedure>  _procedures;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Immunization> Immunizations
        {
            get { return _immunizations  ?? (_immunizations = CreateObjectSet<Immunization>("Immunizations")); }
        }
        private ObjectSet<Immunization>  _immunizations;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Allergie> Allergies
        {
            get { return _allergies  ?? (_allergies = CreateObjectSet<Allergie>("Allergies")); }
        }
        private ObjectSet<Allergie>  _allergies;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Insurance> Insurances
        {
            get { return _insurances  ?? (_insurances = CreateObjectSet<Insurance>("Insurances")); }
        }
        private ObjectSet<Insurance>  _insurances;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Emergency> Emergencys
        {
            get { return _emergencys  ?? (_emergencys = CreateObjectSet<Emergency>("Emergencys")); }
        }
        private ObjectSet<Emergency>  _emergencys;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Journal> JournalHealth
        {
            get { return _journalHealth  ?? (_journalHealth = CreateObjectSet<Journal>("JournalHealth")); }
        }
        private ObjectSet<Journal>  _journalHealth;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Tag> Tags
        {
            get { return _tags  ?? (_tags = CreateObjectSet<Tag>("Tags")); }
        }
        private ObjectSet<Tag>  _tags;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<File> Files
        {
            get { return _files  ?? (_files = CreateObjectSet<File>("Files")); }
        }
        private ObjectSet<File>  _files;

        #endregion

        #region Save methods

        /// <summary>
        /// Gets the specified has changes.
        /// </summary>
        /// <value>The has changes.</value>
        public bool HasChanges
        {
            get
            {
                // Entities are not proxies, so DetectChanges must run first. Otherwise edits made
                // directly to properties would not appear as Modified.
                this.DetectChanges();
                return this.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Any()
                    || this.ObjectStateManager.GetObjectStateEntries(EntityState.Modified).Any()
                    || this.ObjectStateManager.GetObjectStateEntries(EntityState.Deleted).Any();
            }
        }

        /// <summary>
        /// Handles the SavingChanges event of the ObjectContext.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SavingChangesHandler(object sender, EventArgs e)
        {
            // Errors from all entities are collected first and thrown together, so a single
            // ValidationException lists every invalid entity.
            var allErrors = new List<string>();

            // Validate objects.
            foreach (var stateEntry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified))
            {
                var dataErrorInfo = stateEntry.Entity as IDataErrorInfo;
                if (dataErrorInfo != null)
                {
                    var errorInfo = dataErrorInfo.Validate();  // Uses the extension method.
                    if (!string.IsNullOrEmpty(errorInfo))
                    {
                        allErrors.Add(string.Format(System.Globalization.CultureInfo.CurrentCulture, SoltaRia.GooPatient.Resources.Strings.EntityInvalid, EntityToString(dataErrorInfo), errorInfo));
                    }
                }
            }

            string allErrorsText = string.Join(Environment.NewLine, allErrors);
            if (!string.IsNullOrEmpty(allErrorsText))
            {
                throw new ValidationException(allErrorsText);
            }
        }

        /// <summary>
        /// Builds a string that contains the type and primary keys of the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>The string that contains the type and primary keys of the specified entity.</returns>
        private static string EntityToString(object entity)
        {
            var formattable = entity as IFormattable;
            // IFormattable entities format with the current culture, which matches the culture
            // used for the error message.
            return formattable != null ? formattable.ToString(null, System.Globalization.CultureInfo.CurrentCulture) : entity.ToString();
        }

        #endregion
    }
}
