/*
 * Represents a page folder as a named, ordered selection of property definitions, and reports
 * edits through two events: Changed when the name is set, and PropertyDefinitionsChanged when the
 * selection is added to, cleared, reduced or reordered. A folder built with the catalog
 * constructor subscribes to the catalog's PropertyDefinitionRemoved event, so deleting a
 * definition from PropertyDefinitions also drops it here through Remove.
 * PropertyDefinitionEventArgs carries the removed definition from the catalog to the folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Quaratia.DataAccess;
using Quaratia.DataAccess.Entity;
using Quaratia.Common;
using Quaratia.Message;
using Quaratia.Utility;
using System.Xml.Linq;
using Quaratia.Platform;
using Quaratia.Model.Common.Properties;

namespace Quaratia.Model.Common.Pages
{
    public class ModelPageFolder : Model, IPropertyOwner
    {
        /// <summary>
        /// Ordered selection owned by this folder. Add does not check for duplicates, so the same
        /// definition can appear twice, and Remove then drops only the first occurrence.
        /// </summary>
        private readonly List<PropertyDefinition> _PropertyDefinitions = new List<PropertyDefinition>();
        private string _Name;
        private readonly global::pIyO.SimpleWeakEvent _Changed = new global::pIyO.SimpleWeakEvent();
        private readonly global::pIyO.SimpleWeakEvent _PropertyDefinitionsChanged = new global::pIyO.SimpleWeakEvent();

        #region Constructors

        /// <summary>
        /// Sets Name through the property, so Changed fires during construction before anyone can
        /// have subscribed. It also hooks the catalog so that removals there reach this folder; the
        /// id constructor below does neither.
        /// </summary>
        public ModelPageFolder(IModelRoot modelRoot, string name, PropertyDefinitions propertyDefinitions) : base(modelRoot)
        {
            Name = name;
            propertyDefinitions.PropertyDefinitionRemoved += OnPropertyDefinitionRemoved;
        }

        public ModelPageFolder(IModelRoot modelRoot, Guid id) : base(modelRoot, id)
        {
        }
        #endregion

        #region Properties
        public IEnumerable<PropertyDefinition> Definitions { get { return _PropertyDefinitions; } }

        public IEnumerable<DocumentationPropertyType> DocumentationIDs
        {
            get { return _PropertyDefinitions.Select(item => item.DocumentationID); }
        }

        public override string TypeName { get { return "Folder"; } }

        public string Name
        {
            get { return _Name; }
            set
            {
                // Raises Changed on every assignment, even when the value is unchanged.
                _Name = value;
                OnChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region Methods
        public bool Contains(DocumentationPropertyType propertyName)
        {
            return _PropertyDefinitions.Any(item => item.DocumentationID == propertyName);
        }

        public void Add(PropertyDefinition propertyDefinition)
        {
            _PropertyDefinitions.Add(propertyDefinition);
            OnPropertyDefinitionsChanged(EventArgs.Empty);
        }

        public void Clear()
        {
            _PropertyDefinitions.Clear();
            OnPropertyDefinitionsChanged(EventArgs.Empty);
        }

        public void Remove(PropertyDefinition propertyDefinition)
        {
            // Only an actual removal raises PropertyDefinitionsChanged, so a catalog removal of a
            // definition this folder never held changes nothing here.
            if (_PropertyDefinitions.Contains(propertyDefinition))
            {
                _PropertyDefinitions.Remove(propertyDefinition);
                OnPropertyDefinitionsChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shifts a definition by offset positions. It returns false and leaves the list untouched
        /// when the definition is absent or the target index falls outside 0 to Count-1. Example:
        /// with three items, moving index 2 by -1 removes it and reinserts it at 1, while moving
        /// index 0 by -1 targets -1 and is refused.
        /// </summary>
        public bool Move(PropertyDefinition propertyDefinition, int offset)
        {
            if (!_PropertyDefinitions.Contains(propertyDefinition))
                return false;
            int index = _PropertyDefinitions.IndexOf(propertyDefinition);
            if (!MathUtility.IsBetween(index + offset, 0, _PropertyDefinitions.Count - 1, true))
                return false;
            _PropertyDefinitions.RemoveAt(index);
            _PropertyDefinitions.Insert(index + offset, propertyDefinition);
            OnPropertyDefinitionsChanged(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Handler attached to PropertyDefinitions.PropertyDefinitionRemoved by the catalog
        /// constructor; it forwards to Remove.
        /// </summary>
        public void OnPropertyDefinitionRemoved(object sender, PropertyDefinitionEventArgs e)
        {
            Remove(e.PropertyDefinition);
        }
        #endregion

        #region Changed Notification
        public event EventHandler Changed
        {
            add { _Changed.Add(value, true); }
            remove { _Changed.Remove(value); }
        }
        private void OnChanged(EventArgs e)
        {
            _Changed.Invoke(this, e);
        }
        public event EventHandler PropertyDefinitionsChanged
        {
            add { _PropertyDefinitionsChanged.Add(value, true); }
            remove { _PropertyDefinitionsChanged.Remove(value); }
        }
        private void OnPropertyDefinitionsChanged(EventArgs e)
        {
            _PropertyDefinitionsChanged.Invoke(this, e);
        }

        #endregion
    }

    #region EventArgs

    /// <summary>
    /// Carries the definition that PropertyDefinitions.RemovePropertyDefinition has just taken out
    /// of its list.
    /// </summary>
    public class PropertyDefinitionEventArgs : EventArgs
    {
        private readonly PropertyDefinition _PropertyDefinition;
        public PropertyDefinitionEventArgs(PropertyDefinition propertyDefinition)
        {
            _PropertyDefinition = propertyDefinition;
        }

        public PropertyDefinition PropertyDefinition { get { return _PropertyDefinition; } }
    }

    #endregion Eventargs

    #region Exceptions
    public class CyclicalReferenceException : Exception
    {
        public CyclicalReferenceException() { }
        public CyclicalReferenceException(string message) : base(message) { }
        public CyclicalReferenceException(string message, Exception innerException) : base(message, innerException) { }
    }
    #endregion Exceptions
}
