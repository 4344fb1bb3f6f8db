namespace SoltaRia.GooPatient.Domain
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A generic list of objects derived class.
    /// </summary>
    [CollectionDataContract(ItemName = "ObjectValue")]
    public class ObjectList : List<object>
    {
    }
}
