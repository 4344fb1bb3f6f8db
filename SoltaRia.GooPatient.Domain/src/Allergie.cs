/*
 * Defines the allergy record stored in the Allergies table, one row per allergy, tied to a profile
 * through ProfileId and the Profile navigation property. Each instance gets a new Guid key on
 * construction, and PrintFullName builds a display label from the name and, when a date is set,
 * its year.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using SoltaRia.GooPatient.Resources;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Allergies")]
    public class Allergie : EditableEntity
    {
        #region ctor
        public Allergie()
        {
            // Every new instance gets its own key before it is saved, so callers never need to
            // assign one.
            AllergieId = Guid.NewGuid();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid AllergieId { get; set; }

        [Required(ErrorMessage = "{0} is mandatory")]

        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Name { get; set; }

        public DateTime? Date { get; set; }
        public Guid ProfileId { get; set; }

        public string Notes { get; set; }
        #endregion

        /// <summary>
        /// Represents a belongs to navigation property.
        /// http://msdn.microsoft.com/en-us/data/jj591620.aspx#BtoM
        /// </summary>

        public virtual Profile Profile { get; set; }




        [NotMapped]
        public string PrintFullName
        {
            // With a Date in some year Y, the label is Name, then " - ", the localized
            // Strings.Since text and Y; with no Date it is Name alone.
            get { return Date.HasValue ? $"{Name} - {Strings.Since} {Date.Value.Year}" : Name; }
        }

        /// <summary>
        /// Re-declaring the inherited flag lets it carry NotMapped, so Entity Framework does not
        /// map it to a column; reads and writes go straight to the base property.
        /// </summary>
        [NotMapped]
        public new bool IsNotifying
        {
            get { return base.IsNotifying; }
            set { base.IsNotifying = value; }
        }
    }
}
