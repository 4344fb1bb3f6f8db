namespace SoltaRia.GooPatient.Domain
{
    using System;

    /// <summary>
    /// ObjectState after the change has been made.
    /// </summary>
    public class ObjectStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The state the tracker now holds.
        /// </summary>
        public ObjectState NewState { get; set; }
    }
}
