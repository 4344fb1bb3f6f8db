/*
 * Defines an insurance policy row in the Insurances table, linked to a profile through ProfileId.
 * Besides the stored fields it offers read-only display helpers: PrintName joins type, company,
 * policy and phone into one line, while PrintCompany, PrintExpires, PrintPolicyId and PrintPhone
 * each give a localized label with its value, or an empty string when the value is missing.
 * IsHighLite flags policies whose expiration day has been reached.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using SoltaRia.GooPatient.Resources;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Insurances")]
    public class Insurance : EditableEntity
    {
        #region ctor
        public Insurance()
        {
            // Each new instance gets its own Guid key before it is saved.
            InsuranceId = Guid.NewGuid();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid InsuranceId { get; set; }

        [Required(ErrorMessage = "{0} is mandatory")]
        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Type { get; set; }
        [StringLength(100, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Company { get; set; }
        /// <summary>
        /// Unlike the other text fields, PolicyId carries no length limit.
        /// </summary>
        public String PolicyId { get; set; }
        [StringLength(50, MinimumLength = 0, ErrorMessage = "{0} can contain {1} characters at maximum")]
        public string Phone { get; set; }
        public DateTime? ExpirationDate { get; set; }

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
        public string PrintName
        {
            get
            {
                // Both parts stay null when their source is empty, and null interpolates as
                // nothing, so that part simply drops out of the line.
                string policy = null, phone = null;
                if (!string.IsNullOrEmpty(PolicyId))
                {
                    policy = Strings.PolicyId + ": " + PolicyId;
                }
                if (!string.IsNullOrEmpty(Phone))
                {
                    phone = Strings.Phone + ": " + Phone;
                }

                // With Type "Dental", Company "X" and only Phone "123" set, the result is
                // "Dental@X.", two spaces, then the phone label, ": 123"; the empty policy slot
                // leaves the double space, and a missing Company gives "Dental@.".
                return $"{Type}@{Company}. {policy} {phone}";
            }
        }
        [NotMapped]
        public string PrintCompany
        {
            get
            {
                if (string.IsNullOrEmpty(Company))
                    return string.Empty;
                return Strings.Company + ": " + Company;
            }
        }
        [NotMapped]
        public string PrintExpires
        {
            get
            {
                if (!ExpirationDate.HasValue)
                    return string.Empty;
                // ToShortDateString follows the current culture, so the date format depends on the
                // user's settings.
                return Strings.Expires + ": " + ExpirationDate.Value.ToShortDateString();
            }
        }
        [NotMapped]
        public string PrintPolicyId
        {
            get
            {
                if (string.IsNullOrEmpty(PolicyId))
                    return string.Empty;
                return Strings.PolicyId + ": " + PolicyId;
            }
        }
        [NotMapped]
        public string PrintPhone
        {
            get
            {
                if (string.IsNullOrEmpty(Phone))
                    return string.Empty;
                return Strings.Phone + ": " + Phone;
            }
        }
        [NotMapped]
        public bool IsHighLite => ExpirationDate?.Date <= DateTime.Now.Date;



        /// <summary>
        /// NotMapped keeps this re-declared base flag out of the table; it only forwards to the
        /// base property.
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
