using System.Collections.Generic;
using Quaratia.Constants;
using System;


namespace Quaratia.DocumentModel.Objects
{
    public class LegacyRichTextPanel : DiagramObjectContainer
    {
        /// <summary>
        /// Public and mutable, so any caller can switch the hand cursor on or off for this panel at
        /// any time.
        /// </summary>
        public bool HandCursor = false;
        internal bool FitToContent;
        internal bool ContentDirty;
        /// <summary>
        /// Set by the loaders on a panel read from an old file's inline link entry.
        /// </summary>
        public bool LegacyHyperlink;
        // Carried over by RichTextObject.PostLoad onto the object that replaces this panel.
        internal bool LockTextLocation;
        internal bool AutoFitWidth;
        Y2a.I2u _attributedString;

        /// <summary>
        /// The panel's own text; the converters (RichTextObject.PostLoad, VectorShape) move it to
        /// the object that replaces the panel.
        /// </summary>
        public override Y2a.I2u AttributedString
        {
            get { return _attributedString; }
            set { _attributedString = value; }
        }

        public override string StyleTypeName => "LegacyRichTextPanel";
        public override string TypeName => "LegacyRichTextPanel";
        /// <summary>
        /// One shared array serves both the supported and the primary event lists, so the two
        /// always name the same four events.
        /// </summary>
        private static readonly IxEventType[] interactive = { IxEventType.OnClick, IxEventType.OnMouseOver, IxEventType.OnMouseOut, IxEventType.OnLoad };
        public override IEnumerable<IxEventType> SupportedIxEventTypes => interactive;
        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => interactive;

        public LegacyRichTextPanel(gzw.qzn parent, Guid id) : base(parent, id)
        {
        }

        public bool AllowsTextEditing()
        {
            return true;
        }
    }
}
