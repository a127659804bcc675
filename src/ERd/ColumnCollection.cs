using System;
using System.Collections.Generic;
using System.Linq;

namespace ERd
{
    /// <summary>
    /// Represents a collection of columns
    /// </summary>
    public class ColumnCollection : MryA.pryg
    {
        // List that contains the collection of columns
        private readonly OverrideValues.OverridableValue<List<oRG.Column>> columns;

        /// <summary>
        /// Gets the list of columns in the collection
        /// </summary>
        /// <returns>List of the columns in the collection</returns>
        private List<oRG.Column> GetColumns()
        {
            return columns.Value;
        }

        /// <summary>
        /// Sets the list of columns in the collection.
        /// </summary>
        /// <param name="value">List to replace the column collection list</param>
        private void SetColumns(List<oRG.Column> value)
        {
            columns.Value = value;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="owner">RD that owns this column collection</param>    
        public ColumnCollection(SzW.rz2 owner) :
            base(owner)
        {
            // The list is wrapped in a OverrideValues.OverridableValue so that Flush can pass the tag to it; the wrapper
            // is created first, so SetColumns has something to store into.
            columns = new OverrideValues.OverridableValue<List<oRG.Column>>(null, true);
            SetColumns(new List<oRG.Column>());
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="owner">RD that owns this column collection</param>    
        /// <param name="id">GUID to assign to this column collection</param>    
        public ColumnCollection(SzW.rz2 owner, Guid id)
            : base(owner, id)
        {
            // No empty list is assigned here, so GetColumns returns null and Add, GetColumn,
            // Remove and Flush would throw until SetColumns is given a list.
            columns = new OverrideValues.OverridableValue<List<oRG.Column>>(null, true);
        }


        /// <summary>
        /// Adds a column
        /// </summary>
        /// <param name="element">Column object to add to the collection</param>
        public void Add(oRG.Column element)
        {
            GetColumns().Add(element);       // Add the column to the list
        }

        /// <summary>
        /// Gets a column in the collection with the specified column GUID
        /// </summary>
        /// <param name="property">property that contains the guid</param>
        /// <returns>Column that has the specified guid</returns>
        public oRG.Column GetColumn(pRH.CRU property)
        {
            return this.GetColumn(property.KFZy());
        }


        /// <summary>
        /// Gets a column in the collection with the specified column GUID
        /// </summary>
        /// <param name="columnId">GUID of the column to get</param>
        /// <returns>Column with the specified GUID</returns>
        public oRG.Column GetColumn(Guid columnId)
        {
            // Returns null when no column has this id; when several share it, the first one added
            // wins.
            oRG.Column result = GetColumns().FirstOrDefault(element => columnId == element.GetColumnId());
            return result;
        }

        /// <summary>
        /// Removes a column from the collection
        /// </summary>
        /// <param name="col">property that contains the guid to remove from the collection</param>
        public void Remove(pRH.CRU col)
        {
            Remove(col.KFZy());
        }

        /// <summary>
        /// Removes a column from the collection
        /// </summary>
        /// <param name="colId">GUID of the column to remove</param>
        public void Remove(Guid colId)
        {
            // Only the first matching column is removed, and the break is required because
            // removing from the list while the query still enumerates it would otherwise throw on
            // the next step.
            foreach (var columnElement in from element in GetColumns() where element.GetColumnId() == colId select element)
            {
                GetColumns().Remove(columnElement);
                break;
            }
        }
        
        /// <summary>
        /// Flushes the column collection and each of its columns with the given tag.
        /// </summary>
        /// <param name="tag">Tag of the flush</param>
        public void Flush(Interactions.OverrideOptions tag)
        {
            // The collection's own wrapper is flushed before its columns, so each column's data is
            // flushed after the list that holds it.
            columns.e2nF(tag, null);

            // Columns removed before this call are no longer in the list and so are not flushed
            // here.
            foreach (var col in GetColumns())
            {
                col.Flush(tag);
            }
        }

        /// <summary>
        /// Gets the typename of the object as a string
        /// </summary>
        public override string TypeName { get { return "ColumnCollection"; } }
    }
}
