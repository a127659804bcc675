/*
 * Exposes a Repeater's base diagram, wrapped with a context taken from this widget, and passes
 * caching and override control straight through to the repeater.
 */
using System;
using Quaratia.DocumentModel.Objects;

namespace RepeaterApi
{
    public class RepeaterWidget : iJ.ao
    {
        internal RepeaterWidget(Repeater repeater) : base(repeater)
        {
        }
        
        private Repeater Repeater => sgZ<Repeater>();

        public og.mS BaseDiagram
        {
            get
            {
                yM.Hs context = m73().WV();
                // A new wrapper is built on every get, so the context is applied to each returned
                // diagram.
                og.mS diagram = new og.mS(Repeater.BaseDiagram);
                diagram.sD(context);
                return diagram;
            }
        }

        internal IDisposable TrapEnableOverride() => Repeater.PushEnabledRootKey();

        internal bool Cache
        {
            set => Repeater.ShouldCache = value;
        }

        internal void ClearCachedData() => Repeater.ResetOverrides();
    }
}
