/*
 * Wraps one diagram element as a group: the group zooms with the element's scale and anchor
 * whenever the element zooms, takes its name from it, and hands evaluation to it.
 */
namespace Quaratia.PrototypeUI;

using System;
using Quaratia.Platform.RichTextServices;
using hx4G;
using mxL9;
using rxLf;

#nullable disable
public class ImageGroup : Group
{
    private lxqj.DiagramBase image;

    public lxqj.DiagramBase Image
    {
        get
        {
            return image;
        }
        private set
        {
            // The old element is unsubscribed first, so a replaced element no longer zooms this
            // group.
            if (image != null)
            {
                image.Zoomed -= new EventHandler<QxqT.缩放事件数据>(OnImageZoom);
            }

            image = value;

            if (image != null)
            {
                image.Zoomed += new EventHandler<QxqT.缩放事件数据>(OnImageZoom);
            }
        }
    }

    private void OnImageZoom(object sender, QxqT.缩放事件数据 e)
    {
        Zoom(e.Scale, e.Anchor);
    }

    public virtual LineHeightOptions LineHeight => LineHeightOptions.Browser;

    public override string Name
    {
        get
        {
            // A null element or name gives an empty name.
            return Image?.Name ?? "";
        }
    }

    public ImageGroup(PagePort pagePort, lxqj.DiagramBase element) : base(pagePort)
    {
        Image = element;
    }

    public override void Evaluate(IExpressionContext context)
    {
        // Needs a non-null element, which only the constructor sets.
        Image.RWhv(context);
    }
}
