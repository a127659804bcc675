/*
 * Holds five readonly ImageAsset references and one prxs context, with no behaviour of its own.
 */
namespace YtH
{
    public class ltU
    {
        private readonly Yl3.ImageAsset first;
        private readonly Yl3.ImageAsset second;
        private readonly Yl3.ImageAsset third;
        private readonly Yl3.ImageAsset fourth;
        private readonly Yl3.ImageAsset fifth;
        private readonly DrxM.prxs context;
    }
}
