using System;
using System.Collections.Generic;
using System.Linq;
using QuaratiaRP;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Properties;
using Quaratia.Utility;
using Quaratia.Platform;
using Rect = global::gxqi.Qxqy;

#pragma warning disable 659, 661

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The inline link bookkeeping of RichTextObject; the members that wait on pieces build C's
    /// model lacks are in RichTextObject.3.cs.
    /// </summary>
    public abstract partial class RichTextObject
    {
        ///<summary>
        /// Adds an inline link to this rich text panel.
        ///</summary>
        ///<param name="diagramObject">the object to add</param>
        public void AddInlineLink(InlineLink diagramObject)
        {
            // The link is bound to this panel before it joins the children, so it never shows up
            // in InlineLinks without a containing panel.
            diagramObject.ContainingPanel = RichTextPanel;
            DiagramObjects.Add(diagramObject);
        }

        ///<summary>
        /// Removes an inline link from this rich text panel.
        ///</summary>
        ///<param name="diagramObject">the object to remove</param>
        public void RemoveInlineLink(InlineLink diagramObject)
        {
            DiagramObjects.Remove(diagramObject);
            // The link leaves the children first, then loses its panel.
            diagramObject.ContainingPanel = null;
        }
    }
}
