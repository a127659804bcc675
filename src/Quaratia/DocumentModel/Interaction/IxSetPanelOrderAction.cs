using System;
using Quaratia.Localization;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaratia.Platform;
using Quaratia.DocumentModel.Websites;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxSetPanelOrderAction : IxPathInfoMapAction<SetPanelOrderInfo>
    {
        public IxSetPanelOrderAction(Case c, Guid toId, bool bringToFront) : base(c, toId)
        {
            bringToFrontValue = bringToFront;
        }

        public override string DefaultInfoText { get { return defaultInfoText; } }
        protected override IEnumerable<string> Filter { get { return filter; } }
        protected override IEnumerable<string> SectionNames { get { return new string[] { trueKey, falseKey }; } }

        protected override SetPanelOrderInfo GetNewInfo(PathNode node)
        {
            // New infos ignore the node and take the current default direction, which tracks the
            // last choice made through SetBringToFront.
            return new SetPanelOrderInfo(Case, DefaultBringToFront);
        }

        private bool DefaultBringToFront
        {
            get { return bringToFrontValue; }
            // Writing the default also updates the static session value shared by every instance,
            // but instances start from the constructor argument, not from it.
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
            PathsInfoMap[node].BringToFront = bringToFront;
            // Remembers this choice so infos created afterwards for other nodes start with the
            // same direction.
            DefaultBringToFront = bringToFront;
            OnActionChanged();
        }

        protected override bool IsInfoMatch(string key, SetPanelOrderInfo info)
        {
            // A section key selects infos whose flag matches it: the true key matches
            // bring-to-front, any other key matches send-to-back.
            return info.BringToFront == (key == trueKey);
        }

        /// <summary>
        /// Paths at or above the EightShape schema version get different caption text.
        /// </summary>
        protected override string ActionOneText(ObjectPath p) { return p >= QuaratiaRP.SchemaVersion.EightShape ? lLQ0.ELQe.ULf1(356226) : lLQ0.ELQe.ULf1(356200); }
        protected override string ActionManyText(ObjectPath p) { return p >= QuaratiaRP.SchemaVersion.EightShape ? lLQ0.ELQe.ULf1(356284) : lLQ0.ELQe.ULf1(356250); }
        public override string TypeName { get { return lLQ0.ELQe.ULf1(58554); } }
        private static readonly string[] filter = new string[] { lLQ0.ELQe.ULf1(15792), lLQ0.ELQe.ULf1(15726), lLQ0.ELQe.ULf1(15220), lLQ0.ELQe.ULf1(15852), lLQ0.ELQe.ULf1(15608), lLQ0.ELQe.ULf1(15666), lLQ0.ELQe.ULf1(16776), lLQ0.ELQe.ULf1(16894), lLQ0.ELQe.ULf1(15342), lLQ0.ELQe.ULf1(16710), lLQ0.ELQe.ULf1(15540), lLQ0.ELQe.ULf1(17240), lLQ0.ELQe.ULf1(15414) };
        private static readonly string defaultInfoText = Localizer.Translate(lLQ0.ELQe.ULf1(356314));
        private static readonly string trueKey = Localizer.Translate(lLQ0.ELQe.ULf1(356384));
        private static readonly string falseKey = Localizer.Translate(lLQ0.ELQe.ULf1(356440));

        protected override void InitializeWithoutSources()
        {
            // Without sources, each diagram object path is offered for automatic setup.
            foreach (PathNode path in IxDiagramObjectPathsAction.GetPaths(Paths))
                MaybeAutoInitialize(path);
        }

        public override Quaratia.Platform.Containers SpecialSelectable { get { return Quaratia.Platform.Containers.DynamicPanel.GetSelectable(true); } }
    }

    public class SetPanelOrderInfo : ActionInfo
    {
        public SetPanelOrderInfo(Case c, Guid toId) : base(c, toId) { }
        public SetPanelOrderInfo(Case c, bool bringToFront) : base(c) { BringToFront = bringToFront; }

        public bool BringToFront { get; set; }

        public override string GetString(PathNode path = null)
        {
            return BringToFront ? Localizer.Translate(lLQ0.ELQe.ULf1(356510)) : Localizer.Translate(lLQ0.ELQe.ULf1(356490));
        }

        public override string AppendToString(string text, PathNode path)
        {
            // The path is not used, so the appended text is always just the direction.
            return text + GetString(null);
        }

        public override string TypeName { get { return lLQ0.ELQe.ULf1(305466); } }
    }
}
