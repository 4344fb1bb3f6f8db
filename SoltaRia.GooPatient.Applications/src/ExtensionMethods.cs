using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications
{
    public static class ExtensionMethods
    {
        // Make life easier when validating string value length for the database
        public static string ValidateString(this string s,int maxLength)
        {
            // Cuts the string to maxLength characters; for example, "abcdef" with 4 gives "abcd".
            // Null and empty strings come back unchanged.
            if (!string.IsNullOrEmpty(s) && s.Length > maxLength)
                return s.Substring(0, maxLength);
            return s;
        }

        /// <summary>
        /// True when the entity's DataAnnotations hold.
        /// </summary>
        public static bool TryValidate(this object entity)
        {
            return Validator.TryValidateObject(entity, new ValidationContext(entity), null, true);
        }

        /// <summary>
        /// After a confirmed dialog: the change stays pending for the next Save, and a property
        /// set back to its stored value no longer counts as changed.
        /// </summary>
        public static void AcceptChanges<T>(this T entity) where T : class
        {
            WithoutDetectChanges(context =>
            {
                var entry = context.Entry(entity);
                if (entry.State == EntityState.Unchanged || entry.State == EntityState.Modified)
                    entry.CheckIfPropertiesChanged();
            });
        }

        /// <summary>
        /// After a cancelled dialog, once CancelEdit has put the values back: where they equal the
        /// stored ones, the context no longer counts the entity as changed.
        /// </summary>
        public static void RejectChanges<T>(this T entity) where T : class
        {
            AcceptChanges(entity);
        }

        public static void AcceptObjectGraphChanges<T>(this T entity) where T : class
        {
            foreach (var item in Graph(entity))
                AcceptChanges(item);
        }

        /// <summary>
        /// After a cancelled dialog whose CancelEdit has put the entity's lists back: items added in
        /// the dialog leave the context, items deleted in it come back unchanged, and items edited
        /// in it show their stored values again.
        /// </summary>
        public static void RejectObjectGraphChanges<T>(this T entity) where T : class
        {
            WithoutDetectChanges(context => RejectObjectGraphChanges(context, entity));
        }

        private static void RejectObjectGraphChanges(GooPatientContext context, object entity)
        {
            var items = Graph(entity).Skip(1).ToList();
            if (context.Entry(entity).State == EntityState.Detached) return;

            var itemTypes = new HashSet<System.Type>(Lists(entity).Select(l => l.GetType().GetGenericArguments().FirstOrDefault()));
            var added = context.ObjectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Added)
                .Where(e => !e.IsRelationship && e.Entity != null && itemTypes.Contains(ObjectContext.GetObjectType(e.Entity.GetType()))
                            && !items.Contains(e.Entity) && !BelongsToOther(e.Entity, entity))
                .Select(e => e.Entity).ToList();
            foreach (var item in added)
                context.Entry(item).State = EntityState.Detached;

            foreach (var item in items)
            {
                var entry = context.Entry<object>(item);
                if (entry.State == EntityState.Deleted)
                {
                    var stored = entry.OriginalValues.Clone();
                    entry.State = EntityState.Unchanged;
                    entry.CurrentValues.SetValues(stored);
                    entry.CheckIfPropertiesChanged();
                    ServiceCollection(item)?.Add(item);
                }
                else if (entry.State == EntityState.Modified)
                {
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.CheckIfPropertiesChanged();
                }
                (item as Caliburn.Micro.PropertyChangedBase)?.Refresh();
            }
        }

        private static GooPatientContext Context => ModuleController.Container.GetExportedValue<IEntityService>().Entities;

        /// <summary>
        /// Runs the action on the program's context, if it has one, without letting the context
        /// first take in list changes that a cancelled dialog's CancelEdit has just put back.
        /// </summary>
        private static void WithoutDetectChanges(System.Action<GooPatientContext> action)
        {
            var context = Context;
            if (context == null) return;
            var detect = context.Configuration.AutoDetectChangesEnabled;
            context.Configuration.AutoDetectChangesEnabled = false;
            try
            {
                action(context);
            }
            finally
            {
                context.Configuration.AutoDetectChangesEnabled = detect;
            }
        }

        /// <summary>
        /// The entity's lists: the profile's records, a journal's tags and files.
        /// </summary>
        private static IEnumerable<IList> Lists(object entity)
        {
            return entity.GetType().GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0 && typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray)
                .Select(p => p.GetValue(entity) as IList).Where(l => l != null);
        }

        /// <summary>
        /// The entity followed by the items of its lists.
        /// </summary>
        private static IEnumerable<object> Graph(object entity)
        {
            return new[] { entity }.Concat(Lists(entity).SelectMany(l => l.Cast<object>())).ToList();
        }

        /// <summary>
        /// True when the item refers to another entity of the owner's type, such as a condition
        /// of another profile.
        /// </summary>
        private static bool BelongsToOther(object item, object owner)
        {
            var ownerType = ObjectContext.GetObjectType(owner.GetType());
            return item.GetType().GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0 && p.PropertyType == ownerType)
                .Select(p => p.GetValue(item)).Any(v => v != null && !ReferenceEquals(v, owner));
        }

        /// <summary>
        /// The entity service's collection of the item's type, such as Conditions for a condition.
        /// </summary>
        private static IList ServiceCollection(object item)
        {
            var entityService = ModuleController.Container.GetExportedValue<IEntityService>();
            var type = typeof(System.Collections.ObjectModel.ObservableCollection<>).MakeGenericType(ObjectContext.GetObjectType(item.GetType()));
            var property = typeof(IEntityService).GetProperties().FirstOrDefault(p => p.PropertyType == type);
            var list = property?.GetValue(entityService) as IList;
            return list != null && !list.Contains(item) ? list : null;
        }
    }
}
