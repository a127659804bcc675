/*
 * Fill wrapping an image returned by GetImage; reading its Color throws NotSupportedException.
 */
using BrbP;

using Fills;

using System;

using XrKJ;

namespace ImageFills
{
    public class ImageFill : Fill
    {
        private readonly Jrb4 image;

        public Jrb4 GetImage()
        {
            return image;
        }

        public override WrKo Color => throw new NotSupportedException();

        protected override Fill CreateWithOpacity(double opacity)
        {
            return null;
        }
    }
}
