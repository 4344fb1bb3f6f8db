/*
 * Maps one procedure of a profile to the Procedures table, with a key made on construction, a
 * validated Name and an optional Date. The display properties are not stored and are recomputed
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
    [Table("Procedures")]
    public class Procedure : EditableEntity
    {
        #region ctor
        public Procedure()
        {
            ProcedureId = Guid.NewGuid();
        }
        #endregion
        #region Primitive Properties

        /// <summary>
        /// The constructor fills this key, so a new Procedure can be referenced by its id before it
        /// is saved.
        /// </summary>
        [Key]
        public Guid ProcedureId { get; set; }

        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        [Required(ErrorMessage = "{0} is mandatory")]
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

        [NotMapped]
        public string PrintFullName
        {
            get
            {
                // With a null Name and a Date, string concatenation treats null as empty, so the
                // result begins with " - ", for example " - 2012".
                var value = Name;
                if (Date.HasValue)
                {
                    // Only the year is appended, for example "Appendectomy - 2012".
                    value += $" - {Date.Value.Year}";
                }
                return value;
            }
        }

        /// <summary>
        /// Only the date parts are compared: a Date of today or later gives true, and a past or
        /// null Date gives false.
        /// </summary>
        [NotMapped]
        public bool IsHighLite => Date?.Date >= DateTime.Now.Date;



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
