using System;
using Quaratia.Platform;
using Quaratia.DocumentModel.Websites;

// Out half of IxSetPanelOrderAction: members of its earlier base (the path-node action with
// automatic setup and schema-dependent captions) that build C's IxPathInfoMapAction has no hook
// for, and that wait on types the tree does not hold: PathNode, ObjectPath,
// QuaratiaRP.SchemaVersion, IxDiagramObjectPathsAction.GetPaths and MaybeAutoInitialize.
namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxSetPanelOrderAction
    {
        /// <summary>
        /// Paths at or above the EightShape schema version get different caption text.
        /// </summary>
        protected override string ActionOneText(ObjectPath p) { return p >= QuaratiaRP.SchemaVersion.EightShape ? lLQ0.ELQe.ULf1(356226) : lLQ0.ELQe.ULf1(356200); }
        protected override string ActionManyText(ObjectPath p) { return p >= QuaratiaRP.SchemaVersion.EightShape ? lLQ0.ELQe.ULf1(356284) : lLQ0.ELQe.ULf1(356250); }

        protected override void InitializeWithoutSources()
        {
            // Without sources, each diagram object path is offered for automatic setup.
            foreach (PathNode path in IxDiagramObjectPathsAction.GetPaths(Paths))
                MaybeAutoInitialize(path);
        }
    }
}
