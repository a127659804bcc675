/*
 * Converts values between System.Drawing and Windows Forms types and the Quaratia platform types,
 * in both directions: points, sizes, rectangles, colors, brushes, text alignment, printer margins
 * and paper sources. Each method is a stateless extension that builds a new target object from the
 * source's fields, so the calls can be made in any order. Geometry going to System.Drawing is cast
 * to int. Colors cross over as alpha, red, green and blue components.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Rg.Document;
using Quaratia.Rg.Document.ProjectResources.Styles;
using Quaratia.Rg.Services;
using Quaratia.Rg.Runtime;
using Quaratia.Rg.Document.Core;
using Quaratia.Rg.Document.Behaviors.Actions;
using Quaratia.Rg.Document.Behaviors.Conditions;
using Quaratia.Rg.Document.Behaviors;
using Quaratia.Rg.Document.Behaviors.Cases;
using Quaratia.Rg.Document.Behaviors.Events;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using AxColor = global::XrKJ.WrKo;
using AxBrush = global::PrKP.xrK4;

namespace MelsaVan.Tools
{
    public static class Extensions
    {
        public static Point ToDrawingPoint(this global::Quaratia.Platform.Point a)
        {
            // The int casts drop any fractional part toward zero, so a coordinate of 2.7 becomes 2
            // and -2.7 becomes -2.
            return new Point((int)a.X, (int)a.Y);
        }

        public static Size ToDrawingSize(this global::Geometry.Size2D a)
        {
            return new Size((int)a.Width, (int)a.Height);
        }

        public static Rectangle ToDrawingRectangle(this global::Geometry.Rect a)
        {
            // Each of the four fields is truncated on its own, so X 0.6 with Width 0.6 gives a
            // rectangle at 0 with width 0, not one reaching to 1.2.
            return new Rectangle((int)a.X, (int)a.Y, (int)a.Width, (int)a.Height);
        }

        /// <summary>
        /// The argument must be a Quaratia printing Margins; any other type, or null, makes the
        /// cast throw.
        /// </summary>
        public static Margins GetMargins(this object a)
        {
            // Only the four edge values are copied onto a new System.Drawing.Printing.Margins
            // instance.
            Margins m = new Margins();
            m.Left = ((global::Quaratia.Rg.Platform.Printing.Margins)a).Left;
            m.Right = ((global::Quaratia.Rg.Platform.Printing.Margins)a).Right;
            m.Bottom = ((global::Quaratia.Rg.Platform.Printing.Margins)a).Bottom;
            m.Top = ((global::Quaratia.Rg.Platform.Printing.Margins)a).Top;
            return m;
        }

        /// <summary>
        /// The argument must be a Quaratia printing PaperSource, otherwise the cast throws.
        /// </summary>
        public static PaperSource GetPaperSource(this object a)
        {
            PaperSource ps = new PaperSource();
            ps.RawKind = ((global::Quaratia.Rg.Platform.Printing.PaperSource)a).GetRawKind();
            ps.SourceName = ((global::Quaratia.Rg.Platform.Printing.PaperSource)a).GetSourceName();
            return ps;
        }

        public static AxBrush GetQuaratiaBrush(this object a)
        {
            AxBrush b;

            // Only a SolidBrush is converted, through its Color. Every other brush type, and null,
            // returns null, so callers must handle a null result.
            if (a as SolidBrush != null)                         b = new AxSolidBrush((a as SolidBrush).Color.GetQuaratiaColor());
            else                                                 b = null;

            return b;
        }

        public static Color GetDrawingColor(this AxColor a)
        {
            // Color.FromArgb(int) takes alpha from the top byte, then red, green and blue, so ARGB
            // must be packed in that order.
            return Color.FromArgb(a.ARGB);
        }

        public static Pen GetDrawingPen(this AxColor a)
        {
            // Each call returns a new Pen. Pen and SolidBrush are IDisposable, so the caller owns
            // the result and should dispose it.
            return new Pen(a.GetDrawingColor());
        }

        public static SolidBrush GetDrawingSolidBrush(this AxColor a)
        {
            return new SolidBrush(a.GetDrawingColor());
        }

        public static AxColor GetQuaratiaColor(this Color a)
        {
            return AxColor.FromARGB(a.A, a.R, a.G, a.B);
        }

        public static global::Quaratia.Platform.Point ToQuaratiaPoint(this Point a)
        {
            return new global::Quaratia.Platform.Point(a.X, a.Y);
        }

        public static global::Geometry.Rect ToQuaratiaRect(this Rectangle a)
        {
            return new global::Geometry.Rect(a.X, a.Y, a.Width, a.Height);
        }

        public static global::Geometry.Size2D ToQuaratiaSize(this Size a)
        {
            return new global::Geometry.Size2D(a.Width, a.Height);
        }

        public static global::Quaratia.Platform.AxStringAlignment GetQuaratiaAlignment(this HorizontalAlignment a)
        {
            // Left maps to Near and Right maps to Far. Any value outside the three named members,
            // such as an integer cast to the enum, throws.
            switch (a)
            {
                case HorizontalAlignment.Left:   return global::Quaratia.Platform.AxStringAlignment.Near;
                case HorizontalAlignment.Right:  return global::Quaratia.Platform.AxStringAlignment.Far;
                case HorizontalAlignment.Center: return global::Quaratia.Platform.AxStringAlignment.Center;
                default:                         throw new ArgumentOutOfRangeException("HorizontalAlignment");
            }
        }

        public static global::Quaratia.Rg.Platform.Printing.Margins GetQuaratiaMargins(this object a)
        {
            // This is the reverse of GetMargins. The argument must be a
            // System.Drawing.Printing.Margins. Any other type causes an InvalidCastException, and
            // null causes a NullReferenceException on the first property read.
            global::Quaratia.Rg.Platform.Printing.Margins m = new global::Quaratia.Rg.Platform.Printing.Margins();
            m.Left   = ((Margins)a).Left;
            m.Right  = ((Margins)a).Right;
            m.Bottom = ((Margins)a).Bottom;
            m.Top    = ((Margins)a).Top;
            return m;
        }

        public static global::Quaratia.Rg.Platform.Printing.PaperSource GetQuaratiaPaperSource(this object a)
        {
            global::Quaratia.Rg.Platform.Printing.PaperSource ps = new global::Quaratia.Rg.Platform.Printing.PaperSource();
            // This is the reverse of GetPaperSource, writing through setters. Casting the argument
            // twice means a non-PaperSource argument fails before either setter runs.
            ps.SetRawKind(((PaperSource)a).RawKind);
            ps.SetSourceName(((PaperSource)a).SourceName);
            return ps;
        }
    }
}
