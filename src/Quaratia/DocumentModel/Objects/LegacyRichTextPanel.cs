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
