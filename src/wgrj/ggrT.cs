/*
 * Holds a node's Guid, name and category, which are fixed at construction, plus a zgrf reference
 * that can be attached or replaced later through vgrt.
 */
using System;
using System.Diagnostics;
using nrXV;
using ugrv;

namespace wgrj
{
    [DebuggerDisplay("Name = {Name}, ElementId = {ElementId}")]
    public class ggrT
    {
        private readonly Guid nodeId;

        private readonly string name;

        private readonly Category category;

        /// <summary>
        /// A null category is replaced by Category.Empty, so qgrG never returns null.
        /// </summary>
        public ggrT(Guid nodeId, string Name, Category Category = null)
        {
            this.nodeId = nodeId;
            this.name = Name;
            Category documentLibraryItem = Category;
            if (documentLibraryItem == null)
            {
                documentLibraryItem = Category.Empty;
            }
            this.category = documentLibraryItem;
        }

        public Guid Ygrb() { return nodeId; }

        private string Name { get { return name; } }

        /// <summary>
        /// The stored name is not returned directly. It is passed through AIVB.sIVi.UIVh, and the
        /// private Name property is read only here and by the debugger display.
        /// </summary>
        public string KgrY() { return AIVB.sIVi.UIVh(Name); }

        public Category qgrG() { return category; }

        /// <summary>
        /// The constructor leaves this unset, so sgrw returns null until vgrt is called, and any
        /// later vgrt call overwrites it.
        /// </summary>
        private zgrf library;

        public zgrf sgrw() { return library; }

        public void vgrt(zgrf value)
        {
            this.library = value;
        }
    }
}
