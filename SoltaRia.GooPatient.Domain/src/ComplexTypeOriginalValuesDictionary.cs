namespace SoltaRia.GooPatient.Domain
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains the original Value before the object has been modified.
    /// </summary>
    [CollectionDataContract(Name = "ComplexTypeOriginalValuesDictionary", ItemName = "ComplexTypeOriginalValues", KeyName = "Name", ValueName = "OriginalValue")]
    public class ComplexTypeOriginalValuesDictionary : Dictionary<string, object>
    {
    }
}
