/*
 * Abstract base for interaction conditions. Description and EditorText return empty strings unless
 * a subclass overrides them, and subclasses call OnModelChanged to raise ModelChanged.
 */
using System;
using WidgetModelObject = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
    public abstract class IxCondition : WidgetModelObject
    {
        protected IxCondition(gzw.qzn p) : base(p) { }
        protected IxCondition(gzw.qzn p, Guid g) : base(p, g) { }

        public virtual string Description { get { return ""; } }

        public virtual string EditorText { get { return ""; } }

        public override string TypeName { get { return WidgetModelStrings.IxCondition; } }

        /// <summary>Raised by OnModelChanged when a condition's value is edited.</summary>
        public event EventHandler ModelChanged;

        protected void OnModelChanged()
        {
            // With no subscribers, the null-conditional invoke makes this a no-op.
            ModelChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
