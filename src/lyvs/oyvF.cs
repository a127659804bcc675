/*
 * Holds five readonly image sources and a readonly rectangle model; EsPb reports whether the
 * static instance is null and OsPi returns it.
 */
using pA5n = global::Geometry.Rect;
using SOWk;

namespace lyvs
{
    public class oyvF
    {
        private readonly CacheableImageSource firstElement;
        private readonly CacheableImageSource secondElement;
        private readonly CacheableImageSource thirdElement;
        private readonly CacheableImageSource fourthElement;
        private readonly CacheableImageSource fifthElement;
        private readonly pA5n model;
        private static oyvF instance;

        internal static bool EsPb()
        {
            return instance == null;
        }

        internal static oyvF OsPi()
        {
            return instance;
        }
    }
}
