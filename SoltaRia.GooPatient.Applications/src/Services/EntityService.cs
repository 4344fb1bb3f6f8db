/*
 * Exposes each table of the GooPatientContext as a lazily built observable collection. Entities
 * must be assigned first. After that, each getter builds its collection on the first read and then
 * returns the same cached instance; reads made before Entities is set return null. On its first
 * read, Profiles also eager-loads every profile's related records. GetProfileTags filters the
 * shared Tags collection by profile. The class is exported both under its own type and as
 * IEntityService.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications.Services
{
    [Export]
    [Export(typeof(IEntityService))]
    internal class EntityService : IEntityService
    {
        /// <summary>
        /// Context the collections are built from. Replacing it later does not rebuild collections
        /// that already exist.
        /// </summary>
        private GooPatientContext entities;
        private ObservableCollection<Domain.Profile> profiles;
        private ObservableCollection<Domain.Tag> tags;
        private ObservableCollection<Domain.File> files;
        private ObservableCollection<Domain.Condition> conditions;
        private ObservableCollection<Domain.Medication> medications;
        private ObservableCollection<Insurance> insurances;
        private ObservableCollection<Emergency> emergencys;
        private ObservableCollection<Allergie> allergies;
        private ObservableCollection<Immunization> immunizations;
        private ObservableCollection<Procedure> procedures;
        private ObservableCollection<Journal> journalHealth;

        /// <summary>
        /// Setting this is the precondition for every collection getter below.
        /// </summary>
        public GooPatientContext Entities
        {
            get { return entities; }
            set { entities = value; }
        }



        public ObservableCollection<Domain.Profile> Profiles
        {
            get
            {
                // The collection is built once, so after the first successful read later reads
                // skip the loading queries.
                if (profiles == null && entities != null)
                {
                    // ToArray runs the query so profiles and every listed navigation, including
                    // the nested Journals.Tags, load in one go; SQLite cannot join Journals.Files
                    // into the same query, so the files load in a second one. The arrays are
                    // discarded. The collection below wraps entities.Profiles, whose objects the
                    // context then already holds.
                    entities.Profiles.Include("Conditions").Include("Medications").Include("Insurances").Include("Emergencys").Include("Allergies").Include("Immunizations").Include("Procedures").Include("Journals").Include("Journals.Tags").ToArray();
                    entities.Profiles.Include("Journals.Files").ToArray();
                    profiles = new EntityObservableCollection<Domain.Profile>(entities.Profiles);
                }
                return profiles;
            }
        }

        public ObservableCollection<Domain.Tag> Tags
        {
            get
            {
                if (tags == null && entities != null)
                {
                    tags = new EntityObservableCollection<Domain.Tag>(entities.Tags);
                }
                return tags;
            }
        }

        public ObservableCollection<File> Files
        {
            get
            {
                if (files == null && entities != null)
                {
                    files = new EntityObservableCollection<File>(entities.Files);
                }
                return files;
            }
        }

        /// <summary>
        /// Filtering is deferred, so the result is checked against Tags each time it is enumerated
        /// and picks up tags added later for that profile. If Entities is not yet set, Tags is null
        /// and Where throws ArgumentNullException.
        /// </summary>
        public IEnumerable<Domain.Tag> GetProfileTags(Guid profileId)
        {
            return Tags.Where(t => t.ProfileId.Equals(profileId));
        }

        public ObservableCollection<Condition> Conditions
        {
            get
            {
                if (conditions == null && entities != null)
                {
                    // Conditions, medications, insurances, emergencies, immunizations and
                    // procedures follow the same lazy pattern, with no Include calls of their own.
                    conditions = new EntityObservableCollection<Condition>(entities.Conditions);
                }
                return conditions;
            }
        }

        public ObservableCollection<Medication> Medications
        {
            get
            {
                if (medications == null && entities != null)
                {
                    medications = new EntityObservableCollection<Medication>(entities.Medications);
                }
                return medications;
            }
        }

        public ObservableCollection<Insurance> Insurances
        {
            get
            {
                if (insurances == null && entities != null)
                {
                    insurances = new EntityObservableCollection<Insurance>(entities.Insurances);
                }
                return insurances;
            }
        }

        public ObservableCollection<Emergency> Emergencys
        {
            get
            {
                if (emergencys == null && entities != null)
                {
                    emergencys = new EntityObservableCollection<Emergency>(entities.Emergencys);
                }
                return emergencys;
            }
        }

        public ObservableCollection<Allergie> Allergies
        {
            get
            {
                if (allergies == null && entities != null)
                {
                    // Allergy deletions in the controllers remove from this collection only when
                    // it holds an entry with the same AllergieId.
                    allergies = new EntityObservableCollection<Allergie>(entities.Allergies);
                }
                return allergies;
            }
        }

        public ObservableCollection<Immunization> Immunizations
        {
            get
            {
                if (immunizations == null && entities != null)
                {
                    immunizations = new EntityObservableCollection<Immunization>(entities.Immunizations);
                }
                return immunizations;
            }
        }

        public ObservableCollection<Procedure> Procedures
        {
            get
            {
                if (procedures == null && entities != null)
                {
                    procedures = new EntityObservableCollection<Procedure>(entities.Procedures);
                }
                return procedures;
            }
        }

        public ObservableCollection<Journal> JournalHealth
        {
            get
            {
                if (journalHealth == null && entities != null)
                {
                    // The journal collection is wrapped separately and is a different collection
                    // object from the Journals reached through each profile.
                    journalHealth = new EntityObservableCollection<Journal>(entities.JournalHealth);
                }
                return journalHealth;
            }
        }
    }
}
