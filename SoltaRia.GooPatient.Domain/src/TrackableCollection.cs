namespace SoltaRia.GooPatient.Domain
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// A TrackableCollection is just an ObservableCollection except that it
    /// remove duplicates from the collection in the 'Add'.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    public class TrackableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // Removing items one by one, instead of a single reset, raises a Remove notification
            // for each item, so tracking can record each removal. ToList takes a snapshot so the
            // loop is not changed while it runs.
            this.ToList().ForEach(t => this.Remove(t));
        }

        /// <summary>
        /// Inserts an item into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert.</param>
        protected override void InsertItem(int index, T item)
        {
            // Duplicates are dropped without notice, so after an add, Count does not always go up
            // by one. Contains uses the default equality of T.
            if (!this.Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
