/*
 * Displays one image centered in the client area with the default button render state. The
 * constructor reads the image's size for the minimum size, so it needs a non-null image; a later
 * null set through Ass2 just makes painting draw nothing. The image is drawn at its natural size
 * unless a fully defined size is set through assH.
 */
using Quaratia.Platform;
using GnV;
using Ix7j;
using gxqi;
using ox7b;
using VxDz;
using UxuM = global::Quaratia.SizeD;
using exQj;
using norratra;
using rvy;

namespace Y0n
{
    public class Y0f : JnP
    {
        private IImage image;

        private UxuM imageSize = UxuM.Undefined;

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

        public IImage SssV()
        {
            return image;
        }

        public void Ass2(IImage a)
        {
            image = a;
        }

        public Y0f(IImage a)
        {
            txDm.oWct5B();
            image = a;
            MinimumSize = image.Size;
        }

        public override void OnPaint(rvy.pvb a)
        {
            if (image == null)
            {
                return;
            }
            jx7C graphics = a.uvkq();
            IImage currentImage = image;
            UxuM size = ass9();
            Qxqy target;
            // A size with any undefined part falls back to the image's own size.
            if (!size.HasUndefined)
            {
                target = dxQC.Center(ass9(), ClientRectangle);
            }
            else
            {
                target = dxQC.Center(image.Size, ClientRectangle);
            }
            HtN.Cveo(graphics, currentImage, target, ButtonRenderState.Default);
        }
    }
}
