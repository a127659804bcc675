/*
 * Defines a set of small UI controls, mostly derived from oOIL.zOIq, that set their look in the
 * constructor: link-style labels, image buttons, fixed-size custom-drawn glyphs, auto-widening
 * text buttons, a dotted label, and a grid that hosts a gear toggle button. Each constructor first
 * calls dLvA.DLvO.MTTr() and then applies its settings. Painting overrides take the drawing
 * surface from args.a1Jl() and pick colors from the current theme object gUig.yUir.zUBD(). aOVG is
 * an abstract base: its Text setter and its POVd setter recompute width while auto-width is on,
 * and nOVo, SOVf and POVn derive from it, differing only in the custom draw type. Every class
 * keeps a static instance field that is read through IsInstanceNull and GetInstance.
 */
namespace wOVy
{
    public class sOVI : oOIL.zOIq
    {
        private static sOVI instance;

        public sOVI(string text)
        {
            dLvA.DLvO.MTTr();
            Link = true;
            Text = text;
            UO9S(true);
            EOyF(Quaratia.Platform.AxStringAlignment.Center);

            // The row height is read once from the current gUig.yUir object and then given to both
            // EO9n and Height, so the two values stay equal.
            double rowHeight = gUig.yUir.Current.QUY2();
            EO9n(rowHeight);
            Height = rowHeight;
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static sOVI GetInstance()
        {
            return instance;
        }
    }
}


namespace TOVU
{
    public class eOV1 : oOIL.zOIq
    {
        internal static eOV1 instance;

        /// <summary>
        /// The base constructor receives the text together with Micro size, Panel context and two
        /// true flags, so this class only adds the MTTr call.
        /// </summary>
        public eOV1(string text)
            : base(text, Quaratia.Platform.ControlSize.Micro, true, true, Quaratia.Platform.ControlContext.Panel)
        {
            dLvA.DLvO.MTTr();
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static eOV1 GetInstance()
        {
            return instance;
        }
    }
}


namespace POVA
{
    public sealed class mOVO : oOIL.zOIq
    {
        internal static mOVO instance;

        [System.Runtime.CompilerServices.SpecialName]
        public void rOVM(bool value)
        {
            if (!value)
            {
                ToolTip = "";
            }
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static mOVO GetInstance()
        {
            return instance;
        }
    }
}


namespace XOVF
{
    public sealed class gOVL : oOIL.zOIq
    {
        internal static gOVL instance;

        [System.Runtime.CompilerServices.SpecialName]
        public void UOVs(bool value)
        {
            if (!value)
            {
                ToolTip = "";
            }
        }

        public gOVL()
        {
            dLvA.DLvO.MTTr();
            Image = pU1q.HU1M.trash;
            JOyk(false);
            // The tooltip text is fetched through ULf1 with a fixed key and then passed through
            // UIVh before it is assigned.
            ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654));
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static gOVL GetInstance()
        {
            return instance;
        }
    }
}


namespace EOVT
{
    public class MOVH : oOIL.zOIq
    {
        internal static MOVH instance;

        [System.Runtime.CompilerServices.SpecialName]
        public void wOVj(bool value)
        {
            BAW8.BoundingBox margin;
            if (value)
            {
                margin = new BAW8.BoundingBox(-3d, 0d, 0d, 0d);
            }
            else
            {
                margin = new BAW8.BoundingBox(6d, 0d, 0d, 0d);
            }
            KO99(margin);
        }

        public MOVH()
        {
            dLvA.DLvO.MTTr();
            Image = pU1q.HU1M.fx_button;
            UO9S(true);
            JOyk(false);
            mOyP(true);
        }

        internal static bool IsInstanceNull() => instance == null;

        internal static MOVH GetInstance()
        {
            return instance;
        }
    }
}


namespace VOVB
{
    public class LOVi : oOIL.zOIq
    {
        private static LOVi instance;

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static LOVi GetInstance()
        {
            return instance;
        }
    }
}


namespace DOV3
{
    public class SOVY : oOIL.zOIq
    {
        private static SOVY instance;

        public SOVY()
        {
            dLvA.DLvO.MTTr();
            // Width and Height are assigned before the Size2D is built from them, so BO9L receives
            // 20 by 14; building it first would pass the previous size.
            Width = 20d;
            Height = 14d;
            BO9L(new global::Geometry.Size2D(Width, Height));
            hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Browse);
            JOyk(false);
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static SOVY GetInstance()
        {
            return instance;
        }
    }
}


namespace tOVE
{
    public abstract class aOVG : oOIL.zOIq
    {
        /// <summary>
        /// Starts false, so Text changes do not resize the control until POVd(true) is called.
        /// </summary>
        private bool autoWidth;

        private static aOVG instance;

        protected aOVG()
        {
            dLvA.DLvO.MTTr();
            EO9n(26d);
            JOyk(false);
            UO9S(false);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool qOVt() => autoWidth;

        [System.Runtime.CompilerServices.SpecialName]
        public void POVd(bool value)
        {
            autoWidth = value;
            if (value)
            {
                UpdateWidth();
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                // The base value is stored first so that UpdateWidth measures the new text and not
                // the old one.
                base.Text = value;
                if (qOVt())
                {
                    UpdateWidth();
                }
            }
        }

        /// <summary>
        /// Measures Text in Font with a 10000-unit width limit, adds the theme value vUYC twice
        /// (once for each side), and uses wUY6 as a minimum. For example, a measured width of 50
        /// with vUYC at 8 and wUY6 at 75 gives max(66, 75) = 75.
        /// </summary>
        private void UpdateWidth()
        {
            global::Geometry.Size2D size = XOFN.YOFg.bOFb(Text, Font, 10000d, true);
            RO9Q(System.Math.Max(size.Width + gUig.yUir.Current.vUYC() * 2d, gUig.yUir.Current.wUY6()));
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static aOVG GetInstance()
        {
            return instance;
        }
    }
}


namespace NOVQ
{
    public class nOVo : tOVE.aOVG
    {
        internal static nOVo instance;

        public nOVo()
        {
            dLvA.DLvO.MTTr();
            // The aOVG constructor has already run with autoWidth false, so this assignment does
            // not trigger UpdateWidth.
            Text = null;
            hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.OK);
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static nOVo GetInstance()
        {
            return instance;
        }
    }
}


namespace OOVv
{
    public class SOVf : tOVE.aOVG
    {
        internal static SOVf instance;

        public SOVf()
        {
            dLvA.DLvO.MTTr();
            Text = null;
            hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel);
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static SOVf GetInstance()
        {
            return instance;
        }
    }
}


namespace nOVe
{
    public class POVn : tOVE.aOVG
    {
        internal static POVn instance;

        public POVn()
        {
            dLvA.DLvO.MTTr();
            Text = null;
            hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.OK);
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static POVn GetInstance()
        {
            return instance;
        }
    }
}


namespace tOVW
{
    public class KOV0 : oOIL.zOIq
    {
        /// <summary>
        /// Only stored by gOVZ; the setter does not request a repaint, unlike dOVk in rOVK.
        /// </summary>
        private bool expanded;

        internal static KOV0 instance;

        [System.Runtime.CompilerServices.SpecialName]
        public bool DOVX() => expanded;

        [System.Runtime.CompilerServices.SpecialName]
        public void gOVZ(bool value)
        {
            expanded = value;
        }

        public KOV0()
        {
            dLvA.DLvO.MTTr();
            Width = 10d;
            Height = 10d;
            BO9L(new global::Geometry.Size2D(Width, Height));
            UO9S(false);
        }

        public override void OnPaint(f1JK.i1Ju args)
        {
            // The third argument is the inverse of expanded, so a collapsed control passes true.
            B12G.C123.v128().mUBQ(args.a1Jl(), wO9U(), !DOVX(), CO95());
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static KOV0 GetInstance()
        {
            return instance;
        }
    }
}


namespace VOVl
{
    using System;

    public class rOVK : KUQl.PUQK
    {
        /// <summary>
        /// Held as a double because it feeds directly into the size and offset arithmetic; it is
        /// set only by the Text setter.
        /// </summary>
        private double dotCount;
        private bool selected;

        private static rOVK instance;

        /// <summary>
        /// Always returns false, whatever the state of the control.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override bool kLSk() => false;

        public rOVK()
        {
            dLvA.DLvO.MTTr();
            VUvY(Quaratia.Platform.ControlSize.Micro);
            RUvM(Quaratia.Platform.ControlContext.Footnote);

            double padding = 4d;
            // The same padding value of 4 goes to both wLp8 and XUvE; the Text setter later
            // replaces the XUvE value.
            wLp8(padding);
            XUvE(padding);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool ALai() => false;

        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                // Split on '.' yields one more piece than there are periods, so "a.b" gives 1 and
                // ".." gives 2; Split is called on the value, so a null value throws before
                // anything is stored.
                dotCount = value.Split('.').Length - 1;
                base.Text = value;

                global::Geometry.Size2D textSize = XOFN.YOFg.bOFb(Text, Font, 10000d, true);
                // Text narrower than 10 units is treated as 10 wide, and XUvE gets half the
                // shortfall, rounded up, on top of 4 plus 3 per dot. For example, width 6 with 2
                // dots gives 4 + 6 + ceil(2) = 12.
                if (textSize.Width < 10d)
                {
                    XUvE(4d + dotCount * 3d + Math.Ceiling((10d - textSize.Width) * 0.5));
                    textSize.Width = 10d;
                }
                else
                {
                    XUvE(4d + dotCount * 3d);
                }

                global::Geometry.Size2D paddedSize = textSize + new global::Geometry.Size2D(8d, 0d);
                // The height is fixed at 20, and the width is the text width plus 8 plus 3 per
                // dot. Continuing the example above, 10 + 8 + 6 gives 24 by 20.
                global::Geometry.Size2D totalSize = new global::Geometry.Size2D(paddedSize.Width + dotCount * 3d, 20d);
                Size = totalSize;
                // Size and BO9L receive the same value, so both reflect the newly measured text.
                BO9L(totalSize);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool wOVa() => selected;

        [System.Runtime.CompilerServices.SpecialName]
        public void dOVk(bool value)
        {
            selected = value;
            // After the flag is stored, COF6(false, false) is called so the new selection state
            // can take effect.
            COF6(false, false);
        }

        public override void OnPaint(f1JK.i1Ju args)
        {
            xAkU.PAk1 brush = args.a1Jl();

            // Draws one strip 2 units wide per dot at x = 3i + 1, so the strips start at x = 1, 4,
            // 7 and so on, each 2 units shorter than the bounds.
            for (int i = 0; i < dotCount; i++)
            {
                global::Geometry.Rect region = new global::Geometry.Rect(i * 3 + 1, 0d, 2d, wO9U().Height - 2d);
                brush.aFg7(gUig.yUir.zUBD().eL8c().pABp(), region);
            }

            global::Quaratia.Geometry.Vector2D offset;
            // With no dots the content rectangle is not shifted; otherwise it moves past the
            // strips by 3 per dot plus 1.
            if (dotCount > 0d)
            {
                offset = new global::Quaratia.Geometry.Vector2D(dotCount * 3d + 1d, 0d);
            }
            else
            {
                offset = global::Quaratia.Geometry.Vector2D.Zero;
            }
            // The content rectangle is the bounds combined with the offset and with a rectangle
            // whose width and height parts are -3 per dot and -2.
            global::Geometry.Rect internalContent = wO9U() + offset + new global::Geometry.Rect(0d, 0d, -dotCount * 3d, -2d);

            uABq.BrushBase backgroundColor;
            // When selected, the fill uses the same eL8c theme color as the dot strips; otherwise
            // it uses XUcz.
            if (wOVa())
            {
                backgroundColor = gUig.yUir.zUBD().eL8c().pABp();
            }
            else
            {
                backgroundColor = gUig.yUir.zUBD().XUcz().pABp();
            }
            brush.aFg7(backgroundColor, internalContent);

            // A 1-unit outline from YAdx() is drawn around the filled content area in both states.
            brush.tFgK(KABK.fABu.YAdx().VABz(1d), internalContent);

            // Base painting runs only when the control is not selected, so a selected control
            // shows just the fill, the outline and the dots.
            if (!wOVa())
            {
                base.OnPaint(args);
            }
        }

        protected override void qLp7(EventArgs args)
        {
            base.qLp7(args);
            // Once base handling is done, the current Text is passed to NUfr.
            NUfr(Text);
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static rOVK GetInstance()
        {
            return instance;
        }
    }
}


namespace QOV6
{
    public class IOVR : oOIL.zOIq
    {
        /// <summary>
        /// Keeps the constructor text so that pOVP can tell whether Text has since been changed.
        /// </summary>
        private string defaultText;

        private static IOVR instance;

        public IOVR(string text)
            : base(text, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel)
        {
            dLvA.DLvO.MTTr();
            defaultText = text;
            Link = true;
            nOIp(Quaratia.Platform.ControlSize.Small);
            UO9S(true);
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static IOVR GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Compares with ==, so this is true only while Text is exactly the constructor text.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool pOVP() => Text == defaultText;

        public override void OnPaint(f1JK.i1Ju args)
        {
            xAkU.PAk1 graphics = args.a1Jl();

            EAnD.cAn7 format = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            // The format is created with Near in both positions, and then only the vertical
            // alignment is changed to Far.
            format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far;

            string text = Text;
            FontServices.FontSpec font = Font;
            Quaratia.Platform.ButtonRenderState state = JOIE();

            KABK.fABu passiveColor;
            // Text still at its default is drawn in SoftContrastUiColor, and changed text in
            // PrimaryTextColor.
            if (pOVP())
            {
                passiveColor = gUig.yUir.zUBD().SoftContrastUiColor;
            }
            else
            {
                passiveColor = gUig.yUir.zUBD().PrimaryTextColor;
            }

            // The render state is passed to t1Pp together with the normal color,
            // LinkMouseoverColor and SoftContrastUiColor.
            uABq.BrushBase brush = global::Quaratia.Platform.PlatformEnumExtensions.t1Pp(state, passiveColor, gUig.yUir.zUBD().LinkMouseoverColor, gUig.yUir.zUBD().SoftContrastUiColor);

            FontServices.FontSpec drawingFont = font;
            // font.iAoC() replaces the plain font only when the control is not disabled and either
            // the text is still the default or the pointer is over it.
            if (!global::Quaratia.Platform.PlatformEnumExtensions.Disabled(state) && (pOVP() || global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(state)))
            {
                drawingFont = font.iAoC();
            }

            graphics.PFgp(text, drawingFont, brush, wO9U(), format);
        }
    }
}


namespace hOVJ
{
    public class pOV8 : oOIL.zOIq
    {
        private bool showArrow;

        internal static pOV8 instance;

        public pOV8(string text, bool showArrow = false)
            : base(text, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel)
        {
            dLvA.DLvO.MTTr();
            Link = true;
            nOIp(Quaratia.Platform.ControlSize.Small);
            // Read only in OnPaint; it is fixed at construction and has no setter.
            this.showArrow = showArrow;
        }

        public override void OnPaint(f1JK.i1Ju args)
        {
            xAkU.PAk1 brush = args.a1Jl();

            EAnD.cAn7 format = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;

            string text = Text;
            FontServices.FontSpec font = Font;
            Quaratia.Platform.ButtonRenderState state = JOIE();
            KABK.fABu textColor = gUig.yUir.zUBD().DefaultTextColor;
            uABq.BrushBase internalBrush = global::Quaratia.Platform.PlatformEnumExtensions.t1Pp(state, textColor, textColor, gUig.yUir.zUBD().DisabledTextColor);

            // The hover fill is drawn before the text, so the text appears on top of it; a
            // disabled control never gets the fill.
            if (!global::Quaratia.Platform.PlatformEnumExtensions.Disabled(state) && global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(state))
            {
                brush.aFg7(gUig.yUir.zUBD().XUcN().pABp(), wO9U());
            }

            brush.PFgp(text, font, internalBrush, wO9U(), format);

            if (showArrow)
            {
                // The arrow sits in a column 7 units wide whose left edge is 8 units left of the
                // point returned by WA4F() on the bounds, and it spans the full height of the
                // bounds.
                int iconPadding = 7;
                global::Geometry.Rect bounds = wO9U();
                global::Quaratia.Geometry.Vector2D iconLocation = bounds.WA4F() - new global::Quaratia.Geometry.Vector2D(iconPadding + 1, 0d);
                global::Geometry.Rect iconContainerRect = new global::Geometry.Rect(iconLocation, new global::Geometry.Size2D(iconPadding, bounds.Height));

                AAfl.ShapePath geo = new AAfl.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
                // The triangle box is 4 units tall and starts 12 units above the bottom of the
                // column, and it is drawn rotated by 180 degrees with the same brush as the text.
                global::Geometry.Rect iconGeo = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(iconContainerRect.Left, iconContainerRect.Bottom - 12d), new global::Geometry.Size2D(iconContainerRect.Width, 4d));
                geo.AddTriangle((NA5v.GA5f)iconGeo, 180d, Quaratia.Platform.Drawing.TurnDirection.None);

                brush.QFgk(internalBrush, geo);
            }
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static pOV8 GetInstance()
        {
            return instance;
        }
    }
}


namespace JOVz
{
    using System;

    public class ROVp : WUWq.GridDefinition
    {
        private oOIL.zOIq button;

        internal static ROVp instance;

        [System.Runtime.CompilerServices.SpecialName]
        public oOIL.zOIq mOIr() => button;

        [System.Runtime.CompilerServices.SpecialName]
        public void dOIg(oOIL.zOIq value)
        {
            button = value;
        }

        public ROVp()
        {
            dLvA.DLvO.MTTr();
            // The grid gets a single row and a single column, both sized VUWy, to hold the one
            // button.
            bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy });
            oOIL.zOIq b = new oOIL.zOIq();
            b.Image = pU1q.HU1M.gear_arrow_right;
            b.JOyk(false);
            b.TOIt(Quaratia.Platform.ControlContext.PublishDialog);
            // The button is stored before the lines that read it back through mOIr(); if these
            // steps were reordered, those reads would return null.
            dOIg(b);
            mOIr().gO1u(new EventHandler(OnButtonClick));
            // The button is added to the grid after its click handler is attached.
            WOFX(new XOFN.YOFg[] { mOIr() });
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            oOIL.zOIq target = mOIr();
            // The image follows dOyz(): gear_arrow_left when it is true and gear_arrow_right
            // otherwise, which matches the image set in the constructor.
            if (mOIr().dOyz())
            {
                target.Image = pU1q.HU1M.gear_arrow_left;
            }
            else
            {
                target.Image = pU1q.HU1M.gear_arrow_right;
            }
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static ROVp GetInstance()
        {
            return instance;
        }
    }
}


namespace iOII
{
    public class mOIV : oOIL.zOIq
    {
        internal static mOIV instance;

        public mOIV(EAkj.xAkT image, string text, double spacing = 5d)
        {
            dLvA.DLvO.MTTr();
            Image = image;
            Text = text;
            JOyk(false);
            // All three layout values come from spacing. With the default of 5, mOIh gets (5, 0),
            // XOy3 gets 8 and gOyc gets 5 by 0.
            mOIh(new global::Quaratia.Geometry.Vector2D(spacing, 0d));
            XOy3(spacing + 3d);
            gOyc(new global::Geometry.Size2D(spacing, 0d));
        }

        internal static bool IsInstanceNull() =>
            instance == null;

        internal static mOIV GetInstance()
        {
            return instance;
        }
    }
}
