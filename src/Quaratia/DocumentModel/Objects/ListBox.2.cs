using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Util;
using System;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Vector = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The members of ListBox that wait on pieces the tree lacks (Textbox, Fills.Red,
    /// IRenderContext with RenderContent and GetGraphics, the graphics' clip switch and
    /// CreateTextLayout, StyleOverride/StyleMerger/TextStyle,
    /// RenderFilter, the model's Font and the list base's RenderSelf, RenderState, RenderItem,
    /// SelectedSpace, SetClipToRect, GetTextStyle); out of build until those exist.
    /// </summary>
    public partial class ListBox
    {
        public static readonly Textbox SelectedOptionTextbox;

        static ListBox()
        {
            // Built once for every list box; its red foreground is merged over the normal text
            // style for selected options.
            var t = new Textbox(null, "SelectedOption", false);
            t.ForeGroundFill = Fills.Red();

            SelectedOptionTextbox = t;
        }

        public override void RenderSelf(IRenderContext rc)
        {
            var gfx = rc.GetGraphics();
            var tri = Rect;
            using (exQj.dxQC.km68(gfx, default(Vector), Opacity, double.NaN))
            {
                RenderBackground(rc);

                if (rc.RenderContent())
                {
                    // Clipping is switched on only inside this block, then the earlier enabled
                    // state is restored.
                    using (Disposables.DisposableAction.Guard(val => gfx.SetClipEnabled(val), gfx.IsClipEnabled()))
                    {
                        SetClipToRect(gfx, tri);
                    }

                    // Font metrics give the height of one item.
                    var refDiag = gfx.CreateTextLayout("Ay", Font, 1, true);
                    // Leaves 2 pixels at each side and room for the scroll bar; height starts at 0
                    // and is set from the font below.
                    var nRect = new Rect(tri.X + 2, tri.Y, tri.Width - 4 - AppRuntime.AppHost.Options.LCn2(), 0) - SelectedSpace();
                    // One row is the height of the "Ay" layout plus 1, e.g. 15 becomes 16.
                    nRect.Height = refDiag.Height + 1;
                    RenderFilter prevselected = null;
                    RenderState(Rect, nRect, ref prevselected, gfx);
                    List<Bxsc.sxsB> items = Options;
                    int index = 0;

                    var op = items.Count > index ? items[index++] : null;
                    // Stops at the first row that would extend past the bottom of the box, so a
                    // partial last row is never drawn.
                    while (nRect.Bottom <= tri.Bottom && op != null)
                    {

                        if (op.Selected)
                        {
                            // Widened by 1 pixel on each side, so the highlight spans the 2-pixel
                            // inset more fully.
                            var nSelectedRect = rxAc.PathData.FromRectangle(nRect - new Vector(1, 0) + new Size(2, 0), 0.0, BoxModel.BorderBox);
                            var brush = new bxAi.MxAy(norratra.HtN.avcn().SelectionColor);
                            gfx.gCy3(brush, nSelectedRect);
                        }

                        // A disabled box still draws the highlight but keeps the normal text
                        // style.
                        if (op.Selected && !Disabled)
                        {
                            var overwriteFormat = new StyleOverride<TextStyle>(
                                StyleMerger.Merge<TextStyle, Textbox>(GetTextStyle(), SelectedOptionTextbox, false), true);

                            RenderItem(rc, gfx, op.lmmb(), nRect, overwriteFormat);
                        }
                        else
                        {
                            RenderItem(rc, gfx, op.lmmb(), nRect, null);
                        }

                        nRect.Y += nRect.Height;
                        op = items.Count > index ? items[index++] : null;
                    }

                    // Undoes any filter set by RenderState, and only when one was set.
                    if (prevselected != null)
                        gfx.ResetFilter(prevselected);
                }
            }
            base.RenderSelf(rc);
        }
    }
}
