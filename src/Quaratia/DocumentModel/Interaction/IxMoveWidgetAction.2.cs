using WidgetPath = global::CF6.oFZ;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The members of IxMoveWidgetAction that wait on pieces the tree lacks: the base's MergeContent
    /// (no IxPathInfoMapAction member merges one target's info into another's),
    /// IxConstants.IsAbsoluteOrRelative, and the version constant FileVersions.MoveWidgetLoadVersion
    /// (build C's twin of it is not known).
    /// </summary>
    public partial class IxMoveWidgetAction
    {
        public override void MergeContent( WidgetPath from, WidgetPath to )
        {
            base.MergeContent( from, to );

            // After merging another target's settings, an absolute or relative move is switched to
            // delta unless the receiving target is a dynamic panel, so only dynamic panels keep
            // absolute or relative moves.
            if( Quaratia.DocumentModel.Expressions.IxConstants.IsAbsoluteOrRelative(PathsInfoMap[to].MoveType) &&
                !(to.j0JW(null) is Quaratia.DocumentModel.Objects.DynamicPanel) )
                PathsInfoMap[to].MoveType = MoveBehavior.Delta;
        }

        protected override fXY.SXF LoadVersion
        {
            get { return FileVersions.MoveWidgetLoadVersion; }
        }
    }
}
