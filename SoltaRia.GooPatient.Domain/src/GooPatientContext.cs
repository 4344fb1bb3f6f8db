/*
 * Provides the Entity Framework context for the SQLite patient database: one DbSet per entity
 * type, a constructor that points the connection at a given file, and model rules for relations
 * that conventions do not cover. DeleteObject and HasChanges reach through to the underlying
 * ObjectContext, so callers can remove tracked entities and ask whether a save is pending without
 * handling the change tracker themselves.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Design;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.Validation;
using System.IO;
using System.Linq;
using Caliburn.Micro;
// ReSharper disable VirtualMemberCallInContructor

namespace SoltaRia.GooPatient.Domain
{
    /// <summary>
    /// http://www.asp.net/mvc/overview/getting-started/getting-started-with-ef-using-mvc/connection-strings-and-configuration-files
    /// </summary>
    public class GooPatientContext : DbContext
    {
        #region ctor
        /// <summary>
        /// The named connection string is first read from configuration; only its text is then
        /// replaced with one built from databasePath.
        /// </summary>
        public GooPatientContext(String databasePath) : base("name=GooPatientContext")
        {
            // The path is placed inside single quotes, so a path that contains a quote would break
            // the connection string. BinaryGUID is named so that Entity Framework's queries compare
            // Guids in the form SQLite stores them.
            Database.Connection.ConnectionString = "Data Source = '" + databasePath + "';BinaryGUID=True;";
            
            // A null initializer stops Entity Framework from creating or checking the schema, so
            // the file at databasePath must already hold matching tables.
            Database.SetInitializer<GooPatientContext>(null);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            //http://entityframework.codeplex.com/wikipage?title=Code%20First%20Relationships&referringTitle=CodeFirst

            ///
            /// Conditions
            /// 
            modelBuilder.Entity<Profile>()
               .HasMany(b => b.Conditions)
               .WithRequired(f => f.Profile);

            /////
            /// Journals
            /// 
            modelBuilder.Entity<Journal>().HasMany(s => s.Tags).WithMany(a => a.Journals).Map(m =>
            {
                // These key and table names must match the existing JournalTag join table, since
                // no initializer creates it.
                m.MapLeftKey("Journals_JournalId");
                m.MapRightKey("Tags_TagId");
                m.ToTable("JournalTag");
            });

            base.OnModelCreating(modelBuilder);
        }
        #endregion
        #region Properties

        public System.Data.Entity.Core.Objects.ObjectContext ObjectContext => ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext;

        public void DeleteObject(object entity)
        {
            // Entities this context does not track are left alone, because
            // ObjectContext.DeleteObject throws for an entity it does not know.
            if (this.Entry(entity).State != System.Data.Entity.EntityState.Detached)
            {
                ObjectContext.DeleteObject(entity);
            }
        }

        public bool HasChanges
        {
            get
            {
                // DetectChanges has to run first: edited property values are not reflected in the
                // state manager until it does, so a pending edit would otherwise be missed.
                ChangeTracker.DetectChanges();
                // Unchanged entries do not count; a single Added, Modified or Deleted entry is
                // enough to return true.
                return (ObjectContext.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Added).Any()
                        || ObjectContext.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Modified).Any()
                        || ObjectContext.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Deleted).Any()
                    );
            }
        }
        #endregion
        #region DbSets

        public virtual DbSet<Condition> Conditions { get; set; }
        public virtual DbSet<Profile> Profiles { get; set; }
        public virtual DbSet<Medication> Medications { get; set; }
        public virtual DbSet<Procedure> Procedures { get; set; }
        public virtual DbSet<Immunization> Immunizations { get; set; }
        public virtual DbSet<Allergie> Allergies { get; set; }
        public virtual DbSet<Insurance> Insurances { get; set; }
        public virtual DbSet<Emergency> Emergencys { get; set; }

        /// <summary>
        /// Journal entities are reached through this set named JournalHealth, not one named after
        /// the type.
        /// </summary>
        public virtual DbSet<Journal> JournalHealth { get; set; }

        public virtual DbSet<Tag> Tags { get; set; }
        public virtual DbSet<File> Files { get; set; }


        #endregion

        #region Methods
        #endregion
    }
}
