/*
 * Maps one medication of a profile to the Medications table, with a key made on construction, a
 * validated Name, and an optional Dosage and Start. It has two unstored display strings, and
 * PrintFullName builds on PrintName.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using SoltaRia.GooPatient.Resources;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Medications")]
    public class Medication : EditableEntity
    {
        #region ctor
        public Medication()
        {
            MedicationId = Guid.NewGuid();
        }
        #endregion

        #region Primitive Properties

        [Key]
        public Guid MedicationId { get; set; }

        [Required(ErrorMessage = "{0} is mandatory")]
        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Name { get; set; }

        public string Dosage { get; set; }

        public DateTime? Start { get; set; }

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
        /// The dosage is added in parentheses only when it is not empty, for example "Ibuprofen
        /// (400 mg)". Otherwise Name is used, and a null Name becomes an empty string.
        /// </summary>
        [NotMapped]
        public string PrintName => !string.IsNullOrEmpty(Dosage) ? Name + " (" + Dosage + ")" : Name ?? "";

        /// <summary>
        /// A Start date adds the localized "since" word and the current culture's short date.
        /// Without Start the result equals PrintName.
        /// </summary>
        [NotMapped]
        public string PrintFullName => Start.HasValue ? $"{PrintName} - {Strings.Since} {Start.Value.ToShortDateString()}" : PrintName;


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
