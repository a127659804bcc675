/*
 * Defines a 17-unit-high element for a content item option with an editable caption, along with
 * the abstract element base that it and YG8 share. Clicking the element sets its level from the
 * item's controller and then notifies that controller. The base stores that level and computes an
 * on-screen position from its own location and its parent's location.
 */
using System;
using Gu = Gnl.Unr;

namespace OGC
{
    public class HGT : kGL.FGj
    {
        private readonly QCU.JCX itemOption;

        private string caption;

        private readonly bool grouped;

        public static readonly global::Quaratia.SizeD Vt6U;

        public nxAg.NxAU Color => itemOption.xhR1();

        public string Pt65()
        {
            return caption;
        }

        public void yt6e(string value)
        {
            caption = value;
        }

        /// <summary>
        /// An empty caption gives a fixed text; otherwise IT1i formats the caption into a second
        /// text.
        /// </summary>
        protected override string EC6h()
        {
            if (global::MelsaVan.StringExtensions.IsEmpty(Pt65()))
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(80398));
            }
            return hVv.VV2.IT1i(wxDc.FxDB.bJku(80350), Pt65());
        }

        public HGT(QCU.JCX contentItemOption)
            : base(-1)
        {
            itemOption = contentItemOption;
            grouped = itemOption.eC4A();
            Height = Vt62(contentItemOption);
        }

        protected override void UCMD(C20.a2t g)
        {
            uTC.ETT target = (uTC.ETT)itemOption.GetController();
            Kt66(target.X9k(itemOption.GetId()));
            target.Jh0N(this, EventArgs.Empty);
        }

        public override void OnPaint(rvy.pvb g)
        {
            base.OnPaint(g);
            Ix7j.jx7C graphics = g.uvkq();
            // The marker's x is 27 + 3, plus 6 more when the item is not hidden, which gives 30
            // when hidden and 36 otherwise.
            gxqi.Qxqy marker = new gxqi.Qxqy(27 + (itemOption.IsHidden() ? 0 : 6) + 3, 6.0, 7.0, 7.0);
            nxAg.NxAU textColor = norratra.HtN.avcn().IxTreeNodeTextColor;
            // An active element draws a text placed relative to the marker; any other element
            // draws only the marker outline in a fixed color.
            if (RsoB() && IsEffectivelyActive())
            {
                graphics.fCxL(hVv.VV2.DT1g(wxDc.FxDB.bJku(80428)), AppRuntime.AppHost.Assets.yvN3().Pm5K(), textColor.Pm7S(), marker + new gxqi.Qxqy(0.0, -5.0, 60.0, 13.0));
            }
            else
            {
                nxAg.NxAU borderColor = nxAg.NxAU.vm72(4289769648u);
                global::Strokes.StrokePen pen = borderColor.lm7n(1.0);
                norratra.HtN.CveV(graphics, marker, pen, global::Quaratia.RectD.Zero);
            }
        }

        /// <summary>
        /// Returns 17 whatever item is passed.
        /// </summary>
        public static int Vt62(object item)
        {
            return 17;
        }
    }
}

namespace kGL
{
    public abstract class FGj : Gu
    {
        private int level;

        public int Ct6Y()
        {
            return level;
        }

        public void Kt66(int value)
        {
            level = value;
        }

        /// <summary>
        /// Adds the parent's location to this one through lifted nullable addition, so an element
        /// without a parent gets Zero; the result is then shifted by -2 on the y axis. For example,
        /// a location of (10,20) with a parent at (100,50) gives (110,68), and no parent gives
        /// (0,-2).
        /// </summary>
        public virtual global::Geometry.Vector2D oC6x()
        {
            global::Geometry.Vector2D location = Location;
            GnV.JnP parent = Parent;
            global::Geometry.Vector2D? parentLocation = parent?.Location;
            global::Geometry.Vector2D? absolute = location + parentLocation;
            return (absolute ?? global::Geometry.Vector2D.Zero) + new global::Geometry.Vector2D(0.0, -2.0);
        }

        protected virtual string EC6h()
        {
            return "";
        }

        protected FGj(int value)
        {
            Kt66(value);
        }

        /// <summary>
        /// Responds to this event only by invalidating the element.
        /// </summary>
        protected override void mC2Q(EventArgs e)
        {
            Invalidate(false, false);
        }
    }
}
