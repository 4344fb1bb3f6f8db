/*
 * Maps one health condition of a profile to the Conditions table, with a key made on construction,
 * a validated Name and optional Start and End dates. PrintName and IsHighLite are not stored by
 * Entity Framework and are recomputed on each read from Name, Start and End.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using SoltaRia.GooPatient.Resources;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Conditions")]
    public class Condition : EditableEntity
    {
        #region ctor
        public Condition()
        {
            ConditionId = Guid.NewGuid();
            
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid ConditionId { get; set; }

        [Required(ErrorMessage = "{0} is mandatory")]
        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Name { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }

        public Guid ProfileId { get; set; }
        #endregion

        public string Notes { get; set; }
        #region Navigation Properties

      
        /// <summary>
        /// Represents a belongs to navigation property.
        /// http://msdn.microsoft.com/en-us/data/jj591620.aspx#BtoM
        /// </summary>

        public virtual Profile Profile { get; set; }

        #endregion


        #region
        /// <summary>
        /// PrintName uses the culture's "Y" year-month format. In en-US, a condition that has Start
        /// and no End shows as "Asthma (March 2015 - " plus the localized until-now text and ")".
        /// Without Start it shows Name, and a null Name becomes an empty string.
        /// </summary>
        [NotMapped]
        public string PrintName => Start.HasValue ? $"{Name} ({Start.Value:Y} - {End?.ToString("Y") ?? Strings.UntilNow})" : Name ?? "";

        /// <summary>
        /// True whenever End is null, whatever Start holds.
        /// </summary>
        [NotMapped]
        public Boolean IsHighLite => !End.HasValue;




        /// <summary>
        /// Hidden with [NotMapped] so Entity Framework does not create a column for the base
        /// notification switch.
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
