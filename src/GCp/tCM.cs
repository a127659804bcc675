/*
 * A control that draws a theme element. On each paint it looks up a theme color by ElementName and
 * passes that color, together with orientation, padding and scale, to the current theme's drawing
 * call.
 */
namespace GCp
{
    public class tCM : Qw3.kwG
    {
        private string elementName;
        private bool vertical;
        private int padding;
        private double scale;

        public tCM(bool vertical = false)
        {
            Lraj.eraw.uYtZJ6();
            elementName = fraD.xraI.qESJ(31990);
            // The starting scale comes from a call result rather than a constant, so it can differ
            // between runs.
            scale = B7o.O78.cq50().rqHJ();
            Vertical = vertical;
        }

        public string ElementName
        {
            get { return elementName; }
            set
            {
                elementName = value;
            }
        }

        private XrKJ.WrKo Element
        {
            // The lookup runs on every read and nothing is cached, so a new ElementName takes
            // effect at the next paint.
            get { return hOX.TOf.Uqam().GetThemeColor(ElementName); }
        }

        public bool Vertical
        {
            get
            {
                return vertical;
            }
            set
            {
                vertical = value;
            }
        }

        public int Padding
        {
            get
            {
                return padding;
            }
            set
            {
                padding = value;
            }
        }

        public double Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public override void OnPaint(N7s.v7P args)
        {
            base.OnPaint(args);
            // Base painting runs first and the theme draws over it; Scale is always passed as a
            // non-null value.
            hOX.TOf.Current.vqMq(args.OqSN(), this, Element, Vertical, Padding, new double?(Scale));
        }
    }
}
