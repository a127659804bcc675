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
    /// A text label with different style
    /// </summary>
    public abstract partial class RichTextObject : DiagramObjectContainer, IHasText
    {
        protected bool _autoFitWidth;
        internal bool legacyLockTextLocation;
        internal LegacyRichTextPanel legacyPanel;

        #region Initialization and Cleanup
        protected RichTextObject(gzw.qzn doc, Guid objectType)
            : base(doc, objectType)
        {
            RichTextPanel = new RichTextPanel(this, null);
        }
        #endregion

        public abstract bool ForceUpdate { get; }

        public abstract void FitObjectBounds(bool fit = true);

        public abstract RichTextPanel RichTextPanel { get; protected set; }

        #region LockTextLocation
        private bool lockTextLocation;
        internal bool LockTextLocation
        {
            get
            {
                return lockTextLocation;
            }
            set
            {
                lockTextLocation = value;
            }
        }
        #endregion

        #region Empty
        protected bool IsEmpty
        {
            get { return this.RichTextPanel.AttrString.IsEmpty(); }
        }
        #endregion IsEmpty

        #region Attributed Text

        #region IHasText Members

        /// <summary>
        /// Plain text for given attributed string
        /// </summary>
        public override string Text
        {
            get
            {
                RichTextPanel dependency = this.RichTextPanel;
                if (dependency != null)
                    return dependency.Text;
                return null;
            }
            set
            {
                this.RichTextPanel.Text = value;
            }
        }
        #endregion

        /// <summary>
        /// attributed string used to show text and format information
        /// </summary>
        public Y2a.I2u AttrString
        {
            get { return this.RichTextPanel.AttributedString; }
            set
            {
                this.RichTextPanel.AttributedString = value;
            }
        }

        /// <summary>
        /// attributed string used to show text and format information
        /// </summary>
        public override Y2a.I2u AttributedString
        {
            get { return this.RichTextPanel.AttributedString; }
            set
            {
                this.RichTextPanel.AttributedString = value;
            }
        }
        #endregion

        #region Objects
        /// <summary>
        /// inline links in this rich text panel
        /// </summary>
        public override IEnumerable<InlineLink> InlineLinks
        {
            get { return this.DiagramObjects.OfType<InlineLink>(); }
        }

        #endregion

        #region Unknown serialization
        #endregion

        public bool AutoFitWidth
        {
            get
            {
                // Auto-fit only applies in the normal interaction state and when no state style
                // override is active; in any other state the getter returns false even if the flag is
                // set.
                if (this._autoFitWidth && global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(n0se.Value))
                {
                    return !q0sS.IsOverrideActive();
                }
                return false;
            }
            set
            {
                // Assigning the current value does nothing, so the bounds are refitted only on a
                // real change.
                if (_autoFitWidth == value)
                    return;

                _autoFitWidth = value;

                FitObjectBounds();
            }
        }

        /// <summary>
        /// Suspends the state style override until the result is disposed: the override counts as
        /// inactive while a style is being resolved, so the props read and merged in the scope are
        /// the object's own; the flag's old value comes back at the end.
        /// </summary>
        internal IDisposable WithoutOverrideFormatting()
        {
            var styles = q0sS;
            return Disposables.DisposableAction.Guard(value => styles.IsResolvingStyle = value, styles.IsResolvingStyle);
        }

        #region Updates

        /// <summary>
        /// Children are not saved with this object, because inline links and the panel are kept
        /// through the panel's own state.
        /// </summary>
        protected override bool SaveObjects => false;
        #endregion
    }
}
