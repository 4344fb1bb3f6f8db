using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    /// <summary>
    /// A hashtag of one profile's journal.
    /// </summary>
    [Table("Tags")]
    public class Tag : EditableEntity
    {
        #region ctor
        public Tag()
        {
            TagId = Guid.NewGuid();
            Journals = new TrackableCollection<Journal>();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid TagId { get; set; }

        [Required(ErrorMessage = "{0} is mandatory")]
        [StringLength(50, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Name { get; set; }

        public Guid ProfileId { get; set; }

        /// <summary>
        /// 1 Problems, 2 Symptoms, 3 Triggers, 4 Medications, 5 Procedures, 6 Analyses,
        /// 7 Trackers, 8 Doctors.
        /// </summary>
        public short? Category { get; set; }

        /// <summary>
        /// When a journal record using the tag was last saved.
        /// </summary>
        public DateTime? Date { get; set; }
        #endregion

        #region Navigation Properties

        public virtual TrackableCollection<Journal> Journals { get; set; }

        #endregion
        #region

        [NotMapped]
        public string HashName => "#" + Name;

        /// <summary>
        /// Hidden with [NotMapped] so Entity Framework does not map this inherited switch.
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
