using System;

namespace Bxsc
{
    /// <summary>
    /// A list entry pairing an item (a field name object or a plain string) with a chosen flag
    /// (build B holds it as jryD.SelectableObject, the readable twin is SelectObject).
    /// </summary>
    public class sxsB : pxsC.gxsT
    {
        private object item;

        /// <summary>
        /// The item is set before Selected, so any reaction to the flag change already sees the
        /// item.
        /// </summary>
        public sxsB(gzw.qzn owner, object item, bool selected)
            : base(owner)
        {
            this.item = item;
            Selected = selected;
        }

        public bool Selected { get; set; }

        public object jmmE()
        {
            return item;
        }

        /// <summary>
        /// A string item is its own name; any other item is read as a field name object, which
        /// throws for other types. A null item gives a null name.
        /// </summary>
        public string lmmb()
        {
            return item as string ?? ((global::DocumentNames.DocumentNameProperty)item)?.Name;
        }

        /// <summary>The readable callers' name for lmmb (SelectObject.DisplayName): the option's text.</summary>
        public string Text
        {
            get { return lmmb(); }
        }

        /// <summary>The name is stored as the item, so lmmb then returns it.</summary>
        public void WmmD(string name)
        {
            item = name;
        }

        public override string TypeName
        {
            get { return "SelectObject"; }
        }
    }
}
