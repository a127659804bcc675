/*
 * Exposes one fire-events action through members that each forward to the object from Ggca().
 * Every member except ShowMasterInterations passes OcJ9() as its first argument, so reads, clears
 * and toggles of template widgets and event types apply to that value.
 */
using System;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace rgHl
{
    public class ngHK : Rgcl.lgcu<IxFireEventsAction>
    {
        public ngHK()
        {
        }

        public bool JustTriggerWidget
        {
            get { return Ggca().E11c(OcJ9()); }
        }

        public bool MasterDisplayed
        {
            get { return Ggca().o11V(OcJ9()); }
        }

        public xFg.gFU EventType
        {
            get { return Ggca().k111(OcJ9()); }
        }

        public bool HasTemplateWidget(Guid widget)
        {
            return Ggca().g11U(OcJ9(), widget);
        }

        public bool HasEventType(IxEventType type)
        {
            return Ggca().S11O(OcJ9(), type);
        }

        public void ClearTemplateWidget(Guid widget)
        {
            Ggca().M11A(OcJ9(), widget);
        }

        public void ClearEventType(IxEventType type)
        {
            Ggca().m11M(OcJ9(), type);
        }

        public void ToggleTemplateWidget(Guid widget)
        {
            Ggca().m11q(OcJ9(), widget);
        }

        public void ToggleEventType(IxEventType type)
        {
            Ggca().O11L(OcJ9(), type);
        }

        /// <summary>
        /// Unlike the other members, this call passes no OcJ9() value, only the event type and
        /// widget given.
        /// </summary>
        public void ShowMasterInterations(xFg.gFU type, Guid widget)
        {
            Ggca().G11F(type, widget);
        }
    }
}
