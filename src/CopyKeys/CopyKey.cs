/*
 * Holds a name and an image source: a string keeps the empty source, while a source supplies its
 * own hash as the name.
 */
namespace CopyKeys
{
    public class CopyKey
    {
        public readonly string Name;
        public readonly SOWk.CacheableImageSource Kind;

        public CopyKey(string a)
        {
            Name=a;
            Kind=SOWk.CacheableImageSource.Empty;
        }

        public CopyKey(SOWk.CacheableImageSource a)
        {
            Name=a.GetHash();
            Kind=a;
        }
    }
}
