/*
 * Hands out its stored image box through an accessor, while reading Color throws and bCy2 yields
 * null for this type.
 */
using ColorTransforms;
using CxAe;
using nxAg;
using ox7b;
using Wgh;
using yxAb;

namespace BxAS
{
    /// <summary>
    /// Bitmap
    /// </summary>
    public partial class wxAM : GxAR
    {
        ///<summary>
        ///Image box of this Bitmap.
        ///</summary>
        private readonly IImage imageBox;

        [System.Runtime.CompilerServices.SpecialName]
        public IImage Ym7a()
        {
            return imageBox;
        }

        /// <summary>
        /// Callers must not read Color on this type, because it throws NotSupportedException.
        /// </summary>
        public override NxAU Color => throw new System.NotSupportedException();

        protected override GxAR bCy2(double factor)
        {
            // The factor is ignored, so callers always get null.
            return null;
        }
    }
}
