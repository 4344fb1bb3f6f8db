/*
 * Pairs a list of include strings with an XML query expression in one data-contract object,
 * serialized with reference identity kept because IsReference is set.
 */
namespace SoltaRia.GooPatient.Domain
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Linq;

    /// <summary>
    /// Represents a Query object using XML Query Expression as well as Include List.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ClientQuery
    {
        #region Public Constructors

        /// <summary>
        /// Stores both arguments as given, without null checks, so later changes to the caller's
        /// list show through here.
        /// </summary>
        public ClientQuery(List<string> includeList, XElement xmlExpression)
        {
            this.IncludeList = includeList;
            this.XmlExpression = xmlExpression;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember]
        public List<string> IncludeList { get; set; }

        [DataMember]
        public XElement XmlExpression { get; set; }

        #endregion Public Properties
    }
}
