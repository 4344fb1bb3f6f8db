namespace SoltaRia.GooPatient.Domain
{
    using System;

    /// <summary>
    /// ObjectState before the change has been made.
    /// </summary>
    public class ObjectStateChangingEventArgs : EventArgs
    {
        /// <summary>
        /// The state the tracker is about to take; the State property still holds the old value at
        /// this point.
        /// </summary>
        public ObjectState NewState { get; set; }
    }
}
