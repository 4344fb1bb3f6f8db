using System;using System.Collections.ObjectModel;using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications.Services
{
    /// <summary>
    /// Interface for the EntityService for the services layer.
    /// </summary>
    public interface IEntityService
    {
        /// <summary>Gets or sets the entities context of the database.</summary>

        GooPatientContext Entities { get; set; }
        /// <summary>Gets the Profiles.</summary>
        ObservableCollection<Profile> Profiles { get; }
        /// <summary>Gets the Conditions.</summary>
        ObservableCollection<Condition> Conditions { get; }
        /// <summary>Gets the Medications.</summary>
        ObservableCollection<Medication> Medications { get; }
        /// <summary>
        /// Gets the Insurances; like the other collections, it is exposed read-only so callers
        /// change its contents, not the collection itself.
        /// </summary>
        ObservableCollection<Insurance> Insurances { get; }
        ObservableCollection<Emergency> Emergencys { get; }
        ObservableCollection<Allergie> Allergies { get; }
        ObservableCollection<Immunization> Immunizations { get; }
        ObservableCollection<Procedure> Procedures { get; }
        /// <summary>
        /// Gets the journal entries, which carry the tags returned by GetProfileTags.
        /// </summary>
        ObservableCollection<Journal> JournalHealth { get; }
        ObservableCollection<Tag> Tags { get; }
        ObservableCollection<File> Files { get; }

        /// <summary>
        /// Returns the tags used by the profile with the given id; the id is a Guid, so an empty
        /// Guid selects no real profile.
        /// </summary>
        System.Collections.Generic.IEnumerable<Tag> GetProfileTags(Guid profileId);
    }
}
