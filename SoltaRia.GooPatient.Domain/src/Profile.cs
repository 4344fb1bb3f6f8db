/*
 * Holds one person's health profile, mapped to the Profiles table: personal fields with validation
 * rules, a picture, the password's hash and salt, two layout settings and eight child collections.
 * The constructor gives a new id and empty collections, so a profile can be filled and edited
 * before it is saved. As an EditableEntity its settable values and collection members are
 * snapshotted by BeginEdit and put back by CancelEdit.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Profiles")]
    public class Profile : EditableEntity
    {
        private byte[] image;

        #region ctor
        public Profile()
        {
            // Entity Framework sets the stored id after construction, so this new one is kept only
            // for profiles created in the program.
            ProfileId = Guid.NewGuid();
            GridSplitterWidth = 200;
            Conditions = new TrackableCollection<Condition>();
            Medications = new TrackableCollection<Medication>();
            Procedures = new TrackableCollection<Procedure>();
            Immunizations = new TrackableCollection<Immunization>();
            Allergies = new TrackableCollection<Allergie>();
            Insurances = new TrackableCollection<Insurance>();
            Emergencys = new TrackableCollection<Emergency>();
            Journals = new TrackableCollection<Journal>();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid ProfileId { get; set; }

        /// <summary>
        /// {0} becomes the property name and {1} the maximum, so a 51-character name fails with
        /// "ProfileName can contain 50 characters at maximum"; these messages are what Save shows.
        /// </summary>
        [Required(ErrorMessage = "{0} is mandatory")]
        [StringLength(50, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string ProfileName { get; set; }

        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string FullName { get; set; }

        /// <summary>
        /// True is male, false is female.
        /// </summary>
        public bool? Sex { get; set; }
        public DateTime? DOB { get; set; }

        /// <summary>
        /// 0 Asian, 1 Black, 2 Latino, 3 Indian, 4 White.
        /// </summary>
        public int? Race { get; set; }

        /// <summary>
        /// 0 A, 1 B, 2 AB, 3 O.
        /// </summary>
        public int? BloodType { get; set; }
        public bool? Rh { get; set; }
        /// <summary>
        /// The picture; a new one is shown at once.
        /// </summary>
        public byte[] Image
        {
            get { return image; }
            // Raises its own notification, unlike the auto-properties; replacing the array
            // notifies, changing its bytes does not.
            set
            {
                image = value;
                NotifyOfPropertyChange("Image");
            }
        }

        /// <summary>
        /// The password's hash; empty when the profile has no password.
        /// </summary>
        public string Password { get; set; }
        public string Salt { get; set; }

        public double GridSplitterWidth { get; set; }
        public bool IsNameSort { get; set; }
        #endregion

        #region Navigation Properties

        /// <summary>
        /// Virtual so Entity Framework can load the collections lazily through proxies.
        /// </summary>
        public virtual TrackableCollection<Condition> Conditions { get; set; }
        public virtual TrackableCollection<Medication> Medications { get; set; }
        public virtual TrackableCollection<Procedure> Procedures { get; set; }
        public virtual TrackableCollection<Immunization> Immunizations { get; set; }
        public virtual TrackableCollection<Allergie> Allergies { get; set; }
        public virtual TrackableCollection<Insurance> Insurances { get; set; }
        public virtual TrackableCollection<Emergency> Emergencys { get; set; }
        public virtual TrackableCollection<Journal> Journals { get; set; }

        #endregion
        #region

        /// <summary>
        /// Skipped by name in EditableEntity's snapshot, so an edit never saves or restores it.
        /// </summary>
        [NotMapped]
        public new bool IsNotifying
        {
            get { return base.IsNotifying; }
            set { base.IsNotifying = value; }
        }
        #endregion
    }
}
