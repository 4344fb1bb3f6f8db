/*
 * Defines an emergency contact stored in the Emergencys table, linked to a profile by ProfileId
 * and the Profile navigation property. Construction assigns a new Guid key, Name is required and
 * capped at 100 characters, and PrintName joins name, relation and phone into one display line.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using SoltaRia.GooPatient.Resources;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Emergencys")]
    public class Emergency : EditableEntity
    {
        #region ctor
        public Emergency()
        {
            EmergencyId = Guid.NewGuid();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid EmergencyId { get; set; }

        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        [Required(ErrorMessage = "{0} is mandatory")]
        public string Name { get; set; }
        public string Relation { get; set; }
        public string Phone { get; set; }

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

        [NotMapped]
        public string PrintName => string.IsNullOrEmpty(Relation) ? $"{Name} {Phone}" : $"{Name} ({Relation}) {Phone}";


        /// <summary>
        /// NotMapped keeps this re-declared base flag out of the table; the property only forwards
        /// to the base one.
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
