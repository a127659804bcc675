/*
 * Keeps the catalog of property definitions as an ordered list paired with a name-to-index
 * dictionary, so lookups by name index directly instead of scanning. Each method that adds, moves,
 * removes or renames a definition also updates the dictionary for the affected positions and then
 * raises Changed; removal raises PropertyDefinitionRemoved first, which is how folders drop the
 * definition. Most name-based getters index the dictionary directly and throw KeyNotFoundException
 * for an unknown name, while GetIndex and ContainsPropertyName return -1 and false instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Utility;
using Quaratia.DataAccess;
using Quaratia.Model.Common.Pages;

namespace Quaratia.Model.Common.Properties
{
    public class PropertyDefinitions : Model
    {
        #region Fields

        /// <summary>
        /// Maps each definition name to its list position. It must match _PropertyDefinitions after
        /// every mutation, since the name getters reach list entries through it.
        /// </summary>
        private readonly Dictionary<string, int> _NameIndexCache = new Dictionary<string, int>();
        private List<PropertyDefinition> _PropertyDefinitions = new List<PropertyDefinition>();
        private readonly global::lIy9.WeakEvent<PropertyDefinitionEventArgs> _PropertyDefinitionRemoved = new global::lIy9.WeakEvent<PropertyDefinitionEventArgs>();
        private readonly global::pIyO.SimpleWeakEvent _Changed = new global::pIyO.SimpleWeakEvent();

        #endregion Fields

        public PropertyDefinitions(IModelRoot modelRoot) : base(modelRoot)
        {

        }

        public PropertyDefinitions(IModelRoot modelRoot, Guid id) : base(modelRoot, id)
        {

        }

        public override string TypeName { get { return "PropertiesDefinitions"; } }


        #region Properties
        /// <summary>
        /// Returns the live list rather than a copy, so edits made to it directly bypass the
        /// dictionary; pass a changed list back through SetListPropertyDefinition.
        /// </summary>
        public List<PropertyDefinition> GetListPropertyDefinition()
        {
            return _PropertyDefinitions;
        }
        /// <summary>
        /// Adopts the given list and rebuilds the dictionary from scratch; if two entries share a
        /// name, the later index wins.
        /// </summary>
        public void SetListPropertyDefinition(List<PropertyDefinition> propertyDefinitions)
        {
            _PropertyDefinitions = propertyDefinitions;
            _NameIndexCache.Clear();
            for (int i = 0; i < _PropertyDefinitions.Count; i++)
            {
                _NameIndexCache[GetListPropertyDefinition()[i].Name] = i;
            }
        }
        #endregion Properties

        #region Queries
        public IEnumerable<string> GetPropertyNames()
        {
            return _PropertyDefinitions.Select(item => item.Name);
        }

        public IEnumerable<DocumentationPropertyType> GetDocumentationIDs()
        {
            return _PropertyDefinitions.Select(item => item.DocumentationID);
        }
        public IEnumerable<Guid> GetPropertyNameIds()
        {
            return _PropertyDefinitions.Select(item => item.DocumentationID.PropertyNameId);
        }

        #endregion

        #region Methods
        public void AddPropertyDefinition(string name, DocumentDataType type, string listValues = "")
        {
            // A name already present is ignored, so the existing definition keeps its type and
            // list values.
            if (_PropertyDefinitions.Any(current => current.Name == name))
                return;
            PropertyDefinition propertyDefinition = new PropertyDefinition(ModelRoot, name, type);
            propertyDefinition.ListValues = listValues;
            _PropertyDefinitions.Add(propertyDefinition);
            _NameIndexCache[name] = _PropertyDefinitions.Count - 1;
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, and returns false without changes when
        /// the target leaves 0 to Count-1. Example: in [A,B,C,D], moving C (index 2) by -2 gives
        /// [C,A,B,D]; positions 0 through 2 shift, so the cache is refreshed from Math.Min(2,0)=0.
        /// </summary>
        public bool MovePropertyDefinition(string name, int offset)
        {
            int index = _NameIndexCache[name];
            if (!MathUtility.IsBetween(index + offset, 0, _PropertyDefinitions.Count - 1, true))
                return false;
            PropertyDefinition propertyDefinition = _PropertyDefinitions[index];
            _PropertyDefinitions.RemoveAt(index);
            _PropertyDefinitions.Insert(index + offset, propertyDefinition);
            UpdateNameIndexCache(Math.Min(index, index + offset));
            OnChanged(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Rewrites cache entries from startIndex to the end; callers pass the lowest position
        /// their edit could have shifted.
        /// </summary>
        private void UpdateNameIndexCache(int startIndex)
        {
            for (int i = startIndex; i < _PropertyDefinitions.Count; i++)
            {
                _NameIndexCache[_PropertyDefinitions[i].Name] = i;
            }
        }

        public void RemovePropertyDefinition(string name)
        {
            RemovePropertyDefinition(_NameIndexCache[name]);
        }

        /// <summary>
        /// Removing at index shifts every later entry down by one, so the old key is dropped and
        /// the cache is rebuilt from index. Example: in [A,B,C], removing 0 leaves B at 0 and C at
        /// 1. PropertyDefinitionRemoved is raised before Changed.
        /// </summary>
        public void RemovePropertyDefinition(int index)
        {
            PropertyDefinition propertyDefinition = _PropertyDefinitions[index];
            _PropertyDefinitions.RemoveAt(index);
            if (_NameIndexCache.ContainsKey(propertyDefinition.Name))
                _NameIndexCache.Remove(propertyDefinition.Name);
            UpdateNameIndexCache(index);
            _PropertyDefinitionRemoved.Invoke(this, new PropertyDefinitionEventArgs(propertyDefinition));
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// An unknown name yields -1 from GetIndex, which fails the range check and gives false.
        /// </summary>
        public bool ContainsPropertyName(string name)
        {
            return MathUtility.IsBetween(GetIndex(name), 0, _PropertyDefinitions.Count - 1, true);
        }

        public bool DoesDefinitionExist(Guid propertyDefId)
        {
            return _PropertyDefinitions.Any(props => props.DocumentationID.PropertyNameId == propertyDefId);
        }

        public int GetIndex(string name)
        {
            if (_NameIndexCache.ContainsKey(name))
                return _NameIndexCache[name];
            return -1;
        }

        public DocumentationPropertyType GetDocumentationID(string name)
        {
            return _PropertyDefinitions[_NameIndexCache[name]].DocumentationID;
        }

        public Guid GetPropertyNameId(string name)
        {
            return GetDocumentationID(name).PropertyNameId;
        }

        public PropertyDefinition GetPropertyDefinition(string name)
        {
            return GetListPropertyDefinition()[_NameIndexCache[name]];
        }

        public PropertyDefinition GetPropertyDefinition(int index)
        {
            return _PropertyDefinitions[index];
        }

        /// <summary>
        /// Linear search by PropertyNameId, unlike the name getters; returns null when nothing
        /// matches instead of throwing.
        /// </summary>
        public DocumentationPropertyType GetDocumentationID(Guid propertyNameId)
        {
            PropertyDefinition returnItem = (from props in _PropertyDefinitions where props.DocumentationID.PropertyNameId == propertyNameId select props).FirstOrDefault();

            return returnItem == null ? null : returnItem.DocumentationID;
        }

        public DocumentDataType GetPropertyType(string name)
        {
            return _PropertyDefinitions[_NameIndexCache[name]].Type;
        }

        public IEnumerable<string> GetListItems(string name)
        {
            return _PropertyDefinitions[_NameIndexCache[name]].ListItems;
        }

        public string GetListValues(string name)
        {
            return _PropertyDefinitions[_NameIndexCache[name]].ListValues;
        }

        public void SetListValues(string name, string listValues)
        {
            _PropertyDefinitions[_NameIndexCache[name]].ListValues = listValues;
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The lookup runs first, so an unknown name throws before anything changes. After writing
        /// the new name, the old key is dropped and the whole cache is refreshed from 0 by each
        /// definition's Name.
        /// </summary>
        public void RenamePropertyDefinition(string name, string newName)
        {
            _PropertyDefinitions[_NameIndexCache[name]].DocumentationID.Name = newName;
            _NameIndexCache.Remove(name);
            UpdateNameIndexCache(0);
            OnChanged(EventArgs.Empty);
        }
        #endregion

        #region Changed Notification
        public event EventHandler<PropertyDefinitionEventArgs> PropertyDefinitionRemoved
        {
            add { _PropertyDefinitionRemoved.Add(value, true); }
            remove { _PropertyDefinitionRemoved.Remove(value); }
        }

        public event EventHandler Changed
        {
            add { _Changed.Add(value, true); }
            remove { _Changed.Remove(value); }
        }

        private void OnChanged(EventArgs e)
        {
            _Changed.Invoke(this, e);
        }
        #endregion
    }
}
