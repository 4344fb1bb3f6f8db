using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;

namespace SoltaRia.GooPatient.Applications.Services
{
    /// <summary>
    /// Class used to deal with ObservableCollection so that any changes to the object collection 
    /// can automatically be saved to the backend storage.
    /// Changes to the objects are captured within this class and Added, 
    /// Removed or Modified within the Backend entities as appropriate.
    /// </summary>
    class EntityObservableCollection<T> : ObservableCollection<T> where T : class
    {        
        /// <summary>
        /// Every list change is mirrored into this set, so the collection and the backing store
        /// stay in step.
        /// </summary>
        private readonly DbSet<T> objectSet;

        /// <summary>
        /// Filled with the set's stored entities; only later changes are mirrored into the set.
        /// </summary>
        public EntityObservableCollection(DbSet<T> objectSet)
        {
            this.objectSet = objectSet;
            foreach (T item in objectSet)
            {
                base.InsertItem(Count, item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            // Added to the set before the list, so a failure in the set leaves the list unchanged.
            // An entity the context already tracks, such as one brought back by a cancelled
            // dialog, is not added again.
            if (!objectSet.Local.Contains(item))
                objectSet.Add(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];            
            objectSet.Remove(item);
            base.RemoveItem(index);
        }

        protected override void ClearItems() 
        {
            // Copied first, because deleting from the set while enumerating the live collection is
            // avoided.
            T[] todelete = this.ToArray();
            foreach (T toremove in todelete)
            {
                objectSet.Remove(toremove);
            }
            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {
            // Replacing an item is a delete of the old entity plus an add of the new one, not an
            // update.
            T old = this[index];            
            objectSet.Remove(old);
            objectSet.Add(item);
            base.SetItem(index, item);
        }
    }
}
