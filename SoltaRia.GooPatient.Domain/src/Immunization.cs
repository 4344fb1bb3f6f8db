/*
 * Maps one immunization of a profile to the Immunizations table, with a key made on construction,
 * a validated Name and an optional Date. The display properties are not stored and are recomputed
 * from Name and Date on each read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using SoltaRia.GooPatient.Resources;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Immunizations")]
    public class Immunization : EditableEntity
    {
        #region ctor
        public Immunization()
        {
            ImmunizationsId = Guid.NewGuid();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid ImmunizationsId { get; set; }

        [Required(ErrorMessage = "{0} is mandatory")]
        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Name { get; set; }

        public DateTime? Date { get; set; }

        public Guid ProfileId { get; set; }
       
        public string Notes { get; set; }
        #endregion

        #region Navigation Properties

        /// <summary>
        /// Represents a belongs to navigation property.
        /// http://msdn.microsoft.com/en-us/data/jj591620.aspx#BtoM
        /// </summary>

        public virtual Profile Profile { get; set; }

        #endregion

        #region

        /// <summary>
        /// Without a Date this is just Name, which may be null.
        /// </summary>
        [NotMapped]
        public string PrintFullName => Date.HasValue ? Name + " - " + Date.Value.ToShortDateString() : Name;

        /// <summary>
        /// Only the date parts are compared, so a Date of today gives true. A null Date makes the
        /// lifted comparison false, and so does any past date.
        /// </summary>
        [NotMapped]
        public Boolean IsHighLite => Date?.Date >= DateTime.Now.Date;

        [NotMapped]
        public new bool IsNotifying
        {
            get { return base.IsNotifying; }
            set { base.IsNotifying = value; }
        }
        #endregion

    }
}
