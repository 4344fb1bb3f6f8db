using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    /// <summary>
    /// Base of the entities: an edit dialog works on the entity itself, and IEditableObject puts
    /// its values and list memberships back when the dialog is cancelled.
    /// </summary>
    public abstract class EditableEntity : PropertyChangedBase, IEditableObject
    {
        private Dictionary<PropertyInfo, object> snapshot;

        /// <summary>
        /// Snapshots every settable value and the members of every list; lists are restored
        /// through their own instance.
        /// </summary>
        public void BeginEdit()
        {
            snapshot = new Dictionary<PropertyInfo, object>();
            foreach (var property in EditableProperties())
            {
                var value = property.GetValue(this);
                var list = value as IList;
                snapshot[property] = list != null && !(value is Array) ? list.Cast<object>().ToList() : value;
            }
        }

        public void EndEdit()
        {
            snapshot = null;
        }

        public void CancelEdit()
        {
            if (snapshot == null) return;
            foreach (var entry in snapshot)
            {
                var members = entry.Value as List<object>;
                var list = members != null ? entry.Key.GetValue(this) as IList : null;
                if (list != null)
                {
                    foreach (var item in list.Cast<object>().Except(members).ToList()) list.Remove(item);
                    foreach (var item in members.Where(m => !list.Contains(m))) list.Add(item);
                }
                else if (entry.Key.CanWrite)
                {
                    entry.Key.SetValue(this, entry.Value);
                }
            }
            snapshot = null;
            Refresh();
        }

        private IEnumerable<PropertyInfo> EditableProperties()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.Name != "IsNotifying"
                            && (p.CanWrite || typeof(IList).IsAssignableFrom(p.PropertyType)));
        }

        /// <summary>
        /// Hidden with [NotMapped] so Entity Framework does not map the inherited switch.
        /// </summary>
        [NotMapped]
        public new bool IsNotifying
        {
            get { return base.IsNotifying; }
            set { base.IsNotifying = value; }
        }
    }
}
