/*
 * Hosts at most one content control and sizes and positions it inside the padding according to a
 * horizontal and a vertical alignment. Controls added as children get resize and preferred-size
 * handlers attached, and those handlers are detached on removal or disposal. Content resizes and
 * preferred-size changes feed back into layout. LayoutContent first resizes the container to fit
 * the content on tvxI or Ivxl axes, then stretches the content on Fill or tvxI axes, and finally
 * places it within the area left after padding and margin.
 */
using System;
using Quaratia.Platform;
using G2e;
using Gnl;
using GnV;
using tvx;
using Uvp;

namespace nth;

public class VtB<TContent> : Unr where TContent : JnP
{
    protected global::Quaratia.RectD nvUL;
    private LayoutAlignment horizontal;
    private LayoutAlignment vertical;

    /// <summary>
    /// Setting the padding also calls ys7h, and the constructor does this once through the
    /// property.
    /// </summary>
    public global::Quaratia.RectD Padding
    {
        get => nvUL;
        set
        {
            nvUL = value;
            ys7h();
        }
    }

    public LayoutAlignment HorizontalAlignment
    {
        protected get => horizontal;
        set => horizontal = value;
    }

    public LayoutAlignment VerticalAlignment
    {
        private get => vertical;
        set => vertical = value;
    }

    public VtB(
        LayoutAlignment horizontalAlignment = LayoutAlignment.Fill,
        LayoutAlignment verticalAlignment = LayoutAlignment.Fill,
        global::Quaratia.RectD padding = default)
    {
        Padding = padding;
        HorizontalAlignment = horizontalAlignment;
        VerticalAlignment = verticalAlignment;
    }

    public TContent Content
    {
        get => GetControlCount() != 0 ? (TContent)GetControl(0) : null;

        set
        {
            // For a class-constrained type this is a reference comparison, so assigning the
            // current content again keeps it attached and skips the clear.
            if (Content == value)
                return;

            ClearControls();
            if (value != null)
                AddControl(value, true);
        }
    }

    /// <summary>
    /// Event hooks are attached here when a control is added, not in the Content setter, and the
    /// added control must be a TContent for the cast to succeed.
    /// </summary>
    protected override void rCla(evs a)
    {
        AttachContent((TContent)a.nvgd());
        ys7h();
        base.rCla(a);
    }

    private void AttachContent(TContent content)
    {
        content.Resize += OnContentResized;
        content.ps8j(OnContentPreferredSizeChanged);
    }

    private void DetachContent(TContent content)
    {
        content.Resize -= OnContentResized;
        content.Es8L(OnContentPreferredSizeChanged);
    }

    protected override void MClY(evs a)
    {
        DetachContent((TContent)a.nvgd());
        base.MClY(a);
    }

    /// <summary>
    /// Handlers are detached from every remaining child after base disposal has run.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();

        foreach (var jnP in rs7e())
        {
            DetachContent((TContent)jnP);
        }
    }

    private void OnContentResized(object a, EventArgs b)
    {
        if (IsUpdating())
        {
            return;
        }

        if (!Visible)
        {
            return;
        }

        // A relayout after a content resize happens only when either alignment passes avxZ. It
        // passes contentResized so that Ivxl axes take the exact size instead of only growing.
        if (VerticalAlignment.avxZ() || HorizontalAlignment.avxZ())
        {
            LayoutContent(true);
        }
    }

    private void OnContentPreferredSizeChanged(object a, EventArgs b)
    {
        ApplyPreferredSize();
    }

    /// <summary>
    /// For each axis with a positive minimum size and an alignment other than Fill, the content is
    /// set to that minimum; for example, a minimum of (0, 30) with a Center vertical alignment sets
    /// only the height, to 30.
    /// </summary>
    private void ApplyPreferredSize()
    {
        var content = GetControl(0);
        var preferredSize = content.MinimumSize;
        var height = preferredSize.Height;
        var width = preferredSize.Width;
        var fitVertically = height > 0.0 && !a2K.Fill(VerticalAlignment);
        var fitHorizontally = width > 0.0 && !a2K.Fill(HorizontalAlignment);
        switch (fitHorizontally)
        {
            case true when fitVertically:
                content.Size = preferredSize;
                break;
            case true:
                content.Width = width;
                break;
            case false when fitVertically:
                content.Height = height;
                break;
        }
    }

    protected override void OnResize(DvW a)
    {
        ys7h();
        base.OnResize(a);
    }

    protected override void iCQb()
    {
        // The base layout pass runs without contentResized, so Ivxl axes here only grow the
        // container.
        LayoutContent();
    }

    private void LayoutContent(bool contentResized = false)
    {
        GnV.JnP jnP = Content;
        if (jnP == null)
            return;

        ApplyPreferredSize();

        if (HorizontalAlignment.tvxI() || HorizontalAlignment.Ivxl())
        {
            // Container width is the content's minimum width if positive, otherwise its current
            // width, plus padding and margin. With width 100, padding 10 and margin 4 this is 114;
            // under Ivxl a container already 120 wide stays 120, otherwise it becomes 114.
            var width = (jnP.MinimumWidth > 0.0 ? jnP.MinimumWidth : jnP.Width) + Padding.Width + jnP.Margin.Width;
            if (!contentResized && HorizontalAlignment.Ivxl())
            {
                Width = global::Shared.Numerics.NumberExtensions.Max(width, Width);
                MinimumWidth = global::Shared.Numerics.NumberExtensions.Max(width, MinimumWidth);
            }
            else
            {
                Width = width;
                MinimumWidth = width;
            }
        }

        if (VerticalAlignment.tvxI() || VerticalAlignment.Ivxl())
        {
            var height = (jnP.MinimumHeight > 0.0 ? jnP.MinimumHeight : jnP.Height) + Padding.Height + jnP.Margin.Height;
            if (!contentResized && VerticalAlignment.Ivxl())
            {
                Height = global::Shared.Numerics.NumberExtensions.Max(height, Height);
                MinimumHeight = global::Shared.Numerics.NumberExtensions.Max(height, MinimumHeight);
            }
            else
            {
                Height = height;
                MinimumHeight = height;
            }
        }

        // The content is stretched to this area on Fill or tvxI axes, while other alignments keep
        // the size set by ApplyPreferredSize.
        var area = ClientRectangle - Padding - jnP.Margin;
        var horizontallyFill = a2K.Fill(HorizontalAlignment);
        var horizontallyFit = horizontallyFill || HorizontalAlignment.tvxI();
        var verticallyFill = a2K.Fill(VerticalAlignment);
        var verticallyFit = verticallyFill || VerticalAlignment.tvxI();
        if (horizontallyFit && verticallyFit)
            jnP.Size = new global::Quaratia.SizeD(area.Width, area.Height);
        else if (verticallyFit)
            jnP.Height = area.Height;
        else if (horizontallyFit)
            jnP.Width = area.Width;

        // The content goes at the start of the area for Near, Fill and Fit, is centered for Center
        // and FitCenter, and sits against the end for Far; any other value throws.
        var rectangleF = jnP.Bounds;
        var alignment1 = HorizontalAlignment;
        switch (alignment1)
        {
            case LayoutAlignment.Near:
            case LayoutAlignment.Fill:
            case LayoutAlignment.Fit:
                rectangleF.X = area.X;
                break;
            case LayoutAlignment.Center:
            case LayoutAlignment.FitCenter:
                rectangleF.X = CenterStart(area.Left, area.Right, rectangleF.Width);
                break;
            case LayoutAlignment.Far:
                rectangleF.X = area.Right - rectangleF.Width;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        var alignment2 = VerticalAlignment;
        switch (alignment2)
        {
            case LayoutAlignment.Near:
            case LayoutAlignment.Fill:
            case LayoutAlignment.Fit:
                rectangleF.Y = area.Y;
                break;
            case LayoutAlignment.Center:
            case LayoutAlignment.FitCenter:
                rectangleF.Y = CenterStart(area.Top, area.Bottom, rectangleF.Height);
                break;
            case LayoutAlignment.Far:
                rectangleF.Y = area.Bottom - rectangleF.Height;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        jnP.Bounds = rectangleF;
    }

    /// <summary>
    /// This is the midpoint minus half the length, truncated toward zero by the int cast: from 0 to
    /// 101 with length 50 gives 25.5, then 25.
    /// </summary>
    private static double CenterStart(double a, double b, double c) => (int)((a + b) / 2.0 - c / 2.0);
}
