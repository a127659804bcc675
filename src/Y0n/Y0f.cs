using Quaratia.Platform;
using GnV;
using Ix7j;
using gxqi;
using ox7b;
using VxDz;
using cxuS;
using exQj;
using norratra;
using rvy;

namespace Y0n
{
    public class Y0f : JnP
    {
        private Jx7R image;

        private UxuM imageSize = UxuM.tWuQ;

        public UxuM ass9()
        {
            return imageSize;
        }

        public void assH(UxuM a)
        {
            if (imageSize != a)
            {
                imageSize = a;
            }
        }

        public Jx7R SssV()
        {
            return image;
        }

        public void Ass2(Jx7R a)
        {
            image = a;
        }

        public Y0f(Jx7R a)
        {
            txDm.oWct5B();
            image = a;
            // The control starts at the picture's own size; the image must not be null here.
            oso8(image.Size);
        }

        public override void OnPaint(rvy.pvb a)
        {
            if (image == null)
            {
                return;
            }
            jx7C graphics = a.uvkq();
            Jx7R currentImage = image;
            UxuM size = ass9();
            Qxqy target;
            // When a size is set, the picture is centred at that size; otherwise it is centred at
            // its natural size.
            if (!size.cWux())
            {
                target = dxQC.Center(ass9(), asoC());
            }
            else
            {
                target = dxQC.Center(image.Size, asoC());
            }
            HtN.Cveo(graphics, currentImage, target, ButtonRenderState.Default);
        }
    }
}
