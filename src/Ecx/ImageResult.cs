namespace Ecx
{
    /// <summary>
    /// An image that Rcs writes, with the key its file name is cached under (build A's iyuh.Dyum):
    /// the image's own hash, or only a hash cached earlier when the image itself is not at hand.
    /// </summary>
    public class ImageResult
    {
        public readonly BmV.ImageAsset B0NL;

        public readonly string g0Nj;

        public ImageResult(BmV.ImageAsset image)
        {
            B0NL = image;
            g0Nj = image.GetHash();
        }

        public ImageResult(string hash)
        {
            g0Nj = hash;
        }
    }
}
