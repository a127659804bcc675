using Quaratia.Platform.Drawing;
using static Quaratia.Platform.BoxModel;

namespace Quaratia.DocumentModel.Objects
{
    // The members of the readable connector half Connector.cs that wait on pieces no build of the
    // tree holds: the end slot type ConnectorEndpoint, the style type ConnectorStyle (and the box
    // model FullBox), and the outline invalidation of the base (RichTextObject.InvalidateOutlines,
    // InvalidationArgs<T>). Nothing reads the two fields. Kept apart so the rest of the class can
    // compile.
    public partial class Connector
    {
        // One slot for each end of the connector.
        private readonly ConnectorEndpoint[] directSegments = new ConnectorEndpoint[2];

        /// <summary>
        ///     Gets the drawing style of this shape only.
        /// </summary>
        private readonly ConnectorStyle connStyle = new ConnectorStyle
        {
            BoxModel = FullBox,
            LineJoin = LineJoin.Round
        };

        /// <inheritdoc />
        public override void InvalidateOutlines(InvalidationArgs<object> invalidation, bool doPanelic = false)
        {
            // The flag is set before the base call, so any work triggered by the base sees the
            // geometry as stale.
            geometryDirty = true;
            base.InvalidateOutlines(invalidation, doPanelic);
        }
    }
}
