/*
 * Records, for each path, whether a panel is brought to the front or sent to the back, and defines
 * the info type that holds that choice. New infos come from CreateInfoForPath and take the
 * action's current default direction. SetBringToFront changes one path's info, makes that value
 * the new default and raises a change notification. Infos are grouped under two localized section
 * keys, and IsValidToAdd accepts an info only under the key that matches its BringToFront value.
 */
using System;
using Quaratia.Localization;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxSetPanelOrderAction : IxPathInfoMapAction<SetPanelOrderInfo>
    {
        /// <summary>
        /// The given direction becomes the starting default for infos created later.
        /// </summary>
        public IxSetPanelOrderAction(gzw.qzn page, bool bringToFront) : base(page)
        {
            bringToFrontValue = bringToFront;
        }

        /// <summary>
        /// Leaves the default at the field initializer's true.
        /// </summary>
        public IxSetPanelOrderAction(gzw.qzn page, Guid toId) : base(page, toId) { }

        public IxSetPanelOrderAction(gzw.qzn page, Guid toId, bool bringToFront) : base(page, toId)
        {
            bringToFrontValue = bringToFront;
        }

        public override string DefaultInfoText { get { return defaultInfoText; } }
        protected override IEnumerable<string> Filter { get { return filter; } }
        protected override IEnumerable<string> SectionNames { get { return new string[] { trueKey, falseKey }; } }

        protected override SetPanelOrderInfo CreateInfoForPath(CF6.oFZ path)
        {
            // New infos ignore the path and take the current default direction, which tracks the
            // last choice made through SetBringToFront.
            return new SetPanelOrderInfo(Vmsi(), DefaultBringToFront);
        }

        private bool DefaultBringToFront
        {
            get { return bringToFrontValue; }
            // The setter also copies the value into the static sessionBringToFront, which every
            // instance shares.
            set { bringToFrontValue = value; sessionBringToFront = bringToFrontValue; }
        }

        private bool bringToFrontValue = true;
        private static bool sessionBringToFront = true;

        public bool GetBringToFront(CF6.oFZ node)
        {
            // Throws if the node has no entry in the path map, so call this only for nodes that already
            // have an info.
            return PathsInfoMap[node].BringToFront;
        }

        public void SetBringToFront(CF6.oFZ node, bool bringToFront)
        {
            // Like GetBringToFront, this needs an existing map entry. The info and the default are
            // both updated before OnActionChanged, so listeners see both changes.
            PathsInfoMap[node].BringToFront = bringToFront;
            DefaultBringToFront = bringToFront;
            OnActionChanged();
        }

        protected override bool IsValidToAdd(string key, SetPanelOrderInfo info)
        {
            // Example: an info with BringToFront true is valid under trueKey (true == true) and
            // rejected under falseKey (true == false).
            return info.BringToFront == (key == trueKey);
        }

        public override string TypeName { get { return lLQ0.ELQe.ULf1(58554); } }
        private static readonly string[] filter = new string[] { lLQ0.ELQe.ULf1(15792), lLQ0.ELQe.ULf1(15726), lLQ0.ELQe.ULf1(15220), lLQ0.ELQe.ULf1(15852), lLQ0.ELQe.ULf1(15608), lLQ0.ELQe.ULf1(15666), lLQ0.ELQe.ULf1(16776), lLQ0.ELQe.ULf1(16894), lLQ0.ELQe.ULf1(15342), lLQ0.ELQe.ULf1(16710), lLQ0.ELQe.ULf1(15540), lLQ0.ELQe.ULf1(17240), lLQ0.ELQe.ULf1(15414) };
        private static readonly string defaultInfoText = Localizer.Translate(lLQ0.ELQe.ULf1(356314));
        private static readonly string trueKey = Localizer.Translate(lLQ0.ELQe.ULf1(356384));
        private static readonly string falseKey = Localizer.Translate(lLQ0.ELQe.ULf1(356440));

        public override Quaratia.Platform.Containers SpecialSelectable { get { return G2e.a2K.Ovi7(Quaratia.Platform.Containers.DynamicPanel, true); } }
    }

    public class SetPanelOrderInfo : ActionInfo
    {
        public SetPanelOrderInfo(gzw.qzn p, Guid toId) : base(p, toId) { }
        /// <summary>
        /// The Guid constructor leaves BringToFront at its default of false.
        /// </summary>
        public SetPanelOrderInfo(gzw.qzn p, bool bringToFront) : base(p) { BringToFront = bringToFront; }

        public bool BringToFront { get; set; }

        public override string GetText(CF6.oFZ path = null)
        {
            // The path argument is ignored, and the text depends only on BringToFront.
            return BringToFront ? Localizer.Translate(lLQ0.ELQe.ULf1(356510)) : Localizer.Translate(lLQ0.ELQe.ULf1(356490));
        }

        public override string TypeName { get { return lLQ0.ELQe.ULf1(305466); } }
    }
}
