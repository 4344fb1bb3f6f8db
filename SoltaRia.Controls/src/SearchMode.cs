namespace SoltaRia.Controls
{
    /// <summary>
    /// Defines the search modes that can be specified.
    /// </summary>
    public enum SearchMode
    {
        /// <summary>
        /// Updates the target control for each "key stroke".
        /// </summary>
        Instant,

        /// <summary>
        /// Delays set of target control's text value until a default time
        /// interval elapsed.
        /// </summary>
        Delayed
    }
}
