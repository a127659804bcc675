/*
 * Defines two image-and-text controls that lay out their image and text from the same horizontal
 * offset x. ImageLabel stays static. ImageToggle is given the toggle context and a Key string that
 * callers can set.
 */
namespace QuaratiaRPHelper.RPComponents.Contexts
{
    public class ImageLabel : sWC.MWO
    {
        public ImageLabel(BrbP.Jrb4 image, string label, double x = 5.0)
        {
            Lraj.eraw.uYtZJ6();
            Image = image;
            Text = label;
            uYkm(false);
            MYdF(new irxv.srxh(x, 0.0));
            // OYkc gets x plus 3, so with the default x of 5 it receives 8.
            OYkc(x + 3.0);
            CYdp(new xrnm.wrnp(x, 0.0));
        }
    }

    public class ImageToggle : sWC.MWO
    {
        private string key;

        public ImageToggle(BrbP.Jrb4 image, string label, double x = 5.0, double y = 0.0)
        {
            Lraj.eraw.uYtZJ6();
            Image = image;
            Text = label;
            uYkm(false);
            MYdF(new irxv.srxh(x, y));
            OYkc(x + 3.0);
            CYdp(new xrnm.wrnp(x, 0.0));
            vYdR(Quaratia.Platform.ControlContext.Toggle);
        }

        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        protected override void JFvA(P57.H55 arg)
        {
            // Does nothing unless yYLP() is true. Otherwise it sets lYka to the negation of
            // EYkM(), calls WYUT(false, false), and only then hands the event to the base.
            if (!yYLP())
            {
                return;
            }
            lYka(!EYkM());
            WYUT(false, false);
            base.JFvA(arg);
        }
    }
}
