/*
 * Wraps a document-model ImageMapRegion and adds nothing beyond the base class.
 */
namespace RPE.GeneratedCode.Hotspots
{
    public class HotspotWidget : EgS.ogZ
    {
        internal HotspotWidget(Quaratia.DocumentModel.Objects.ImageMapRegion region):base(region)
        {

        }
    }
}
