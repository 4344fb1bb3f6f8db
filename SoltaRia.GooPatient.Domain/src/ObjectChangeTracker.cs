namespace SoltaRia.GooPatient.Domain
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains the original values and collections of added / removed objects.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ObjectChangeTracker
    {
        #region Private Fields

        /// <summary>
        /// Used by RejectChanges to find properties by name through reflection; it must be set
        /// before RejectChanges runs.
        /// </summary>
        private object _parentObject;
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks, so the serializer
        /// can restore State even while tracking is off.
        /// </summary>
        private bool _isDeserializing;

        // We need this to support setting an Unchanged state outside of this class instance.
        private bool _changeTrackingEnabled;

        private OriginalValuesDictionary _originalValues;
        private ComplexTypeOriginalValuesDictionary _complexTypeOriginalValues;

        private ExtendedPropertiesDictionary _extendedProperties;

        /// <summary>
        /// New trackers start as Added, and RecordOriginalValue and RecordComplexTypeOriginalValue
        /// skip Added objects, so no original values are kept until the state leaves Added.
        /// </summary>
        private ObjectState _objectState = ObjectState.Added;
        private ObjectsAddedToCollectionProperties _objectsAddedToCollections = new ObjectsAddedToCollectionProperties();
        private ObjectsRemovedFromCollectionProperties _objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties();

        #endregion Private Fields

        #region Event

        /// <summary>
        /// The ObjectStateChanging event is raised when the State is going to be change.
        /// </summary>
        public event EventHandler<ObjectStateChangingEventArgs> ObjectStateChanging;

        /// <summary>
        /// The ObjectStateChanged event is raised when the State has been changed.
        /// </summary>
        public event EventHandler<ObjectStateChangedEventArgs> ObjectStateChanged;

        /// <summary>
        /// The UpdateHasChanges is raised when something has been changed in this instance.
        /// </summary>
        public event EventHandler UpdateHasChanges;

        #endregion Event

        #region Event helper methodes

        /// <summary>
        /// Raises the ObjectStateChanging event.
        /// </summary>
        /// <param name="newState">New object's state.</param>
        protected virtual void OnObjectStateChanging(ObjectState newState)
        {
            if (ObjectStateChanging != null)
            {
                ObjectStateChanging(this, new ObjectStateChangingEventArgs { NewState = newState });
            }
        }

        /// <summary>
        /// Raises the ObjectStateChanged event.
        /// </summary>
        /// <param name="newState">Current object's state.</param>
        protected virtual void OnObjectStateChanged(ObjectState newState)
        {
            if (this.ObjectStateChanged != null)
            {
                this.ObjectStateChanged(this, new ObjectStateChangedEventArgs { NewState = newState });
            }
        }

        /// <summary>
        /// Raises the UpdateHasChanges event.
        /// </summary>
        protected virtual void OnUpdateHasChanges()
        {
            if (this.UpdateHasChanges != null)
            {
                this.UpdateHasChanges(this, new EventArgs());
            }
        }

        #endregion Event helper methodes

        #region Public Properties

        /// <summary>
        /// Gets or sets the state of the object.
        /// </summary>
        [DataMember]
        public ObjectState State
        {
            get
            {
                return _objectState;
            }
            set
            {
                // We need this to support setting an Unchanged state outside of this class instance.
                if (_objectState != value)
                {
                    // Assignments made while tracking is off and no deserialization is running are
                    // dropped silently, and no events are raised.
                    if (_isDeserializing || _changeTrackingEnabled)
                    {
                        // Handlers of ObjectStateChanging still see the old State, and handlers of
                        // ObjectStateChanged see the new one.
                        this.OnObjectStateChanging(value);
                        _objectState = value;
                        this.OnObjectStateChanged(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the state of the object shold be changed.
        /// </summary>
        public bool ChangeTrackingEnabled
        {
            get
            {
                return _changeTrackingEnabled;
            }
            set
            {
                if (_changeTrackingEnabled != value)
                {
                    _changeTrackingEnabled = value;
                    // Turning tracking on or off is itself reported as a change, so listeners
                    // recompute even though nothing has been recorded.
                    this.OnUpdateHasChanges();
                }
            }
        }

        /// <summary>
        /// Gets the dictionary collection of removed objects .
        /// </summary>
        [DataMember]
        public ObjectsRemovedFromCollectionProperties ObjectsRemovedFromCollectionProperties
        {
            // The serializer can leave the field null, so it is rebuilt on first access and never
            // returns null.
            get { return _objectsRemovedFromCollections ?? (_objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties()); }
        }

        /// <summary>
        /// Gets the dictionary of original values.
        /// </summary>
        [DataMember]
        public OriginalValuesDictionary OriginalValues
        {
            get { return _originalValues ?? (_originalValues = new OriginalValuesDictionary()); }
        }

        /// <summary>
        /// Gets the dictionary of original complex type values.
        /// </summary>
        [DataMember]
        public ComplexTypeOriginalValuesDictionary ComplexTypeOriginalValues
        {
            get { return _complexTypeOriginalValues ?? (_complexTypeOriginalValues = new ComplexTypeOriginalValuesDictionary()); }
        }

        /// <summary>
        /// Gets the extended properties dictionary.
        /// </summary>
        [DataMember]
        public ExtendedPropertiesDictionary ExtendedProperties
        {
            get { return _extendedProperties ?? (_extendedProperties = new ExtendedPropertiesDictionary()); }
        }

        /// <summary>
        /// Gets the dictionary collection of added objects.
        /// </summary>
        [DataMember]
        public ObjectsAddedToCollectionProperties ObjectsAddedToCollectionProperties
        {
            get { return _objectsAddedToCollections ?? (_objectsAddedToCollections = new ObjectsAddedToCollectionProperties()); }
        }

        #endregion Public Properties

        #region DeSerialize Callbacks

        /// <summary>
        /// Called when this object is deserializing.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            _isDeserializing = true;
        }

        /// <summary>
        /// Called when this object is deserialized.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            _isDeserializing = false;
        }

        #endregion DeSerialize Callbacks

        #region Public Methodes

        /// <summary>
        /// Accepts the change made to the object.
        /// </summary>
        public void AcceptChanges()
        {
            // The Changing event fires before the records are cleared, so handlers can still read
            // the pending changes.
            OnObjectStateChanging(ObjectState.Unchanged);

            this.OriginalValues.Clear();
            this.ComplexTypeOriginalValues.Clear();
            this.ObjectsAddedToCollectionProperties.Clear();
            this.ObjectsRemovedFromCollectionProperties.Clear();
            // Accepting turns tracking on, so later edits are recorded against the new baseline.
            this.ChangeTrackingEnabled = true;

            // The field is written directly, bypassing the State setter, so the change applies
            // even when tracking was off and the setter would ignore it. Only one pair of Changing
            // and Changed events is raised.
            _objectState = ObjectState.Unchanged;

            OnObjectStateChanged(ObjectState.Unchanged);
        }

        /// <summary>
        /// Reject the change made to the object.
        /// </summary>
        public void RejectChanges()
        {
            this.OnObjectStateChanging(ObjectState.Unchanged);

            Type parentObjectType = _parentObject.GetType();

            // ToList copies the entries first because SetValue can run the property setter, and
            // the setter may call back into the tracker while the dictionary is being read.
            foreach (var item in this.OriginalValues.ToList())
            {
                var prop = parentObjectType.GetProperty(item.Key);
                // Keys that no longer match a public property are skipped instead of throwing.
                if (prop != null)
                {
                    prop.SetValue(_parentObject, item.Value, null);
                }
            }

            foreach (var item in this.ComplexTypeOriginalValues.ToList())
            {
                var prop = parentObjectType.GetProperty(item.Key);
                if (prop != null)
                {
                    prop.SetValue(_parentObject, item.Value, null);
                }
            }

            // Both collection logs are copied before the lists are changed, because Remove and Add
            // on a tracked collection can call RecordRemoval or RecordAddition and change these
            // dictionaries during the loop.
            var objectsAddedToCollections = this.ObjectsAddedToCollectionProperties.ToDictionary(n => n.Key, n => n.Value);
            var objectsRemovedFromCollections = this.ObjectsRemovedFromCollectionProperties.ToDictionary(n => n.Key, n => n.Value);
            // Additions are undone before removals are put back. An item found in both logs is
            // removed first and then re-added.
            foreach (var addedItem in objectsAddedToCollections)
            {
                var prop = parentObjectType.GetProperty(addedItem.Key);
                // Unlike the scalar loop above, there is no null check here, so a key with no
                // matching property throws.
                var list = (IList)prop.GetValue(_parentObject, null);
                foreach (object Item in addedItem.Value.ToList())
                {
                    list.Remove(Item);
                }
            }

            foreach (var removedItem in objectsRemovedFromCollections)
            {
                var prop = parentObjectType.GetProperty(removedItem.Key);
                var list = (IList)prop.GetValue(_parentObject, null);
                foreach (object Item in removedItem.Value.ToList())
                {
                    list.Add(Item);
                }
            }

            this.OriginalValues.Clear();
            this.ComplexTypeOriginalValues.Clear();
            this.ObjectsAddedToCollectionProperties.Clear();
            this.ObjectsRemovedFromCollectionProperties.Clear();

            // The state is set directly for the same reason as in AcceptChanges.
            // ChangeTrackingEnabled is left as it was.
            _objectState = ObjectState.Unchanged;

            this.OnObjectStateChanged(ObjectState.Unchanged);
        }

        #endregion Public Methodes

        #region Internal Methodes

        /// <summary>
        /// Set the parent object.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        internal void SetParentObject(object parent)
        {
            _parentObject = parent;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        internal ObjectChangeTracker Clone()
        {
            // The field is written directly because the State setter would ignore the value while
            // tracking is off on the new instance. ChangeTrackingEnabled is not copied, so the
            // clone starts with tracking off.
            ObjectChangeTracker result = new ObjectChangeTracker { _objectState = this.State };

            // The getters create the dictionaries on demand, so these checks are always true. Each
            // dictionary is a new container, but keys and values are shared with the source.
            if (this.OriginalValues != null)
            {
                result._originalValues = new OriginalValuesDictionary();
                foreach (var item in this.OriginalValues)
                {
                    result._originalValues.Add(item.Key, item.Value);
                }
            }

            if (this.ComplexTypeOriginalValues != null)
            {
                result._complexTypeOriginalValues = new ComplexTypeOriginalValuesDictionary();
                foreach (var item in this.ComplexTypeOriginalValues)
                {
                    result._complexTypeOriginalValues.Add(item.Key, item.Value);
                }
            }

            if (this.ExtendedProperties != null)
            {
                result._extendedProperties = new ExtendedPropertiesDictionary();
                foreach (var item in this.ExtendedProperties)
                {
                    result._extendedProperties.Add(item.Key, item.Value);
                }
            }

            if (this.ObjectsAddedToCollectionProperties != null)
            {
                result._objectsAddedToCollections = new ObjectsAddedToCollectionProperties();
                foreach (var item in this.ObjectsAddedToCollectionProperties)
                {
                    // The ObjectList instances are shared, not copied, so adding to or removing
                    // from a list on the clone also changes it on the source.
                    result._objectsAddedToCollections.Add(item.Key, item.Value);
                }
            }

            if (this.ObjectsRemovedFromCollectionProperties != null)
            {
                result._objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties();
                foreach (var item in this.ObjectsRemovedFromCollectionProperties)
                {
                    result._objectsRemovedFromCollections.Add(item.Key, item.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Records the original value for the changed entity.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The original value for this property.</param>
        internal void RecordOriginalValue(string propertyName, object value)
        {
            // Only the first value seen per property is kept. For example, changing Name from "A"
            // to "B" and then to "C" keeps "A", so RejectChanges goes back to "A".
            if (_changeTrackingEnabled && _objectState != ObjectState.Added && !this.OriginalValues.ContainsKey(propertyName))
            {
                this.OriginalValues[propertyName] = value;
            }
        }

        /// <summary>
        /// Records the original complex type value for the changed entity.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The original complex type value for this property.</param>
        internal void RecordComplexTypeOriginalValue(string propertyName, object value)
        {
            if (_changeTrackingEnabled && _objectState != ObjectState.Added && !this.ComplexTypeOriginalValues.ContainsKey(propertyName))
            {
                if (!ReferenceEquals(value, null))
                {
                    // The value is cloned so that later in-place edits to the complex object do
                    // not change the stored original. Clone is an extension method; object has no
                    // public Clone.
                    this.ComplexTypeOriginalValues[propertyName] = value.Clone();
                }
                else
                {
                    this.ComplexTypeOriginalValues[propertyName] = null;
                }
            }
        }

        /// <summary>
        /// Records the addition of an object to a collection property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The added object.</param>
        internal void RecordAdditionToCollectionProperties(string propertyName, object value)
        {
            if (_changeTrackingEnabled)
            {
                // Adding back an item that was removed earlier cancels the removal instead of
                // recording an add. The key is dropped once its list is empty, so empty lists
                // never stay in the log.
                if (this.ObjectsRemovedFromCollectionProperties.ContainsKey(propertyName) &&
                    this.ObjectsRemovedFromCollectionProperties[propertyName].Contains(value))
                {
                    this.ObjectsRemovedFromCollectionProperties[propertyName].Remove(value);
                    if (this.ObjectsRemovedFromCollectionProperties[propertyName].Count == 0)
                    {
                        this.ObjectsRemovedFromCollectionProperties.Remove(propertyName);
                    }

                    this.OnUpdateHasChanges();
                }
                else
                {
                    if (!this.ObjectsAddedToCollectionProperties.ContainsKey(propertyName))
                    {
                        this.ObjectsAddedToCollectionProperties[propertyName] = new ObjectList();
                        this.ObjectsAddedToCollectionProperties[propertyName].Add(value);
                    }
                    else
                    {
                        // The added list is not checked for duplicates, unlike the removal path,
                        // so adding the same object twice records it twice.
                        this.ObjectsAddedToCollectionProperties[propertyName].Add(value);
                    }

                    this.OnUpdateHasChanges();
                }
            }
        }

        /// <summary>
        /// Records the removal of an object from a collection property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The removed object.</param>
        internal void RecordRemovalFromCollectionProperties(string propertyName, object value)
        {
            if (_changeTrackingEnabled)
            {
                // Removing an item that was added earlier cancels the addition. An add followed by
                // a remove leaves no record at all.
                if (this.ObjectsAddedToCollectionProperties.ContainsKey(propertyName) && 
                    this.ObjectsAddedToCollectionProperties[propertyName].Contains(value))
                {
                    this.ObjectsAddedToCollectionProperties[propertyName].Remove(value);
                    if (this.ObjectsAddedToCollectionProperties[propertyName].Count == 0)
                    {
                        this.ObjectsAddedToCollectionProperties.Remove(propertyName);
                    }

                    this.OnUpdateHasChanges();
                }
                else
                {
                    if (!this.ObjectsRemovedFromCollectionProperties.ContainsKey(propertyName))
                    {
                        this.ObjectsRemovedFromCollectionProperties[propertyName] = new ObjectList();
                        this.ObjectsRemovedFromCollectionProperties[propertyName].Add(value);
                    }
                    else if (!this.ObjectsRemovedFromCollectionProperties[propertyName].Contains(value))
                    {
                        this.ObjectsRemovedFromCollectionProperties[propertyName].Add(value);
                    }

                    this.OnUpdateHasChanges();
                }
            }
        }

        #endregion Internal Methodes
    }
}
