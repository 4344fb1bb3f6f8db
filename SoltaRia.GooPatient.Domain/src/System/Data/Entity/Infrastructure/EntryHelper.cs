/*
 * Adds extension methods on DbEntityEntry for change detection and validation.
 * CheckIfPropertiesChanged resets each property's modified flag by comparing current and original
 * values, so a value edited and then put back no longer counts as a change. Validate and IsValid
 * run Entity Framework validation on the entry and report either the first message for one
 * property or the overall result.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace System.Data.Entity.Infrastructure
{
    /// <summary>
    /// http://stackoverflow.com/questions/7280681/trouble-writing-trigger-on-property-changed-event-of-an-ef-4-1-entity-validate
    /// </summary>
    public static class EntryHelper
    {
        public static void CheckIfPropertiesChanged<T>(this DbEntityEntry<T> entry) where T : class
        {
            try
            {
                foreach (var propertyName in entry.OriginalValues.PropertyNames)
                {
                    var p = entry.Property(propertyName);
                    // Byte arrays are compared element by element, because their string form would
                    // only be the type name.
                    byte[] newValue = p.CurrentValue as byte[];
                    if (newValue != null)
                    {
                        byte[] oldValue = p.OriginalValue as byte[];
                        // A new array whose original value is null is skipped, so its modified
                        // flag stays as it was.
                        if (oldValue == null) continue;
                        p.IsModified = !newValue.SequenceEqual(oldValue);
                    }
                    else
                    {
                        // Other values are compared as strings, with null taken as empty, so null
                        // and "" count as equal.
                        var stringNewValue = (p.CurrentValue ?? string.Empty).ToString();
                        var stringOldValue = (p.OriginalValue ?? string.Empty).ToString();
                        p.IsModified = !string.Equals(stringNewValue, stringOldValue, StringComparison.InvariantCulture);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is written to the console and ends the loop, so later properties
                // keep their flags.
                Console.WriteLine(ex);
            }

        }
        public static string Validate<T>(this DbEntityEntry<T> entry, string propertyName) where T : class
        {
            // Runs full validation of the entity on each call; null when the entry is null or no
            // error names that property.
            return entry?.GetValidationResult()?.ValidationErrors?.FirstOrDefault(r => (r.PropertyName == propertyName))?.ErrorMessage;
        }


        public static Boolean? IsValid<T>(this DbEntityEntry<T> entry) where T : class
        {
            // Null only when the entry itself is null.
            return entry?.GetValidationResult()?.IsValid;
        }
    }
}
