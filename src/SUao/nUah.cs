using eAZd;

namespace SUao
{
    /// <summary>
    /// Element of build A that shows one picture centred in its bounds (the twin of build C's
    /// Y0n.Y0f).
    /// </summary>
    public class nUah : XOFN.YOFg
    {
        private EAkj.xAkT image;

        public void GUae(EAkj.xAkT a)
        {
            image = a;
        }

        public nUah(EAkj.xAkT a)
        {
            dLvA.DLvO.MTTr();
            image = a;
            // The element starts at the picture's own size; the image must not be null here.
            BO9L(image.Size);
        }

        public override void OnPaint(f1JK.i1Ju a)
        {
            if (image == null)
            {
                return;
            }
            // The picture is centred at its natural size.
            a.a1Jl().bFg8(image, PAZt.Center(image.Size, wO9U()));
        }
    }
}
