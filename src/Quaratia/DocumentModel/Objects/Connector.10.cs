using Quaratia.Platform.Drawing;
using static Quaratia.Platform.BoxModel;
using ConnectorEndpoint = SxqS.SxqM;
using ConnectorStyle = qxug.jxuU;

namespace Quaratia.DocumentModel.Objects
{
    // The members of the readable connector half Connector.cs on build C's types: the end slots
    // hold the arrow rectangles of the two ends (NonOrthogonalArrowRects), the style is the curve
    // painter (dylK), and the outline invalidation is the data change of oJ2 (OnDataChanged).
    public partial class Connector
    {
        // One slot for each end of the connector.
        private readonly ConnectorEndpoint[] directSegments = new ConnectorEndpoint[2];

        /// <summary>
        ///     Gets the drawing style of this shape only.
        /// </summary>
        private readonly ConnectorStyle connStyle = new ConnectorStyle
        {
            rW4m = BorderBox,
            UW4B = LineJoin.Round
        };

        /// <inheritdoc />
        public override void OnDataChanged(S2p.ValueEventArgs<object> invalidation, bool doPanelic = false)
        {
            // The flag is set before the base call, so any work triggered by the base sees the
            // geometry as stale.
            geometryDirty = true;
            base.OnDataChanged(invalidation, doPanelic);
        }
    }
}
