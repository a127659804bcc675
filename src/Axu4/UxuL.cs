namespace Axu4
{
    /// <summary>
    /// An entry of the rendered-fill caches (SxuJ's shadow cache): the rendered image and the
    /// fill bounds it was rendered for. The caches dispose the image when they evict the entry.
    /// </summary>
    public class UxuL
    {
        public ox7b.IImage Image;

        private gxqi.Qxqy bounds;

        public void FWBc(gxqi.Qxqy value)
        {
            bounds = value;
        }
    }
}
