/*
 * Base for list-style selectable text controls: it declares the interaction events, common
 * interactions, style effects and capability flags that list controls expose, and it holds the
 * list's options. Callers edit Options directly and then call PerformOptionsChanged to notify
 * listeners. SelectedObjects reads the options' Selected flags lazily, while
 * GetTemporarySelectedObjects hands out model-bound copies so changes can be staged without
 * touching the live options.
 */
using Quaratia.Constants;
using Quaratia.Platform.ObjectPersistanceContext;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Objects
{
    public abstract partial class ListObject : SelectablePlainTextObject
    {
        /// <summary>
        /// Full set of events a list control can raise; PrimaryInteractionEventTypeList is a
        /// three-item subset of it.
        /// </summary>
        private static readonly IxEventType[] SupportedIxEventTypeList = {
            IxEventType.OnSelectionChange,

            IxEventType.OnClick,
            IxEventType.OnDoubleClick,

            IxEventType.OnMouseDown,
            IxEventType.OnMouseUp,
            IxEventType.OnMouseMove,
            IxEventType.OnMouseOver,
            IxEventType.OnMouseOut,

            IxEventType.OnKeyDown,
            IxEventType.OnKeyUp,

            IxEventType.OnMove,
            IxEventType.OnResize,

            IxEventType.OnShow,
            IxEventType.OnHide,

            IxEventType.OnFocus,
            IxEventType.OnLostFocus,
            IxEventType.OnLoad,

            IxEventType.OnSelectedChange,
            IxEventType.OnSelect,
            IxEventType.OnUnselect,
        };

        private static readonly IxEventType[] PrimaryInteractionEventTypeList = {
            IxEventType.OnSelectionChange,
            IxEventType.OnFocus,
            IxEventType.OnLostFocus,
        };

        public override IEnumerable<IxEventType> SupportedIxEventTypes
        {
            get { return SupportedIxEventTypeList; }
        }

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes
        {
            get { return PrimaryInteractionEventTypeList; }
        }

        /// <summary>
        /// Builds a new one-item array on every read.
        /// </summary>
        public override IEnumerable<(IxEventType, string)> CommonInteractions =>
            new (IxEventType, string)[] {
                (IxEventType.OnSelectionChange, "On Selection Change"),
            };

        public override IEnumerable<IxStyleState> CommonStyleEffects =>
            new IxStyleState[] {
                IxStyleState.Focused
            };

        /// <summary>
        /// Bit flags combined with OR; a caller tests for one with a bitwise AND or HasFlag.
        /// </summary>
        public override Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                return
                    Quaratia.Platform.Controls.Capabilities.Variations |
                    Quaratia.Platform.Controls.Capabilities.AutoHeight |
                    Quaratia.Platform.Controls.Capabilities.CanHaveChildWidgets |
                    Quaratia.Platform.Controls.Capabilities.CanUseVariables |
                    Quaratia.Platform.Controls.Capabilities.CanHaveRaisedEvents;
            }
        }

        protected ListObject(gzw.qzn a, string b = null) : base(a, b)
        {
            this.Options = new List<Bxsc.sxsB>();
        }

        /// <summary>
        /// Unlike the other constructor, this one does not create Options, so Options must be
        /// assigned before SelectedObjects or GetTemporarySelectedObjects is used.
        /// </summary>
        protected ListObject(gzw.qzn a, Guid b) : base(a, b)
        {
        }

        public List<Bxsc.sxsB> Options { get; set; }

        public event EventHandler OptionsChanged;

        /// <summary>
        /// Raises OptionsChanged with null event args and does nothing when no handler is attached.
        /// Neither the Options setter nor the list raises it, so code that changes the options must
        /// call it.
        /// </summary>
        public void PerformOptionsChanged()
        {
            OptionsChanged?.Invoke(this, null);
        }

        public bool Multiple { get; set; }

        /// <summary>
        /// Each enumeration re-reads Options and the current Selected flags, and it yields nothing
        /// when no option is selected.
        /// </summary>
        public IEnumerable<Bxsc.sxsB> SelectedObjects
        {
            get { return Options.Where(selectObject => selectObject.Selected); }
        }

        /// <summary>
        /// Copies every option, selected or not, with Vmsi() as the owner.
        /// </summary>
        public IEnumerable<Bxsc.sxsB> GetTemporarySelectedObjects()
        {
            return GetTemporarySelectedObjects(Options, Vmsi());
        }

        /// <summary>
        /// Returns copies bound to the owner model, so edits to them leave the real options
        /// untouched; the owner must be a package (gzw.qzn) or the cast throws. The sequence
        /// is lazy, so a fresh set of copies is made on every enumeration.
        /// </summary>
        public static IEnumerable<Bxsc.sxsB> GetTemporarySelectedObjects(IEnumerable<Bxsc.sxsB> options, object owner)
        {
            var model = (gzw.qzn)owner;
            return options.Select(selectObject => (Bxsc.sxsB)selectObject.Copy(model));
        }
    }
}
